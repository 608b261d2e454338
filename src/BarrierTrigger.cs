/*
 * Reverses the facing direction of any collider that enters this trigger, after printing its name.
 */
using UnityEngine;

public class BarrierTrigger : MonoBehaviour
{

    public BarrierTrigger()
    {
    }

    private void Start()
    {
    }

    private void OnTriggerEnter(Collider col)
    {
        print(col.name);
        col.transform.forward = -col.transform.forward;
    }
}
