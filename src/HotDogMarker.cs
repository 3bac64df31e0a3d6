/*
 * Reports its size type and number once the object named PlayerCar enters its trigger.
 */
using UnityEngine;

[System.Serializable]
public class HotDogMarker : MonoBehaviour {
	public int mType = 1; //1 small, 2 medium, 3 large
	public int num;

	public virtual void Init (int mNum) {
		num = mNum;
	}

	public virtual void OnTriggerEnter (Collider other) {
		if (other.gameObject.name == "PlayerCar") HotDogManager.instance.MarkerHit(mType, num);
	}
}
