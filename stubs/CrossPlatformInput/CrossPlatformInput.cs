// Stand-in for the Standard Assets' cross-platform input (UnityStandardAssets.CrossPlatformInput), not
// the library itself: virtual axes and buttons that on-screen controls, or the host, set.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly Dictionary<string, int> releaseFrames = new Dictionary<string, int>();

        public static float GetAxis(string name)
        {
            return axes.GetValueOrDefault(name);
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        public static bool GetButton(string name)
        {
            return held.Contains(name);
        }

        /// <summary>
        /// True in the first frame that runs after a held button is released, and in no other.
        /// </summary>
        public static bool GetButtonUp(string name)
        {
            return releaseFrames.TryGetValue(name, out int frame) && frame == Time.frameCount;
        }

        public static void SetButtonDown(string name)
        {
            held.Add(name);
        }

        public static void SetButtonUp(string name)
        {
            if (held.Remove(name))
            {
                releaseFrames[name] = Time.frameCount + 1;
            }
        }
    }

    public class ButtonHandler : MonoBehaviour
    {
        public string Name;

        public void SetDownState()
        {
            CrossPlatformInputManager.SetButtonDown(Name);
        }

        public void SetUpState()
        {
            CrossPlatformInputManager.SetButtonUp(Name);
        }
    }
}
