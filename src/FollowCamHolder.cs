/*
 * Each LateUpdate, moves this holder onto the car's position and rotation; the camera parented at
 * camOffset therefore trails behind. ReleaseCam unparents the camera and stops the following.
 */
using UnityEngine;

[System.Serializable]
public class FollowCamHolder : MonoBehaviour {
	public Transform target;
	public Transform cam;
	public Vector3 camOffset = new Vector3(0, 3, -8);

	public virtual void InitCam (GameObject playerCam) {
		cam = playerCam.transform;
		cam.parent = transform;
		cam.localPosition = camOffset;
	}

	public virtual void InitHolder (GameObject car) {
		target = car.transform;
	}

	public virtual void ReleaseCam () {
		cam.parent = null;
		target = null;
	}

	/// <summary>
	/// LateUpdate runs after all Updates, so it uses the car's pose for this frame.
	/// </summary>
	public virtual void LateUpdate () {
		if (target != null) {
			transform.position = target.position;
			transform.rotation = target.rotation;
		}
	}
}
