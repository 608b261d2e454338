/*
 * Destroys this object at Awake unless it is the bought version or the PlayerPrefs key Unlock
 * holds 1.
 */
using UnityEngine;

public class RemoveNotUnlocked : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        if (!XPSettings.isBoughtVersion)
        {
            if (PlayerPrefs.GetInt("Unlock") != 1)
            {
                Destroy(gameObject);
            }
        }
	}
}
