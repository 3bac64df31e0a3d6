using UnityEngine;

[System.Serializable]
public class TurboP : MonoBehaviour {
	public CarP carScript;

	public float boost = 1.0f;
	public float useRate = 0.5f;
	public float refillRate = 0.05f;
	public float push = 10.0f;

	// Holding space spends boost and pushes the car forward; otherwise boost refills slowly.
	public virtual void Update () {
		if (carScript.userInput && Input.GetKey("space") && boost > 0) {
			boost = Mathf.Max(0.0f, boost - useRate * Time.deltaTime);
			carScript.rigidbody.AddForce(carScript.transform.forward * (push * Time.deltaTime), ForceMode.VelocityChange);
		} else {
			boost = Mathf.Min(1.0f, boost + refillRate * Time.deltaTime);
		}
	}
}
