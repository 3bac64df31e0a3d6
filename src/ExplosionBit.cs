/*
 * Destroys its object eight seconds after Awake, using a coroutine.
 */
using UnityEngine;
using System.Collections;

public class ExplosionBit : MonoBehaviour {

public void Awake() {
	StartCoroutine(Destruct());
}

public IEnumerator Destruct() {
	yield return new WaitForSeconds(8f);
	Destroy(this.gameObject);
}
}
