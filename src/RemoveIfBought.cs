/*
 * Destroys this object at Awake in the bought version, and in the unbought version only when
 * removeIfNotBought is set.
 */
using UnityEngine;

public class RemoveIfBought : MonoBehaviour {

    public bool removeIfNotBought;
    // Use this for initialization
    void Awake () {
        if (XPSettings.isBoughtVersion)
        {
            Destroy(gameObject);
        }

        if (removeIfNotBought && !XPSettings.isBoughtVersion)
        {
            Destroy(gameObject);
        }

    }
	
}
