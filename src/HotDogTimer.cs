/*
 * Counts down from startLeft while running, and updates the readout each frame. At zero it clamps
 * and ends the challenge through HotDogManager. The lap counter is reused to count markers against
 * the goal.
 */
using System;
using UnityEngine;

// Countdown for the hot-dog challenge; the lap readout shows the round's markers as hits OF goal.
[Serializable]
public class HotDogTimer : RaceTimer
{
	public float startLeft = 60;
	public float timeLeft;

	public override void InitTimer()
	{
		running = false;
		timeLeft = startLeft;
		raceTime = FormatTime(timeLeft);
	}

	public virtual void SetGoal(int markerGoal)
	{
		TotalLaps(markerGoal);
		CurrentLap(0);
	}

	public virtual void HitMarker()
	{
		CurrentLap(currentLap + 1);
	}

	public virtual void AddTime(int amount)
	{
		timeLeft += amount;
	}

	public virtual void StopTimer(bool end)
	{
		running = false;
		if (end)
		{
			// The seconds left are truncated, so 12.7 is passed on as 12. A timeout passes 0.
			HotDogManager.instance.StartCoroutine(HotDogManager.instance.EndChallenge((int)timeLeft));
		}
	}

	public override void Update()
	{
		if (running)
		{
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0)
			{
				// Clamped so that the readout and the time passed to EndChallenge never go
				// negative.
				timeLeft = 0;
				StopTimer(true);
			}
			raceTime = FormatTime(timeLeft);
		}
	}
}
