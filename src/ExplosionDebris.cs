/*
 * Detaches the children, flings each listed piece along the direction with random spin, then
 * destroys the emptied parent.
 */
using UnityEngine;

public class ExplosionDebris : MonoBehaviour {
public Rigidbody [] pieces;

public void Explode(Vector3 dir){
	this.transform.DetachChildren();
	foreach (Rigidbody child in pieces) {
	child.AddForce(dir * 1.2f,ForceMode.VelocityChange);
	child.AddTorque(Random.Range(-100,100), Random.Range(-20,20), 20, ForceMode.VelocityChange);
	}
	Destroy(this.gameObject);
}
}
