/*
 * On start, plays one of two explosion clips chosen by camera distance, then destroys its object
 * after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class Blast : MonoBehaviour {
public AudioClip nearSFX;
public AudioClip farSFX;

public void Start () {
	StartCoroutine(Explode());
}

public IEnumerator Explode(){
	// Closer than 100 units uses the near clip.
	if (Vector3.Distance(Camera.main.transform.position, this.transform.position) < 100) {
		audio.clip = nearSFX;
		audio.Play();
	} else {
		audio.clip = farSFX;
		audio.Play();
	}
	yield return new WaitForSeconds(1.5f);
	Destroy(this.gameObject);
}
}
