/*
 * Draws the speed gauge face with a three-digit km/h readout near the bottom-right corner. InitHUD
 * binds the car, starts reading its speed each frame and hands the car to both needle scripts so
 * they begin moving; StopHUD stops the readout and drops the car but leaves the needles bound.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class SpeedGauge : MonoBehaviour
{
	public GUISkin mySkin;
	private bool running;
	public CarP carScript;
	public Texture2D speedGaugeTX;
	public Rect speedGaugeRect;
	public NeedleRPM2 needleRPM;
	public NeedleKPM2 needleKPM;
	public string carKPM;

	public SpeedGauge()
	{
		running = false;
		carKPM = "000";
	}

	public virtual void Awake()
	{
		speedGaugeRect = new Rect(Screen.width - 236, Screen.height - 236, speedGaugeTX.width, speedGaugeTX.height);
	}

	public virtual void InitHUD(GameObject pCar)
	{
		carScript = (CarP)pCar.GetComponent(typeof(CarP));
		running = true;
		needleRPM.Init(pCar);
		needleKPM.Init(pCar);
	}

	public virtual void StopHUD()
	{
		running = false;
		carScript = null;
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.depth = 2;
		GUI.BeginGroup(speedGaugeRect);
		GUI.DrawTexture(new Rect(0, 0, 256, 256), speedGaugeTX);
		GUI.Label(new Rect(100, 172, 50, 40), carKPM, "TitlesR");
		GUI.EndGroup();
	}

	public virtual void Update()
	{
		if (running)
		{
			// The "000" format pads and rounds to whole units, so 7.6 km/h shows as "008".
			carKPM = carScript.kmPerH.ToString("000");
		}
	}

	public virtual void Main()
	{
	}
}
