using UnityEngine;

/// <summary>
/// Has no behaviour of its own; adding it changes nothing at runtime.
/// </summary>
public class AnimationTester : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
