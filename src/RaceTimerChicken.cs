/*
 * Counts down a per-track time limit and ends the race when it reaches zero. InitTimer picks the
 * limit from chickenTimes by track, waits 1.5 s, then has RaceManager display it and shows it
 * here; StartTimer starts the countdown, which Update reduces by frame time. Under 10 seconds a
 * coroutine flashes the readout red and white until StopTimer or StopTimerFail clears warning.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RaceTimerChicken : MonoBehaviour
{
	public GUISkin mySkin;
	public Texture2D timerTX;
	public Rect timerRect;
	public float startTime;
	public float timeLeft;
	public bool running;
	private bool warning;
	private bool flash;
	private Color timeColor;
	public string raceTime;
	public int totalLaps;
	public int currentLap;
	public int[] chickenTimes;

	public RaceTimerChicken()
	{
		timeColor = new Color(1f, 1f, 1f, 1f);
		raceTime = "00:00:00";
		currentLap = 1;
		chickenTimes = new int[]
		{
			111,
			133,
			179,
			218,
			220
		};
	}

	public virtual void Awake()
	{
		timerRect = new Rect(10, 12, timerTX.width, timerTX.height);
	}

	public virtual IEnumerator InitTimer()
	{
		running = false;
		// Only tracks 2, 5, 8, 12 and 15 set a limit; any other track keeps whatever timeLeft
		// already holds.
		int track = GameManager.instance.track;
		if (track == 2)
		{
			timeLeft = chickenTimes[0];
		}
		else if (track == 5)
		{
			timeLeft = chickenTimes[1];
		}
		else if (track == 8)
		{
			timeLeft = chickenTimes[2];
		}
		else if (track == 12)
		{
			timeLeft = chickenTimes[3];
		}
		else if (track == 15)
		{
			timeLeft = chickenTimes[4];
		}
		yield return new WaitForSeconds(1.5f);
		RaceManager.instance.StartCoroutine(RaceManager.instance.DisplayText(5, checked((int)timeLeft)));
		raceTime = FormatTime(timeLeft);
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.depth = 2;
		GUI.BeginGroup(timerRect);
		GUI.DrawTexture(new Rect(0, 0, 256, 64), timerTX);
		GUI.contentColor = timeColor;
		GUI.Label(new Rect(22, 15, 160, 40), raceTime, "TitlesL");
		GUI.contentColor = Color.white;
		GUI.Label(new Rect(160, 9, 60, 30), currentLap + "  OF  " + totalLaps);
		GUI.EndGroup();
	}

	public virtual void Update()
	{
		if (running)
		{
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0)
			{
				// Clamping to zero and clearing running inside StopTimerFail stops further
				// decrements, so the failure path runs once.
				timeLeft = 0;
				StopTimerFail();
			}
			else
			{
				// TimerWarning sets warning on its first step, which runs inside StartCoroutine,
				// so later frames do not start a second flasher.
				if (timeLeft < 10 && !warning)
				{
					StartCoroutine(TimerWarning());
				}
				raceTime = FormatTime(timeLeft);
			}
		}
	}

	public virtual void StartTimer()
	{
		startTime = Time.time;
		running = true;
	}

	public virtual void StopTimerFail()
	{
		running = false;
		warning = false;
		TrackManager.instance.RaceGateSwitch(false);
		RaceManager.instance.StartCoroutine(RaceManager.instance.EndRace(4, 0));
	}

	public virtual void StopTimer()
	{
		running = false;
		warning = false;
	}

	public virtual IEnumerator TimerWarning()
	{
		warning = true;
		while (warning)
		{
			if (flash)
			{
				flash = false;
				timeColor = Color.white;
			}
			else
			{
				flash = true;
				timeColor = Color.red;
			}
			yield return new WaitForSeconds(0.4f);
		}
		// Once warning is cleared the loop exits, and the colour is reset so the readout is not
		// left red.
		flash = false;
		timeColor = Color.white;
	}

	public virtual string FormatTime(object time)
	{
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
