/*
 * Activate lets physics move the object; DeActivate freezes it, parks it at y -90 and hides it.
 */
using UnityEngine;

public class DummyCTRL : MonoBehaviour {

public void Activate() {
	this.rigidbody.isKinematic = false;
}

public void DeActivate() {
	this.rigidbody.isKinematic = true;
	this.transform.position = new Vector3(0, -90, 0);
	this.transform.rotation = Quaternion.identity;
	this.gameObject.active = false;
}
}
