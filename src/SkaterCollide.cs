/*
 * Turns skater contacts into game events. Collisions and trigger entries with Collectable-tagged
 * objects share one scoring path, and Death-tagged triggers make the NewSkater fall. A collectable
 * not yet hit adds its points, raises the found count, may show a progress message, and starts its
 * own sound and WaitAndDeactivate.
 */
using UnityEngine;

public class SkaterCollide : MonoBehaviour
{

    NewSkater newSkater;
    UIHelper uiHelper;
    // Use this for initialization
    void Start()
    {
        uiHelper = GetComponent<UIHelper>();
        newSkater = GetComponent<NewSkater>();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.CompareTag("Collectable"))
        {
            Collectable col = collision.collider.GetComponent<Collectable>();
            if (col.beenHit)
            {
                return;
            }
            newSkater.score += col.points;


            newSkater.collectablesDone++;

            // While another message is showing this one is skipped, not queued, though the count
            // still rises; a third prop named Coin would read "3 out of 5 Coin found".
            if (!uiHelper.showingInfoToo)
            {
                uiHelper.StartCoroutine(uiHelper.ShowInfoToo(newSkater.collectablesDone + " out of 5 " + col.nameOfProp +" found"));
            }

            // Started on the collectable, and it runs to its first yield at once, so beenHit is
            // already set if a trigger and a collision both fire for it.
            col.StartCoroutine(col.WaitAndDeactivate());
            col.PlaySound();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // The Death and Collectable checks are independent of each other.
        if (other.CompareTag("Death"))
        {
            newSkater.Fall();
        }

        if (other.CompareTag("Collectable"))
        {
            Collectable col = other.GetComponent<Collectable>();

            if (col.beenHit)
            {
                return;
            }
            newSkater.score += col.points;

            newSkater.collectablesDone++;

            if (!uiHelper.showingInfoToo)
            {
                uiHelper.StartCoroutine(uiHelper.ShowInfoToo(newSkater.collectablesDone +" out of 5 "+ col.nameOfProp + " found"));
            }
            col.StartCoroutine(col.WaitAndDeactivate());

            col.PlaySound();
        }


    }
}
