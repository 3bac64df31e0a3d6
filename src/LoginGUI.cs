/*
 * Login box for the title scene. Typing edits pName; a profile button loads that profile's player
 * data, options, secrets and the prefs of cars 0 to 3 into the game. It then sets GameManager's
 * low-quality flag, turns itself off and shows the main menu. Before InitLogin the rectangle is
 * zero-sized.
 */
using UnityEngine;

[System.Serializable]
public class LoginGUI : MonoBehaviour {
	public GUISkin mySkin;

	public GameObject mainMenu;

	public string pName = string.Empty;

	public Rect loginRect;

	public virtual void InitLogin () {
		loginRect = new Rect(Screen.width / 2 - 151, Screen.height / 2 + 100, 302, 160);
	}

	public virtual void OnGUI () {
		GUI.skin = mySkin;
		GUI.depth = 10;

		GUI.BeginGroup(loginRect);
		// TextField returns the edited text, so it must be assigned back each frame to keep what
		// is typed.
		pName = GUI.TextField(new Rect(14, 14, 274, 36), pName);

		if (GUI.Button(new Rect(14, 60, 84, 42), "Profile 1", "hBrackets")) {
			LoadProfile(1);
		}

		if (GUI.Button(new Rect(109, 60, 84, 42), "Profile 2", "hBrackets")) {
			LoadProfile(2);
		}

		if (GUI.Button(new Rect(204, 60, 84, 42), "Profile 3", "hBrackets")) {
			LoadProfile(3);
		}
		GUI.EndGroup();
	}

	public virtual void LoadProfile (int pNumber) {
		PPManager.instance.PlayerDataToGame(pNumber, pName);
		PPManager.instance.OptionsToGame(pNumber);
		PPManager.instance.SecretsToGame(pNumber);
		for (int c = 0; c < 4; c++) PPManager.instance.CarPrefsToGame(c, pNumber);
		GameManager.instance.lowQ = StatusManager.instance.pLowQ == 1;

		// Disabling the component stops OnGUI, so the login box disappears.
		enabled = false;
		mainMenu.active = true;
	}
}
