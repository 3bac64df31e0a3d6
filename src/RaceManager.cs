/*
 * Finds the three GUI texts under the persistent GM by full path when it wakes. DisplayText puts
 * up message 5 only, and EndRace reacts to result 4 only; other numbers do nothing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RaceManager : MonoBehaviour {

	public static RaceManager instance;

	public GUIText centerMessageO;
	public GUIText centerMessageBK1;
	public GUIText lowMessage;

	public virtual void Awake () {
		instance = this;
		// The paths start with "/", so they match only a root GM object. If it is missing, Find
		// returns null and the GetComponent call throws.
		centerMessageO = (GUIText)GameObject.Find("/GM/GUI Texts/A-CenterMessageO").GetComponent(typeof(GUIText));
		centerMessageBK1 = (GUIText)GameObject.Find("/GM/GUI Texts/B-CenterMessageBK1").GetComponent(typeof(GUIText));
		lowMessage = (GUIText)GameObject.Find("/GM/GUI Texts/C-LowMessage").GetComponent(typeof(GUIText));
	}

	public virtual void RacePauseClick () {
		Time.timeScale = Time.timeScale == 0 ? 1 : 0;
	}

	public virtual IEnumerator DisplayText (int message, int value) {
		if (message == 5) {
			// For value 60 this shows "Time Limit: 60 Seconds" for 2 s of scaled time, so a pause
			// holds it on screen.
			lowMessage.text = "Time Limit: " + value + " Seconds";
			yield return new WaitForSeconds(2f);
			lowMessage.text = string.Empty;
		}
	}

	public virtual IEnumerator EndRace (int result, int place) {
		if (result == 4) {
			centerMessageO.text = "Time Ran Out";
			centerMessageBK1.text = "Time Ran Out";
			// The fade runs on the persistent GameManager rather than on this object.
			GameManager.instance.StartCoroutine(GameManager.instance.FadeOutMusic());
		}
		yield return null;
	}
}
