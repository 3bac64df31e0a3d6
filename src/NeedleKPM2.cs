using System;
using UnityEngine;

[Serializable]
public class NeedleKPM2 : MonoBehaviour
{
	public GUISkin mySkin;
	public CarP carScript;
	public float carKPM;
	public Rect kpmDialRect;
	public Vector2 kpmDialPivot;
	public Texture2D kpmDialTex;

	public NeedleKPM2()
	{
		carKPM = 50;
	}

	public virtual void Awake()
	{
		kpmDialRect = new Rect(Screen.width - 124, Screen.height - 132, kpmDialTex.width, kpmDialTex.height);
		kpmDialPivot = new Vector2(Screen.width - 108, Screen.height - 108);
	}

	public virtual void Init(GameObject pCar)
	{
		carScript = (CarP)pCar.GetComponent(typeof(CarP));
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.depth = 1;
		// Rotates the GUI matrix for the rest of this OnGUI pass; the label below is drawn rotated
		// about the dial pivot.
		GUIUtility.RotateAroundPivot(carKPM, kpmDialPivot);
		GUI.Label(kpmDialRect, kpmDialTex, "texture");
	}

	public virtual void Update()
	{
		// Needle angle in degrees: 50 at standstill plus 0.67 per km/h, so 100 km/h gives 117.
		// It rests until Init hands it the car.
		if (carScript != null)
		{
			carKPM = carScript.kmPerH * 0.67f + 50;
		}
	}

	public virtual void Main()
	{
	}
}
