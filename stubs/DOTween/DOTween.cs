// Stand-in for DOTween (DG.Tweening), not the library itself: even tweens that reach their end value
// over their duration, advanced by the frames on the engine's scaled time.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening
{
    public enum RotateMode
    {
        Fast,
        LocalAxisAdd
    }

    public static class DOTween
    {
        class Runner : MonoBehaviour
        {
        }

        static Runner runner;

        /// <summary>
        /// Makes the scene object whose coroutines run the tweens.
        /// </summary>
        public static void Init()
        {
            if (!runner)
            {
                runner = new GameObject("[DOTween]").AddComponent<Runner>();
            }
        }

        /// <summary>
        /// Calls apply with the part of the duration gone, each frame, up to 1.
        /// </summary>
        internal static void Play(float duration, Action<float> apply)
        {
            Init();
            runner.StartCoroutine(Run(duration, apply));
        }

        static IEnumerator Run(float duration, Action<float> apply)
        {
            for (float elapsed = 0; elapsed < duration;)
            {
                yield return null;
                elapsed += Time.deltaTime;
                apply(Mathf.Clamp01(elapsed / duration));
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static void DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 start = target.localPosition;
            DOTween.Play(duration, part => target.localPosition = Vector3.Lerp(start, endValue, part));
        }

        /// <summary>
        /// Fast turns to the end angles the short way; LocalAxisAdd turns by them about the local
        /// axes.
        /// </summary>
        public static void DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Quaternion start = target.localRotation;
            DOTween.Play(duration, part => target.localRotation = mode == RotateMode.LocalAxisAdd
                ? start * Quaternion.Euler(endValue * part)
                : Quaternion.Slerp(start, Quaternion.Euler(endValue), part));
        }

        public static void DOMove(this Rigidbody target, Vector3 endValue, float duration)
        {
            Vector3 start = target.transform.position;
            DOTween.Play(duration, part => target.transform.position = Vector3.Lerp(start, endValue, part));
        }
    }
}
