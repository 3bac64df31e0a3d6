/*
 * Shows elapsed race time and the lap count in a panel at the top left. StartTimer records the
 * start moment, and while running Update formats the time since then each frame; StopTimer freezes
 * the last shown value. Lap numbers are pushed in through TotalLaps and CurrentLap.
 */
using System;
using UnityEngine;

[Serializable]
public class RaceTimer : MonoBehaviour
{
	public GUISkin mySkin;
	public Texture2D timerTX;
	public Rect timerRect;
	public float startTime;
	public bool running;
	public string raceTime;
	public int totalLaps;
	public int currentLap;

	public RaceTimer()
	{
		raceTime = "00:00:00";
		currentLap = 1;
	}

	public virtual void Awake()
	{
		timerRect = new Rect(10, 12, timerTX.width, timerTX.height);
	}

	public virtual void Start()
	{
		InitTimer();
	}

	public virtual void InitTimer()
	{
		running = false;
		raceTime = "00:00:00";
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.depth = 2;
		GUI.BeginGroup(timerRect);
		GUI.DrawTexture(new Rect(0, 0, 256, 64), timerTX);
		GUI.Label(new Rect(22, 15, 160, 40), raceTime, "TitlesL");
		GUI.Label(new Rect(160, 9, 60, 30), currentLap + "  OF  " + totalLaps);
		GUI.EndGroup();
	}

	public virtual void Update()
	{
		if (running)
		{
			float time = Time.time - startTime;
			raceTime = FormatTime(time);
		}
	}

	public virtual void StartTimer()
	{
		startTime = Time.time;
		running = true;
	}

	public virtual void StopTimer()
	{
		running = false;
	}

	public virtual string FormatTime(object time)
	{
		// Example: 75.37 s gives 1 minute, 15 seconds and tenths 753 % 10 = 3, shown as
		// "01:15:03", with the single tenths digit padded to two places.
		int wholeSeconds = (int)Convert.ToSingle(time);
		int minutes = wholeSeconds / 60;
		int seconds = wholeSeconds % 60;
		int tenths = (int)(Convert.ToSingle(time) * 10);
		tenths %= 10;
		return minutes.ToString("00") + ":" + seconds.ToString("00") + ":" + tenths.ToString("00");
	}

	public virtual void TotalLaps(int lapCount)
	{
		totalLaps = lapCount;
	}

	public virtual void CurrentLap(int lap)
	{
		currentLap = lap;
	}

	public virtual void Main()
	{
	}
}
