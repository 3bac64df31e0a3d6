/*
 * Reports this secret's number once the object named PlayerCar enters its trigger.
 */
using UnityEngine;

[System.Serializable]
public class FreeRoamSecret : MonoBehaviour {
	public int sNum;

	public virtual void OnTriggerEnter (Collider other) {
		if (other.gameObject.name == "PlayerCar") FreeRoamManager.instance.SecretHit(sNum);
	}
}
