/*
 * Shows the result box at the end of a hot-dog challenge. CalcTake records the numbers, adds the
 * take to the bank and passes the data on to be stored; PauseOn shows the box. PLAY AGAIN resets
 * the challenge through HotDogManager, while QUIT cleans up the car and texts and loads the title.
 */
using UnityEngine;

[System.Serializable]
public class EndMenuHotDog : MonoBehaviour {
	public GUISkin mySkin;

	public bool menuVis;

	public int markers;
	public int timeLeft;
	public int take;

	/// <summary>
	/// The rectangle is worked out from the screen size once, when the component is created.
	/// </summary>
	public Rect menuRect = new Rect(Screen.width / 2 - 151, Screen.height / 2 - 120, 302, 240);

	public virtual void PauseOn () {
		menuVis = true;
	}

	// The take is the purse; it is banked and saved.
	public virtual void CalcTake (int markerCount, int secondsLeft, int purse) {
		markers = markerCount;
		timeLeft = secondsLeft;
		take = purse;
		StatusManager.instance.pBank += take;
		// Car number 0 is passed, so the car prefs sent along are car 0's. True turns on
		// GameManager's name and bank display.
		GameManager.instance.UpdatePlayerData(true, 0);
	}

	public virtual void OnGUI () {
		if (menuVis) {
			GUI.skin = mySkin;
			GUI.depth = 0;

			GUI.BeginGroup(menuRect);
			GUI.Label(new Rect(14, 14, 274, 30), "Markers: " + markers, "TextR");
			GUI.Label(new Rect(14, 48, 274, 30), "Time Left: " + timeLeft, "TextR");
			GUI.Label(new Rect(14, 82, 274, 30), "Take: $" + take, "TextR");

			if (GUI.Button(new Rect(14, 130, 150, 42), "PLAY AGAIN", "hBrackets")) {
				menuVis = false;
				HotDogManager.instance.ResetChallenge();
			}

			if (GUI.Button(new Rect(180, 130, 108, 42), "QUIT", "hBrackets")) {
				menuVis = false;
				HotDogManager.instance.CleanUpCar();
				HotDogManager.instance.AllTextOff();
				Application.LoadLevel(0);
			}
			GUI.EndGroup();
		}
	}
}
