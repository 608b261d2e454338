using UnityEngine;

/// <summary>
/// The main camera's field of view helper, looked up by TriggerJump.
/// </summary>
public class CameraFOV : MonoBehaviour
{
}
