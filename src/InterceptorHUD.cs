/*
 * Draws the interceptor HUD with IMGUI: a speed readout, a map frame whose MENU button calls
 * InterceptorManager's pause, and a boost bar with a money total. InitHUD looks up CarP on the car
 * and TurboP on it or its children, then sends the car to Init on this object's components. Update
 * refreshes the speed text and bar width only while running, and OnGUI draws from those fields.
 * AddMoney and ResetMoney change the total.
 */
using System;
using UnityEngine;

[Serializable]
public class InterceptorHUD : MonoBehaviour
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
        // Gauges are placed relative to the screen size once, so a resolution change after Awake
        // leaves them where they were.
        speedGaugeRect = new Rect(Screen.width - 236, Screen.height - 236, speedGaugeTX.width, speedGaugeTX.height);
        mapGaugeRect = new Rect(-20, Screen.height - 236, mapGaugeTX.width, mapGaugeTX.height);
        boostGaugeRect = new Rect(Screen.width - 246, 12, boostGaugeTX.width, boostGaugeTX.height);
    }

    public virtual void InitHUD(GameObject pCar)
    {
        carScript = (CarP)pCar.GetComponent(typeof(CarP));
        boostScript = (TurboP)pCar.GetComponentInChildren(typeof(TurboP));
        running = true;
        // SendMessage reaches all components of this GameObject that define Init, and logs an
        // error if none does.
        SendMessage("Init", pCar);
    }

    public virtual void ResetMoney()
    {
        money = 0;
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
            InterceptorManager.instance.IntPauseClick();
        }
        GUI.EndGroup();
        GUI.BeginGroup(boostGaugeRect);
        // Width is 200 times boost, so a full boost of 1 draws 200 px under the gauge texture
        // drawn next.
        GUI.Label(new Rect(15, 15, boostBarL, 13), string.Empty, "BoostBar");
        GUI.DrawTexture(new Rect(0, 0, 256, 64), boostGaugeTX);
        // Concatenation gives "$" followed by the total, e.g. "$1200".
        GUI.Label(new Rect(100, 36, 124, 16), "$" + money, "TextR");
        GUI.EndGroup();
    }

    public virtual void Update()
    {
        // StopHUD clears this flag and the references together, so the car is never read after
        // release.
        if (running)
        {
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
