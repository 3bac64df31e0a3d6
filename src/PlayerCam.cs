using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerCam : MonoBehaviour {
	public float shakeTime = 0.5f;

	// Shakes the camera about its place for a moment; a big shake moves it further.
	public virtual IEnumerator CameraShake (bool big) {
		Vector3 home = transform.localPosition;
		float amount = big ? 0.6f : 0.3f;
		float currTime = 0.0f;

		while (currTime < shakeTime) {
			transform.localPosition = home + new Vector3(Random.Range(-amount, amount), Random.Range(-amount, amount), 0);
			yield return null;
			currTime+=Time.deltaTime;
		}
		transform.localPosition = home;
	}
}
