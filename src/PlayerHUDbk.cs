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
		speedGaugeBkRect = new Rect((float)(Screen.width - 236), (float)(Screen.height - 236), (float)256, (float)256);
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		// Depth 4 places this backing behind both needles and the gauge face.
		GUI.depth = 4;
		GUI.BeginGroup(speedGaugeBkRect);
		// 128-pixel backing centred inside the 256-pixel speed gauge area.
		GUI.DrawTexture(new Rect((float)64, (float)64, (float)128, (float)128), speedGaugeBkTX);
		GUI.EndGroup();
	}

	public virtual void Main()
	{
	}
}
