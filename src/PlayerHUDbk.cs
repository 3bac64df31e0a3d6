/*
 * Draws the speed gauge background as a 128-px square centred in the same 256-px bottom-right
 * region as the gauge face, at depth 4 so it sits beneath the needles and face.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerHUDbk : MonoBehaviour
{
	public GUISkin mySkin;
	public Texture2D speedGaugeBkTX;
	public Rect speedGaugeBkRect;

	public virtual void Awake()
	{
		speedGaugeBkRect = new Rect(Screen.width - 236, Screen.height - 236, 256, 256);
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.depth = 4;
		GUI.BeginGroup(speedGaugeBkRect);
		GUI.DrawTexture(new Rect(64, 64, 128, 128), speedGaugeBkTX);
		GUI.EndGroup();
	}

	public virtual void Main()
	{
	}
}
