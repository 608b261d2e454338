/*
 * Wraps an Animator inherited from SkaterAnimation behind one setter per parameter: floats for
 * steering, duck angle and speed, triggers for falls and ollies, and On/Off trigger pairs built
 * from a name. Start also caches this object's SkaterInput in the inherited input field.
 */
using UnityEngine;
using System.Collections;

public class BikerAnimation : SkaterAnimation
{

    public BikerAnimation()
    {
    }

    private void Start()
    {
        this.input = base.GetComponent<SkaterInput>();
    }

    private void Update()
    {
        // Keeps animator layer 1 at full weight on every frame, whatever else has set it.
        this.animator.SetLayerWeight(1, 1f);
    }

    public void SetHorizontalAnimation(float horizontal)
    {
        this.animator.SetFloat("Horizontal", horizontal);
    }

    public void SetVerticalAnimation(float vertical)
    {
        this.animator.SetFloat("Vertical", vertical);
    }

    public void SetDuckAnimation(float angle)
    {
        this.animator.SetFloat("DuckAngle", angle);
    }

    public void SetOllieDown()
    {
        this.animator.SetTrigger("OllieDown");
    }

    public void SetSpeed(float speed)
    {
        // The animator receives 30% of the raw value, so a speed of 10 sets Speed to 3.
        speed *= 0.3f;
        this.animator.SetFloat("Speed", speed);
    }

    /// <summary>
    /// The parameterless overload fires OllieDown as a trigger, while this one sets it as a bool,
    /// so only one of the two suits a given controller.
    /// </summary>
    public void SetOllieDown(bool isDown)
    {
        this.animator.SetBool("OllieDown", isDown);
    }

    public void SetAnimByString(string name, bool flag)
    {
        // For example "Grind" with true fires "GrindOn" and with false fires "GrindOff".
        string trigger = name + "On";
        if (!flag)
        {
            trigger = name + "Off";
        }
        this.animator.SetTrigger(trigger);
    }

    public void SetFall()
    {
        this.animator.SetTrigger("Fall");
    }

    public void SetFallReset()
    {
        this.animator.SetTrigger("FallReset");
    }

    /// <summary>
    /// Must be run as a coroutine; it holds isDoingATrick true for three seconds after the Fall
    /// trigger, and IsDoingATrick reports that flag.
    /// </summary>
    private IEnumerator DoFall()
    {
        this.isDoingATrick = true;
        this.animator.SetTrigger("Fall");
        yield return new WaitForSeconds(3);
        this.isDoingATrick = false;
        yield break;
    }

    public bool IsDoingATrick()
    {
        return this.isDoingATrick;
    }
}
