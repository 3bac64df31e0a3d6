/*
 * Options page inside the instructions panel. OnGUI calls PageButtons each frame, and each button
 * writes its stepped value back to StatusManager. Back stores the options through PPManager and
 * copies the low-quality flag to GameManager before hiding the page.
 */
using UnityEngine;

[System.Serializable]
public class GameOptionsN : InstructionsN {

	// One button per option showing its value; a click steps to the next value.
	public override void PageButtons () {
		StatusManager status = StatusManager.instance;
		status.pShadowQ = OptionButton(0, "Shadows", status.pShadowQ, 3);
		status.pAaQ = OptionButton(1, "Anti-Aliasing", status.pAaQ, 3);
		status.pCarFXQ = OptionButton(2, "Car FX", status.pCarFXQ, 3);
		status.pCameraFXQ = OptionButton(3, "Camera FX", status.pCameraFXQ, 3);
		status.pTerrainQ = OptionButton(4, "Terrain", status.pTerrainQ, 3);
		status.pViewQ = OptionButton(5, "View", status.pViewQ, 3);
		status.pMusicV = OptionButton(6, "Music", status.pMusicV, 2);
		status.pLowQ = OptionButton(7, "Low Quality", status.pLowQ, 2);
	}

	public virtual int OptionButton (int row, string label, int value, int count) {
		// Rows are 48 px apart from y 40. The value wraps around, so with count 3, a click on 2
		// gives 0.
		if (GUI.Button(new Rect(106, 40 + row * 48, 300, 42), label + " " + value, "hBrackets")) {
			return (value + 1) % count;
		}
		return value;
	}

	public override void Back () {
		PPManager.instance.GameToOptions();
		// The flag is copied from StatusManager before the panel closes; value 1 means low
		// quality.
		GameManager.instance.lowQ = StatusManager.instance.pLowQ == 1;
		base.Back();
	}
}
