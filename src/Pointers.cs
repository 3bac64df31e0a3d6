/*
 * Turns this object each frame to face the blip; once pActive is cleared, the next Update
 * deactivates it with its children, and TurnOn reactivates them.
 */
using System;
using UnityEngine;

[Serializable]
public class Pointers : MonoBehaviour
{
	public Transform blip;
	public bool pActive;
	private Transform thisTrans;

	public Pointers()
	{
		pActive = true;
	}

	public virtual void Awake()
	{
		thisTrans = transform;
	}

	public virtual void TurnOn()
	{
		pActive = true;
		gameObject.SetActiveRecursively(true);
	}

	public virtual void Update()
	{
		thisTrans.LookAt(blip);
		if (!pActive)
		{
			gameObject.SetActiveRecursively(false);
		}
	}

	public virtual void Main()
	{
	}
}
