/*
 * Pushes every ragdoll body along a direction scaled by 1.6; ForceRagdollDestroy does the same as
 * a coroutine and destroys the ragdoll eight seconds later.
 */
using UnityEngine;
using System.Collections;

public class RagDollForce : MonoBehaviour {
public Rigidbody [] bodyMasses;

public IEnumerator ForceRagdollDestroy(Vector3 dir) {
	foreach (Rigidbody child in bodyMasses) {
	child.AddForce(dir * 1.6f,ForceMode.VelocityChange);
	}
	yield return new WaitForSeconds(8f);
	Destroy(this.gameObject);
}

public void ForceRagdoll(Vector3 dir) {
	foreach (Rigidbody child in bodyMasses) {
	child.AddForce(dir * 1.6f,ForceMode.VelocityChange);
	}
}
}
