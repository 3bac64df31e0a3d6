/*
 * Draws the free-roam HUD with IMGUI: a speed readout, a map frame holding a MENU button, and a
 * boost bar with a found-secrets count. InitHUD binds the car's CarP and TurboP components and
 * seeds the count from FreeRoamManager. While running, Update copies speed and boost into fields,
 * and OnGUI only reads those fields. StopHUD has to run before the car is destroyed, and AddSecret
 * keeps the count in step with the manager.
 */
using System;
using UnityEngine;

[Serializable]
public class FreeRoamHUD : MonoBehaviour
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

    public int secrets;

    public virtual void Awake()
    {
        // Anchored to the screen edges: on a 1024x768 screen the speed gauge starts at (788, 532)
        // and the boost gauge at x 778.
        speedGaugeRect = new Rect(Screen.width - 236, Screen.height - 236, speedGaugeTX.width, speedGaugeTX.height);
        mapGaugeRect = new Rect(-20, Screen.height - 236, mapGaugeTX.width, mapGaugeTX.height);
        boostGaugeRect = new Rect(Screen.width - 246, 12, boostGaugeTX.width, boostGaugeTX.height);
    }

    public virtual void InitHUD(GameObject pCar)
    {
        carScript = (CarP)pCar.GetComponent(typeof(CarP));
        boostScript = (TurboP)pCar.GetComponentInChildren(typeof(TurboP));
        secrets = FreeRoamManager.instance.secretHit;
        running = true;
        // SendMessage calls Init on every component of this GameObject that has one, and logs an
        // error if none does.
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
        if (GUI.Button(new Rect(23, 211, 44, 22), "MENU", "MenuB"))
        {
            FreeRoamManager.instance.FRPauseClick();
        }
        GUI.EndGroup();
        GUI.BeginGroup(boostGaugeRect);
        // Drawn before the gauge texture so the frame overlays the bar; a boost of 0.5 gives a
        // width of 100 px.
        GUI.Label(new Rect(15, 15, boostBarL, 13), string.Empty, "BoostBar");
        GUI.DrawTexture(new Rect(0, 0, 256, 64), boostGaugeTX);
        // The "00" format pads the count, so 7 secrets reads "07 Of 20".
        GUI.Label(new Rect(100, 36, 124, 16), secrets.ToString("00") + " Of 20", "TextR");
        GUI.EndGroup();
    }

    public virtual void Update()
    {
        // StopHUD clears running together with the references, so this guard keeps Update from
        // reading the released car.
        if (running)
        {
            carKPM = carScript.kmPerH.ToString("000");
            boostBarL = (int)(200 * boostScript.boost);
        }
    }

    public virtual void AddSecret()
    {
        secrets += 1;
    }

    public virtual void Main()
    {
    }
}
