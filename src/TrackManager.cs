/*
 * Publishes the last-awoken instance statically; RaceGateSwitch activates or deactivates each
 * assigned gate with its children.
 */
using UnityEngine;

[System.Serializable]
public class TrackManager : MonoBehaviour {

	public static TrackManager instance;

	public GameObject[] raceGates;

	public virtual void Awake () {
		instance = this;
	}

	public virtual void RaceGateSwitch (bool on) {
		foreach (GameObject gate in raceGates) gate.SetActiveRecursively(on);
	}
}
