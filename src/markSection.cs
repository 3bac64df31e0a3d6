/*
 * Plain data holder; lastIndex starts at -1 and intensity at zero.
 */
using UnityEngine;

public class markSection {
public Vector3 pos;
public Vector3 normal;
public Vector3 posl;
public Vector3 posr;
public float intensity = 0.0f;
public int lastIndex = -1;
}
