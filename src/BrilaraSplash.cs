/*
 * Fades the GUITexture on the same object in or out over a given time, as coroutines.
 * FadeInTexture and FadeOutTexture fix the end points and hand them to FadeTexture, which sets the
 * alpha from the elapsed frame time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BrilaraSplash : MonoBehaviour {

	public virtual IEnumerator FadeInTexture (float fadeTime) {
		return FadeTexture(0.0f, 1.0f, fadeTime);
	}

	public virtual IEnumerator FadeOutTexture (float fadeTime) {
		return FadeTexture(1.0f, 0.0f, fadeTime);
	}

	// Fades the alpha of this object's GUITexture from one value to the other.
	public virtual IEnumerator FadeTexture (float from, float to, float fadeTime) {
		GUITexture splash = (GUITexture)GetComponent(typeof(GUITexture));
		float currTime = 0.0f;

		while (currTime < fadeTime) {
			Color guiColor = splash.color;
			// Time is added after the yield, so the first frame shows exactly from. With fadeTime
			// 2, fading in, alpha is 0.25 after 0.5 s. A fadeTime of 0 skips the loop and sets to
			// at once.
			guiColor.a = Mathf.Lerp(from, to, currTime/fadeTime);
			splash.color = guiColor;

			yield return null;
			currTime+=Time.deltaTime;
		}

		Color solidColor = splash.color;
		solidColor.a = to;
		splash.color = solidColor;
	}
}
