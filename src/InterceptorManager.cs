/*
 * Holds the last-awoken instance; its pause click toggles the time scale between 0 and 1.
 */
using UnityEngine;

[System.Serializable]
public class InterceptorManager : MonoBehaviour {

	public static InterceptorManager instance;

	public virtual void Awake () {
		instance = this;
	}

	public virtual void IntPauseClick () {
		Time.timeScale = Time.timeScale == 0 ? 1 : 0;
	}
}
