/*
 * Pause menu for the hot-dog challenge. PauseOn shows it and stops time a frame later. RESUME,
 * RESTART and QUIT each restore the time scale first; QUIT is virtual, so subclasses change where
 * it leads, and canRestart hides RESTART.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PauseHotDog : MonoBehaviour {
	public GUISkin mySkin;

	public bool menuVis;
	public bool manualPause;
	public bool canRestart = true;

	public Rect menuRect = new Rect(Screen.width / 2 - 100, Screen.height / 2 - 90, 200, 180);

	public virtual IEnumerator PauseOn () {
		menuVis = true;
		// The menu is shown on this frame and time stops on the next.
		yield return null;
		Time.timeScale = 0;
	}

	public virtual void OnGUI () {
		if (menuVis) {
			GUI.skin = mySkin;
			GUI.depth = 0;

			GUI.BeginGroup(menuRect);
			if (GUI.Button(new Rect(20, 20, 160, 42), "RESUME", "hBrackets")) {
				Resume();
			}

			// canRestart is checked first, so when it is false the RESTART button is not drawn at
			// all.
			if (canRestart && GUI.Button(new Rect(20, 68, 160, 42), "RESTART", "hBrackets")) {
				Resume();
				HotDogManager.instance.ResetChallenge();
			}

			if (GUI.Button(new Rect(20, 116, 160, 42), "QUIT", "hBrackets")) {
				// The time scale is global and outlasts a level load, so it is set back to 1
				// before leaving.
				Resume();
				Quit();
			}
			GUI.EndGroup();
		}
	}

	public virtual void Resume () {
		menuVis = false;
		manualPause = false;
		Time.timeScale = 1;
	}

	public virtual void Quit () {
		HotDogManager.instance.StopChallenge();
		HotDogManager.instance.CleanUpCar();
		HotDogManager.instance.AllTextOff();
		Application.LoadLevel(0);
	}
}
