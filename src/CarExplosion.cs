/*
 * Plays a car explosion on an object that is reset rather than destroyed. Awake may swap in
 * low-quality materials and ragdoll, then hides the object. Explode, run as a coroutine with a
 * launch direction, emits particles, plays a near or far sound, may spawn a flung ragdoll and
 * throws the tires. Eight seconds later, ResetExplosion puts the tires back, parks the object at
 * heightOffset and hides it again.
 */
using UnityEngine;
using System.Collections;

public class CarExplosion : MonoBehaviour {
public AudioClip nearSFX;
public AudioClip farSFX;
public Transform [] tires;
public Transform [] tirePos;
public ParticleEmitter blast;
public ParticleEmitter sparks;
public int heightOffset = -100;
public RagDollForce ragdoll;
public bool aiExp = true;
public Transform rdPoint;

public Material lowQtire;
public Material lowQrotor;
public Material lowQrim;
public GameObject lowQragDoll;

public void Awake() {
	if (GameManager.instance.lowQ) {
	ragdoll = (RagDollForce)lowQragDoll.GetComponent(typeof(RagDollForce));
	foreach (Transform tire in tires) {
	Transform tireGo = tire.Find("Tire");
	tireGo.renderer.material = lowQtire;
	Transform rotorGo = tire.Find("Rotor");
	rotorGo.renderer.material = lowQrotor;
	Transform rimGo = tire.Find("RimA");
	rimGo.renderer.material = lowQrim;
	}
	}
	this.gameObject.SetActiveRecursively(false);
}

public IEnumerator Explode(Vector3 dir) {
	blast.Emit();
	sparks.Emit();
	if (Vector3.Distance(Camera.main.transform.position, this.transform.position) < 100) {
		audio.clip = nearSFX;
		audio.Play();
		Camera.main.SendMessage("CameraShake", false);
	} else {
		audio.clip = farSFX;
		audio.Play();
	}
	if (aiExp) {
	// The ragdoll copy is pushed along dir and destroys itself eight seconds later through its own
	// coroutine.
	RagDollForce ragdollGO = (RagDollForce)Instantiate(ragdoll,rdPoint.position,rdPoint.rotation);
	ragdollGO.StartCoroutine(ragdollGO.ForceRagdollDestroy(dir));
	}
	foreach (Transform tire in tires) {
	// Tires become physics-driven only here; ResetExplosion makes them kinematic again before
	// snapping them back.
	tire.rigidbody.isKinematic = false;
	tire.rigidbody.AddForce(dir * 1.1f,ForceMode.VelocityChange);
	tire.rigidbody.AddTorque(Random.Range(-200,200), Random.Range(-100,100), 40, ForceMode.VelocityChange);
	}
	yield return new WaitForSeconds(8f);
	ResetExplosion();
}

public void ResetExplosion() {
	foreach (Transform tire in tires) {
	tire.rigidbody.isKinematic = true;
	}
	// This needs tires and tirePos to each hold at least four entries, paired by index.
	tires[0].localPosition = tirePos[0].localPosition;
	tires[0].localRotation = tirePos[0].localRotation;
	tires[1].localPosition = tirePos[1].localPosition;
	tires[1].localRotation = tirePos[1].localRotation; 
	tires[2].localPosition = tirePos[2].localPosition;
	tires[2].localRotation = tirePos[2].localRotation; 
	tires[3].localPosition = tirePos[3].localPosition;
	tires[3].localRotation = tirePos[3].localRotation; 
	this.transform.position = new Vector3(0, heightOffset, 0);
	this.transform.rotation = Quaternion.identity;
	this.gameObject.SetActiveRecursively(false);
}
}
