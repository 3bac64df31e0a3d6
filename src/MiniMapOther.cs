/*
 * Drives the minimap for marker-based modes: the map camera follows the player each frame, and
 * three colored sets of marker blips with matching pointer objects are shown or hidden by index.
 * mType selects the set (1 green, 2 yellow, 3 red) and mNum indexes both that set's blip array and
 * its pointer array, so each pair of arrays has to line up; other mType values do nothing. Awake
 * removes the map in modes 0 and 2 and hides every marker in mode 3. InitMap starts UpdateMap,
 * which runs until StopMap or MapOff clears mapOn.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MiniMapOther : MonoBehaviour
{
    public Transform mapCam;

    public Transform placeHolder;

    public Transform playerPos;

    public Transform[] greenMarkerBlips;

    public GameObject[] greenPointers;

    public Transform[] yellowMarkerBlips;

    public GameObject[] yellowPointers;

    public Transform[] redMarkerBlips;

    public GameObject[] redPointers;

    public GameObject pointersGO;

    public float mapScale = 0.125f;

    public bool mapOn;

    public virtual void Awake()
    {
        // Modes 0 and 2 lose the map and its pointers; in mode 3 every marker starts hidden until
        // AddMarker shows it.
        if (GameManager.instance.gameMode == 0 || GameManager.instance.gameMode == 2)
        {
            Destroy(pointersGO);
            Destroy(gameObject);
        }
        if (GameManager.instance.gameMode == 3)
        {
            CleanUpMap();
        }
    }

    public virtual void InitMap(Transform pP)
    {
        playerPos = pP;
        mapOn = true;
        StartCoroutine(UpdateMap());
    }

    public virtual void StopMap()
    {
        mapOn = false;
        playerPos = null;
    }

    public virtual void CleanUpMap()
    {
        // Blips are toggled only on their own GameObject, while pointers are toggled together with
        // all their children.
        foreach (Transform blip in greenMarkerBlips)
        {
            blip.gameObject.active = false;
        }
        foreach (GameObject pointer in greenPointers)
        {
            pointer.SetActiveRecursively(false);
        }
        foreach (Transform blip in yellowMarkerBlips)
        {
            blip.gameObject.active = false;
        }
        foreach (GameObject pointer in yellowPointers)
        {
            pointer.SetActiveRecursively(false);
        }
        foreach (Transform blip in redMarkerBlips)
        {
            blip.gameObject.active = false;
        }
        foreach (GameObject pointer in redPointers)
        {
            pointer.SetActiveRecursively(false);
        }
    }

    public virtual void AddMarker(int mType, int mNum, Vector3 mPos)
    {
        // Activates the blip and pointer first, then moves the blip to the scaled marker position.
        if (mType == 1)
        {
            greenMarkerBlips[mNum].gameObject.active = true;
            greenPointers[mNum].SetActiveRecursively(true);
            // Only x and z are replaced, so the blip keeps its scene height; mPos (400, 0, 240)
            // gives x 50, z 30.
            float blipX = mPos.x * mapScale;
            // Transform.position returns a copy, so the vector is edited and then assigned back.
            Vector3 position = greenMarkerBlips[mNum].position;
            position.x = blipX;
            greenMarkerBlips[mNum].position = position;
            float blipZ = mPos.z * mapScale;
            Vector3 position2 = greenMarkerBlips[mNum].position;
            position2.z = blipZ;
            greenMarkerBlips[mNum].position = position2;
        }
        if (mType == 2)
        {
            yellowMarkerBlips[mNum].gameObject.active = true;
            yellowPointers[mNum].SetActiveRecursively(true);
            float blipX = mPos.x * mapScale;
            Vector3 position = yellowMarkerBlips[mNum].position;
            position.x = blipX;
            yellowMarkerBlips[mNum].position = position;
            float blipZ = mPos.z * mapScale;
            Vector3 position2 = yellowMarkerBlips[mNum].position;
            position2.z = blipZ;
            yellowMarkerBlips[mNum].position = position2;
        }
        if (mType == 3)
        {
            redMarkerBlips[mNum].gameObject.active = true;
            redPointers[mNum].SetActiveRecursively(true);
            float blipX = mPos.x * mapScale;
            Vector3 position = redMarkerBlips[mNum].position;
            position.x = blipX;
            redMarkerBlips[mNum].position = position;
            float blipZ = mPos.z * mapScale;
            Vector3 position2 = redMarkerBlips[mNum].position;
            position2.z = blipZ;
            redMarkerBlips[mNum].position = position2;
        }
    }

    public virtual void RemoveMarker(int mType, int mNum)
    {
        // Hides the blip and pointer without moving them; AddMarker repositions the blip when it
        // is reused.
        if (mType == 1)
        {
            greenMarkerBlips[mNum].gameObject.active = false;
            greenPointers[mNum].SetActiveRecursively(false);
        }
        if (mType == 2)
        {
            yellowMarkerBlips[mNum].gameObject.active = false;
            yellowPointers[mNum].SetActiveRecursively(false);
        }
        if (mType == 3)
        {
            redMarkerBlips[mNum].gameObject.active = false;
            redPointers[mNum].SetActiveRecursively(false);
        }
    }

    public virtual System.Collections.IEnumerator UpdateMap()
    {
        while (mapOn)
        {
            // World x and z are scaled by mapScale and the camera is fixed at height 600, as in
            // the race minimap.
            float camPosX = playerPos.position.x * mapScale;
            float camPosZ = playerPos.position.z * mapScale;
            mapCam.position = new Vector3(camPosX, 600, camPosZ);
            float dir = playerPos.eulerAngles.y;
            // Looks straight down and is rolled by the negated yaw so the map rotates with the
            // player's heading.
            mapCam.eulerAngles = new Vector3(90, 0, -dir);
            // Yields one frame; clearing mapOn ends the loop at its next check, before playerPos
            // is read again.
            yield return null;
        }
    }

    public virtual void MapOff()
    {
        mapOn = false;
    }

    public virtual void Main()
    {
    }
}
