/*
 * Draws the hot-dog HUD with IMGUI: a speed readout, a map frame whose MENU button calls
 * HotDogManager's pause, and a boost bar with a money total. InitHUD binds the car's CarP and
 * TurboP and forwards the car to Init on this object's other components. While running, Update
 * copies speed and boost into fields, and OnGUI draws from them. Money changes only through
 * AddMoney and ResetMoney.
 */
using System;
using UnityEngine;

[Serializable]
public class HotDogHUD : MonoBehaviour
{
    public GUISkin mySkin;

    bool running = true;

    public CarP carScript;

    public TurboP boostScript;

    public Texture2D speedGaugeTX;

    public Rect speedGaugeRect;

    public Texture2D mapGaugeTX;

    public Rect mapGaugeRect;

    public Texture2D boostGaugeTX;

    public Rect boostGaugeRect;

    public int boostBarL;

    public string carKPM = "000";

    public int money;

    public virtual void Awake()
    {
        // On a 1024x768 screen the speed gauge sits at (788, 532); the map gauge hangs 20 px past
        // the left edge.
        speedGaugeRect = new Rect(Screen.width - 236, Screen.height - 236, speedGaugeTX.width, speedGaugeTX.height);
        mapGaugeRect = new Rect(-20, Screen.height - 236, mapGaugeTX.width, mapGaugeTX.height);
        boostGaugeRect = new Rect(Screen.width - 246, 12, boostGaugeTX.width, boostGaugeTX.height);
    }

    public virtual void InitHUD(GameObject pCar)
    {
        carScript = (CarP)pCar.GetComponent(typeof(CarP));
        boostScript = (TurboP)pCar.GetComponentInChildren(typeof(TurboP));
        running = true;
        // Every component on this GameObject with an Init method receives the car; an error is
        // logged if none has one.
        SendMessage("Init", pCar);
    }

    public virtual void ResetMoney()
    {
        money = 0;
    }

    public virtual void StopHUD()
    {
        // Clearing running first keeps Update from touching the references nulled below.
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
        if (GUI.Button(new Rect(23, 211, 44, 22), "MENU", "MenuB"))
        {
            HotDogManager.instance.HDPauseClick();
        }
        GUI.EndGroup();
        GUI.BeginGroup(boostGaugeRect);
        GUI.Label(new Rect(15, 15, boostBarL, 13), string.Empty, "BoostBar");
        GUI.DrawTexture(new Rect(0, 0, 256, 64), boostGaugeTX);
        // A total of 250 shows as "$250".
        GUI.Label(new Rect(100, 36, 124, 16), "$" + money, "TextR");
        GUI.EndGroup();
    }

    public virtual void Update()
    {
        if (running)
        {
            // The "000" format pads speed, so 85 reads "085".
            carKPM = carScript.kmPerH.ToString("000");
            boostBarL = (int)(200 * boostScript.boost);
        }
    }

    public virtual void AddMoney(int amount)
    {
        money += amount;
    }

    public virtual void Main()
    {
    }
}
