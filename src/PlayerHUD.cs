/*
 * Draws the player's race HUD: a three-digit speed readout, a panel with a reset-count bar, a
 * tinted health bar and a menu button, and a boost bar with progress markers. InitHUD binds a car,
 * turns on per-frame reading of its speed and boost, and forwards the car to sibling components;
 * StopHUD drops both references. Other scripts push marker counts, health and resets in through
 * the public setters, which only change widths and colours that OnGUI draws.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class PlayerHUD : MonoBehaviour
{
	public GUISkin mySkin;
	private bool running;
	public CarP carScript;
	public TurboP boostScript;
	public Texture2D speedGaugeTX;
	public Rect speedGaugeRect;
	public Texture2D mapGaugeTX;
	public Rect mapGaugeRect;
	public Texture2D boostGaugeTX;
	public Rect boostGaugeRect;
	public Texture2D boostGaugeTXbk;
	public int boostBarL;
	public Texture2D resetCountTX;
	public int rcCurrentW;
	public Texture2D healthTX;
	public Color healthColor;
	private Color baseColor;
	public Texture2D proMarkerTXn;
	public Texture2D proMarkerTXo;
	public int pmTotalW;
	public int pmCurrentW;
	public string carKPM;

	public PlayerHUD()
	{
		running = false;
		baseColor = new Color(1f, 1f, 1f, 1f);
		carKPM = "000";
	}

	public virtual void Awake()
	{
		speedGaugeRect = new Rect(Screen.width - 236, Screen.height - 236, speedGaugeTX.width, speedGaugeTX.height);
		mapGaugeRect = new Rect(-20, Screen.height - 236, mapGaugeTX.width, mapGaugeTX.height);
		boostGaugeRect = new Rect(Screen.width - 246, 12, boostGaugeTX.width, boostGaugeTX.height);
	}

	public virtual void InitHUD(GameObject pCar)
	{
		carScript = (CarP)pCar.GetComponent(typeof(CarP));
		boostScript = (TurboP)pCar.GetComponentInChildren(typeof(TurboP));
		running = true;
		// Style 2 starts with an empty reset bar; other styles get 80 px, which SetReset shrinks
		// by 28 px per reset.
		if (GameManager.instance.currentStyle == 2)
		{
			rcCurrentW = 0;
		}
		else
		{
			rcCurrentW = 80;
		}
		healthColor = Color.green;
		// SendMessage calls Init with the car on every component of this GameObject that has one,
		// so co-located needle scripts start following the car.
		SendMessage("Init", pCar);
	}

	public virtual void StopHUD()
	{
		running = false;
		carScript = null;
		boostScript = null;
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.depth = 2;
		GUI.BeginGroup(speedGaugeRect);
		GUI.DrawTexture(new Rect(0, 0, 256, 256), speedGaugeTX);
		GUI.Label(new Rect(100, 172, 50, 40), carKPM, "TitlesR");
		GUI.EndGroup();
		GUI.BeginGroup(mapGaugeRect);
		GUI.DrawTexture(new Rect(0, 0, 256, 256), mapGaugeTX);
		// The group clips the 128-px reset texture to rcCurrentW pixels, so only the remaining
		// width shows.
		GUI.BeginGroup(new Rect(88, 45, rcCurrentW, 8));
		GUI.DrawTexture(new Rect(0, 0, 128, 8), resetCountTX);
		GUI.EndGroup();
		GUI.color = healthColor;
		GUI.DrawTexture(new Rect(88, 202, 128, 8), healthTX);
		GUI.color = baseColor;
		if (GUI.Button(new Rect(23, 211, 44, 22), "MENU", "MenuB"))
		{
			RaceManager.instance.RacePauseClick();
		}
		GUI.EndGroup();
		GUI.BeginGroup(boostGaugeRect);
		GUI.Label(new Rect(15, 15, boostBarL, 13), string.Empty, "BoostBar");
		GUI.DrawTexture(new Rect(0, 0, 256, 64), boostGaugeTX);
		// Each marker is 12 px wide; this group crops the 128-px strip to the total count, and the
		// next group overlays the reached markers the same way.
		GUI.BeginGroup(new Rect(100, 37, pmTotalW, 16));
		GUI.Label(new Rect(0, 0, 128, 16), proMarkerTXn, "Empty");
		GUI.EndGroup();
		GUI.BeginGroup(new Rect(100, 37, pmCurrentW, 16));
		GUI.Label(new Rect(0, 0, 128, 16), proMarkerTXo, "Empty");
		GUI.EndGroup();
		GUI.EndGroup();
	}

	public virtual void Update()
	{
		if (running)
		{
			carKPM = carScript.kmPerH.ToString("000");
			// Boost maps onto a 200-px bar: a boost of 0.5 gives 100 px.
			boostBarL = (int)(200 * boostScript.boost);
		}
	}

	public virtual void TotalMarkers(int pmTotal)
	{
		pmTotalW = pmTotal * 12;
	}

	public virtual void CurrentMarkers(int pmCurrent)
	{
		pmCurrentW = pmCurrent * 12;
	}

	public virtual void SetHealth(float health)
	{
		// Below 50 red is full and green fades (health 25 gives g = 0.5); from 50 up green keeps
		// its value and red rises as health drops (health 75 gives r = 0.5).
		if (health < 50)
		{
			healthColor.r = 1f;
			healthColor.g = health * 0.02f;
		}
		else
		{
			healthColor.r = (100 - health) * 0.02f;
		}
	}

	public virtual void SetReset()
	{
		rcCurrentW -= 28;
	}

	public virtual void Main()
	{
	}
}
