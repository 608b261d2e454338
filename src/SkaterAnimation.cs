/*
 * Wraps an Animator with setters for named parameters and with timed coroutines. Skater calls the
 * setters on each update and runs DoOllie on this component. The coroutines hold isDoingATrick for
 * a fixed time, and Skater reads it through IsDoingATrick to skip speed changes. The animator
 * field is not assigned by this class.
 */
using UnityEngine;
using System.Collections;

public class SkaterAnimation : MonoBehaviour
{

    //	This script is used by Skater

    public Animator animator;
    /// <summary>
    /// Public and written only by the coroutines here; other scripts read it through IsDoingATrick.
    /// </summary>
    public bool isDoingATrick;
    public SkaterInput input;

    //	The animation for the character is handled here

    // Use this for initialization
    void Start()
    {

        input = GetComponent<SkaterInput>();

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetSpeed(float speed)
    {
        // Scales speed into the animator's range: speed 10 sets Speed to 3.
        speed *= 0.3f;
        animator.SetFloat("Speed", speed);
    }

    public void SetHorizontalAnimation(float horizontal)
    {
        animator.SetFloat("Horizontal", horizontal);
    }

    public void SetVerticalAnimation(float vertical)
    {
        animator.SetFloat("Vertical", vertical);
    }

    public void SetDuckAnimation(float angle)
    {
        animator.SetFloat("DuckAngle", angle);
    }

    public void SetOllieDown()
    {
        animator.SetBool("OllieDown", true);
    }

    public void SetOllieDown(bool isDown)
    {
        animator.SetBool("OllieDown", isDown);
    }

    public void SetFall()
    {
        animator.SetTrigger("Fall");
    }

    public void SetFallReset()
    {
        animator.SetTrigger("FallReset");
    }
    /// <summary>
    /// Sets a bool parameter named exactly name, unlike the two-argument overload, which fires
    /// On/Off triggers.
    /// </summary>
    public void SetAnimByString(string name)
    {
        animator.SetBool(name, true);
    }

    public void SetLayerMaskByLayerNumber(int num, float weight)
    {
        animator.SetLayerWeight(num, weight);
    }

    public IEnumerator DoOllie()
    {
        isDoingATrick = true;
        animator.SetBool("OllieDown", false);
        animator.SetBool("OllieUp", true);
        // Layer 1 is at full weight for the 0.7-second ollie and then off; Skater's half-pipe code
        // writes the same layer weight.
        animator.SetLayerWeight(1, 1);
        yield return new WaitForSeconds(.7f);
        animator.SetLayerWeight(1, 0);
        animator.SetBool("OllieUp", false);
        isDoingATrick = false;
    }

    public IEnumerator DoNoHander()
    {
        isDoingATrick = true;
        animator.SetTrigger("NoHander");
        yield return new WaitForSeconds(.7f);
        isDoingATrick = false;
    }

    public IEnumerator DoNoFooter()
    {
        isDoingATrick = true;
        animator.SetTrigger("NoFooter");
        yield return new WaitForSeconds(.7f);
        isDoingATrick = false;
    }

    /// <summary>
    /// Builds the trigger name from the base: ("Grind", true) fires GrindOn and ("Grind", false)
    /// fires GrindOff.
    /// </summary>
    public void SetAnimByString(string name, bool flag)
    {
        var animOn = name + "On";
        if (!flag)
        {
            animOn = name + "Off";
        }
        animator.SetTrigger(animOn);
    }

    public void SetAnimByString(string name, bool flag, int layer, int onOff)
    {
        string animOn = name + "On";
        if (!flag)
        {
            animOn = name + "Off";
        }
        animator.SetTrigger(animOn);
        animator.SetLayerWeight(layer, onOff);
    }

    public IEnumerator DoKickFlip()
    {
        isDoingATrick = true;
        animator.SetTrigger("KickFlip");
        // The two waits hold isDoingATrick for 1.2 seconds in total.
        yield return new WaitForSeconds(.2f);
        yield return new WaitForSeconds(1.0f);
        isDoingATrick = false;
    }

    public IEnumerator DoPopShoveIt()
    {
        isDoingATrick = true;
        animator.SetTrigger("KickFlip");
        yield return new WaitForSeconds(.2f);
        yield return new WaitForSeconds(1.0f);
        isDoingATrick = false;
    }

    IEnumerator DoFall()
    {
        isDoingATrick = true;
        animator.SetTrigger("Fall");
        // Holds isDoingATrick for three seconds after the Fall trigger.
        yield return new WaitForSeconds(3);
        isDoingATrick = false;
    }

    public bool IsDoingATrick()
    {
        return isDoingATrick;
    }

}
