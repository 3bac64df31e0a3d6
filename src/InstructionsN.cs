/*
 * A menu page panel opened by OpenStart after a delay. OnGUI draws the page texture, then the
 * subclass's PageButtons, then Back, all inside one centred group. Back hides the page and lets
 * the main menu take clicks again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class InstructionsN : MonoBehaviour {
	public GUISkin mySkin;

	public MainMenu mainMenu;

	public Texture2D pageTX;

	public bool menuVis;

	public Rect pageRect;

	public virtual IEnumerator OpenStart (float delay) {
		yield return new WaitForSeconds (delay);
		// The rectangle is worked out when the page opens, so it is centred on the current screen
		// size.
		pageRect = new Rect(Screen.width / 2 - 256, Screen.height / 2 - 256, 512, 512);
		menuVis = true;
	}

	public virtual void OnGUI () {
		if (menuVis) {
			GUI.skin = mySkin;
			GUI.depth = 5;

			GUI.BeginGroup(pageRect);
			GUI.DrawTexture(new Rect(0, 0, 512, 512), pageTX);
			PageButtons();

			if (GUI.Button(new Rect(206, 452, 100, 42), "Back", "hBrackets")) {
				Back();
			}
			GUI.EndGroup();
		}
	}

	// Buttons of the page itself; this page has none.
	public virtual void PageButtons () {
	}

	public virtual void Back () {
		menuVis = false;
		mainMenu.canClick = true;
	}
}
