/*
 * Runs the title screen. Awake hides the title and splash textures, then SetRects sizes the button
 * box and starts MenuOn, which fades in the logo, splash and buttons 0.2 s apart. OnGUI draws four
 * buttons tinted by guiColorU, so the fade coroutines only change that field's alpha. Play fades
 * everything out and then starts GameManager's mode select, while the other buttons start the
 * matching panel's OpenStart coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;

[System.Serializable]
public class MainMenu : MonoBehaviour {
	public GUISkin mySkin;

	/// <summary>
	/// Set false after any button press, so every button stays disabled until something sets it
	/// true again.
	/// </summary>
	public bool canClick = true;

	public InstructionsN instructions;
	public GameOptionsN gameOptions;
	public Credits credits;

	public Texture2D cw;

	/// <summary>
	/// Starts fully transparent, so the buttons are invisible until FadeInMenu raises the alpha.
	/// </summary>
	Color guiColorU = new Color(1,1,1,0);

	public GUITexture title;
	public GUITexture splash;
	public GUITexture skidA;
	public GUITexture skidB;

	public bool menuVis;
	public bool buttonVis;

	public Rect menuRect;

	/// <summary>
	/// Skid textures are not hidden here; FadeOutGUI later fades them from 0.5.
	/// </summary>
	public virtual void Awake () {

		Color color = title.color;

		color.a = 0.0f;
		title.color = color;

		color = splash.color;
		color.a = 0.0f;
		splash.color = color;

		SetRects();

	}

	public virtual void SetRects () {

		// On a 1024x768 screen this gives x = 512 - 151 = 361 and y = 384 + 140 = 524: a 302x120
		// box centred horizontally, 140 px below the middle.
		menuRect = new Rect(Screen.width / 2 - 151, Screen.height / 2 + 140, 302, 120);

		// Starting the fade here means each call to SetRects restarts the fade-in.
		StartCoroutine(MenuOn()) ;
	}

	public virtual void OnGUI () {
		GUI.skin = mySkin;
		GUI.depth = 10;

		// GUI.enabled is global GUI state, so it is restored to true at the end of OnGUI.
		GUI.enabled = canClick;
		if (menuVis) {
			//MENU=================
			GUI.BeginGroup(menuRect);
			GUI.color = guiColorU;

			// Rects are relative to menuRect's corner, and "hBrackets" is a style looked up in
			// mySkin.
			if (GUI.Button(new Rect(14,14,76,42), "Play", "hBrackets")) {
				// Play does not open the next screen directly; FadeOutGUI opens mode select once
				// the fade ends.
				MenuOff();
				canClick = false;
			}

			if (GUI.Button (new Rect(106,14,190,42), "Instructions", "hBrackets")) {
				instructions.StartCoroutine(instructions.OpenStart(0.15f));
				canClick = false;
			}

			if (GUI.Button (new Rect(25,60,124,42), "Options", "hBrackets")) {
				gameOptions.StartCoroutine(gameOptions.OpenStart(0.15f));
				canClick = false;
			}

			if (GUI.Button (new Rect(165,60,112,42), "Credits", "hBrackets")) {
				credits.StartCoroutine(credits.OpenStart(0.15f));
				canClick = false;
			}

			GUI.EndGroup();

			// Drawn outside the group, so these are screen coordinates; GUI.color still holds
			// guiColorU, so this texture fades with the buttons.
			GUI.DrawTexture(new Rect(15,571,256,16), cw);
		}

		GUI.enabled = true;
	}

	/// <summary>
	/// Logo starts at 0 s, splash at 0.2 s and buttons at 0.4 s; each takes 0.4 s, so all are
	/// opaque by about 0.8 s.
	/// </summary>
	public virtual IEnumerator MenuOn () {
		menuVis = true;
		StartCoroutine(FadeInLogo(0.4f));

		yield return new WaitForSeconds (0.2f);
		StartCoroutine(FadeInSplash(0.4f));

		yield return new WaitForSeconds (0.2f);
		StartCoroutine(FadeInMenu(0.4f));
	}

	public virtual void MenuOff () {

		GameManager.instance.PlaySFX(3);

		StartCoroutine(FadeOutGUI(0.3f)) ;

	}

	//LOGO STUFF============
	public virtual IEnumerator FadeInLogo (float fadeTime) {

		float currTime = 0.0f;

		while (currTime < fadeTime) {

			// With fadeTime 0.4 and 0.1 s frames, alpha runs 0, 0.25, 0.5, 0.75 before the loop
			// exits, so the alpha is set to 1 afterwards.
			float alpha = Mathf.Lerp(0.0f, 1.0f, currTime/fadeTime);

			Color guiColor = title.color;
			guiColor.a = alpha;

			title.color = guiColor;

			yield return null;
			currTime+=Time.deltaTime;
		}

		Color solidColor = title.color;
		solidColor.a = 1.0f;

		title.color = solidColor;

	}

	public virtual IEnumerator FadeInSplash (float fadeTime) {

		float currTime = 0.0f;

		while (currTime < fadeTime) {

			float alpha = Mathf.Lerp(0.0f, 1.0f, currTime/fadeTime);

			Color guiColor = splash.color;
			guiColor.a = alpha;

			splash.color = guiColor;

			yield return null;
			currTime+=Time.deltaTime;
		}

		Color solidColor = splash.color;
		solidColor.a = 1.0f;

		splash.color = solidColor;

	}

	public virtual IEnumerator FadeInMenu (float fadeTime) {

		float currTime = 0.0f;

		while (currTime < fadeTime) {

			// Only the field changes; OnGUI reads it on each call.
			guiColorU.a = Mathf.Lerp(0.0f, 1.0f, currTime/fadeTime);

			yield return null;
			currTime+=Time.deltaTime;
		}

		guiColorU.a = 1.0f;
	}

	public virtual IEnumerator FadeOutGUI(float fadeTime) {

		float currTime = 0.0f;

		while (currTime < fadeTime) {

			guiColorU.a = Mathf.Lerp(1.0f, 0.0f, currTime/fadeTime);

			float alpha = Mathf.Lerp(1.0f, 0.0f, currTime/fadeTime);

			Color guiColor = title.color;
			guiColor.a = alpha;

			title.color = guiColor;

			alpha = Mathf.Lerp(1.0f, 0.0f, currTime/fadeTime);

			guiColor = splash.color;
			guiColor.a = alpha;

			splash.color = guiColor;

			// Skid textures always start from 0.5 here, whatever their current alpha.
			alpha = Mathf.Lerp(0.5f, 0.0f, currTime/fadeTime);

			guiColor = skidA.color;
			guiColor.a = alpha;

			skidA.color = guiColor;

			alpha = Mathf.Lerp(0.5f, 0.0f, currTime/fadeTime);

			guiColor = skidB.color;
			guiColor.a = alpha;
			
			skidB.color = guiColor;

			yield return null;
			currTime+=Time.deltaTime;
		}

		guiColorU.a = 0;
		
		Color solidColor = title.color;
		solidColor.a = 0.0f;
		
		title.color = solidColor;

		solidColor = splash.color;
		solidColor.a = 0.0f;
		
		splash.color = solidColor;

		solidColor = skidA.color;
		solidColor.a = 0.0f;
		
		skidA.color = solidColor;

		solidColor = skidB.color;
		solidColor.a = 0.0f;
		
		skidB.color = solidColor;

		// Stops OnGUI from drawing the menu.
		menuVis = false;


		// Run on GameManager, so mode select opens on that object rather than this menu.
		GameManager.instance.StartCoroutine(GameManager.instance.OpenModeSelect());
	}


}
