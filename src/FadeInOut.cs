using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen black image in and out, so the rider's reset after a crash is hidden.
/// </summary>
public class FadeInOut : MonoBehaviour
{
	public Image fadeImage;
	public float fadeTime = 1.0f;
	public float darkTime = 1.0f;

	/// <summary>
	/// Clear to opaque over fadeTime, dark for darkTime, then back; the reset comes 1.5 s after the
	/// start, while the screen is dark.
	/// </summary>
	public IEnumerator FadeToBlackThenBack()
	{
		for (float t = 0; t < fadeTime; t += Time.deltaTime)
		{
			fadeImage.color = new Color(0, 0, 0, t / fadeTime);
			yield return null;
		}
		fadeImage.color = new Color(0, 0, 0, 1);
		yield return new WaitForSeconds(darkTime);
		for (float t = fadeTime; t > 0; t -= Time.deltaTime)
		{
			fadeImage.color = new Color(0, 0, 0, t / fadeTime);
			yield return null;
		}
		fadeImage.color = new Color(0, 0, 0, 0);
	}
}
