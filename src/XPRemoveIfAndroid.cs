/*
 * Destroys this GameObject on Start when running on Android.
 */
using UnityEngine;

public class XPRemoveIfAndroid : MonoBehaviour
{

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Destroy(this.gameObject);
        }
    }
}
