/*
 * Clears the pointer's pActive flag while this blip is visible to a camera, and calls TurnOn once
 * it is not.
 */
using System;
using UnityEngine;

[Serializable]
public class Blips : MonoBehaviour
{
    public Pointers pointer;

    public virtual void OnBecameVisible()
    {
        pointer.pActive = false;
    }

    public virtual void OnBecameInvisible()
    {
        pointer.TurnOn();
    }

    public virtual void Main()
    {
    }
}
