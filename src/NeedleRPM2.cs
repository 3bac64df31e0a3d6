/*
 * Draws the rev-counter needle texture rotated about a fixed pivot near the bottom-right screen
 * corner, its angle recomputed each frame from the car's engine rpm once Init supplies the car.
 */
using System;
using UnityEngine;

[Serializable]
public class NeedleRPM2 : MonoBehaviour
{
	public GUISkin mySkin;
	public CarP carScript;
	public float carRPM;
	public Rect rpmDialRect;
	public Vector2 rpmDialPivot;
	public Texture2D rpmDialTex;

	public NeedleRPM2()
	{
		carRPM = 50;
	}

	public virtual void Awake()
	{
		rpmDialRect = new Rect(Screen.width - 124, Screen.height - 132, rpmDialTex.width, rpmDialTex.height);
		rpmDialPivot = new Vector2(Screen.width - 108, Screen.height - 108);
	}

	public virtual void Init(GameObject pCar)
	{
		carScript = (CarP)pCar.GetComponent(typeof(CarP));
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		// Lower GUI depth draws on top, so depth 3 puts this needle under the depth-2 gauge face
		// and over the depth-4 background.
		GUI.depth = 3;
		GUIUtility.RotateAroundPivot(carRPM, rpmDialPivot);
		GUI.Label(rpmDialRect, rpmDialTex, "texture");
	}

	public virtual void Update()
	{
		// Needle angle in degrees: 40 plus 0.03 per rpm, so 3000 rpm gives 130.
		// It rests until Init hands it the car.
		if (carScript != null)
		{
			carRPM = carScript.engineRPM * 0.03f + 40;
		}
	}

	public virtual void Main()
	{
	}
}
