using UnityEngine;

// The hot-dog pause menu without RESTART, quitting free roam.
[System.Serializable]
public class PauseFreeRoam : PauseHotDog {

	public PauseFreeRoam () {
		canRestart = false;
	}

	public override void Quit () {
		FreeRoamManager.instance.CleanUpCar();
		FreeRoamManager.instance.AllTextOff();
		Application.LoadLevel(0);
	}
}
