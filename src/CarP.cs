/*
 * Drives the car by setting its rigidbody velocity directly each frame. A braking state slows it
 * to a stop; otherwise, when input is enabled, the axes accelerate, brake and steer it. In either
 * case the speed feeds the km/h and engine RPM readouts. SetUpgrades raises topSpeed and
 * acceleration from StatusManager, and SetRims puts a rim copy on each wheel.
 */
using UnityEngine;

[System.Serializable]
public class CarP : MonoBehaviour {
	public int carNum = 0;
	public Transform[] wheels;

	public float topSpeed = 50.0f;
	public float acceleration = 8.0f;
	public float brakeForce = 20.0f;
	public float steerSpeed = 60.0f;
	public float idleRPM = 800.0f;
	public float maxRPM = 7000.0f;

	public bool userInput;
	public bool braking;

	public float engineRPM;
	public float kmPerH;

	// Leaves the showroom: the car is driven by physics, without input until SetUserInput.
	public virtual void InitHotDog () {
		rigidbody.isKinematic = false;
		userInput = false;
	}

	public virtual void SetRims (GameObject rim) {
		foreach (Transform wheel in wheels) {
			GameObject newRim = (GameObject)Instantiate(rim, wheel.position, wheel.rotation);
			// Parenting to the wheel makes each rim follow its wheel's motion.
			newRim.transform.parent = wheel;
		}
	}

	// The car's speed and pickup upgrades raise its top speed and acceleration.
	public virtual void SetUpgrades () {
		int speedUp = 0;
		int pickupUp = 0;
		// A carNum outside 0 to 3 leaves both upgrades at 0, so nothing changes. Each call adds
		// again: with cSpeed 2 and cPickup 1, 50 and 8 become 60 and 10.
		if (carNum == 0) { speedUp = StatusManager.instance.cSpeed0; pickupUp = StatusManager.instance.cPickup0; }
		if (carNum == 1) { speedUp = StatusManager.instance.cSpeed1; pickupUp = StatusManager.instance.cPickup1; }
		if (carNum == 2) { speedUp = StatusManager.instance.cSpeed2; pickupUp = StatusManager.instance.cPickup2; }
		if (carNum == 3) { speedUp = StatusManager.instance.cSpeed3; pickupUp = StatusManager.instance.cPickup3; }
		topSpeed += speedUp * 5.0f;
		acceleration += pickupUp * 2.0f;
	}

	public virtual void SetUserInput (bool input) {
		userInput = input;
	}

	public virtual void StopCar (bool input) {
		braking = true;
		userInput = input;
	}

	public virtual void Update () {
		float speed = rigidbody.velocity.magnitude;
		// Braking is checked before input, so while StopCar's braking runs the player cannot
		// drive, whatever userInput is.
		if (braking) {
			speed = Mathf.Max(0.0f, speed - brakeForce * Time.deltaTime);
			rigidbody.velocity = rigidbody.velocity.normalized * speed;
			// Braking ends only when speed reaches exactly 0, which the Max clamp guarantees.
			if (speed == 0.0f) braking = false;
		} else if (userInput) {
			float throttle = Input.GetAxis("Vertical");
			if (throttle > 0 && speed < topSpeed) speed = Mathf.Min(topSpeed, speed + throttle * acceleration * Time.deltaTime);
			if (throttle < 0) speed = Mathf.Max(0.0f, speed + throttle * brakeForce * Time.deltaTime);
			transform.Rotate(Vector3.up * (Input.GetAxis("Horizontal") * steerSpeed * Time.deltaTime));
			// The velocity is set along the car's facing, so any sideways slide is dropped every
			// frame.
			rigidbody.velocity = transform.forward * speed;
		}
		kmPerH = speed * 3.6f;
		// km/h is m/s times 3.6. RPM rises linearly from idle to max, capped at topSpeed: at 25 of
		// 50, it is 800 + 6200 * 0.5 = 3900.
		engineRPM = idleRPM + (maxRPM - idleRPM) * Mathf.Min(1.0f, speed / topSpeed);
	}
}
