/*
 * Drives a top-down minimap for race modes: a map camera follows the player, and blips for two
 * opponent cars and a checkpoint are placed at their world positions scaled by mapScale. InitMap
 * starts the UpdateMap coroutine, which runs once per frame until StopMap or MapOff clears mapOn.
 * RemoveCar and ResetMap hide and restore an opponent's blip and pointer. Awake trims the map to
 * the game mode.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MiniMap : MonoBehaviour
{
    public Transform mapCam;

    public Transform placeHolder;

    public Transform playerPos;

    public Transform ai1Pos;

    public Transform ai2Pos;

    public Transform aiBlip1;

    public Transform aiBlip2;

    public Transform cpBlip;

    public GameObject aiPointer1;

    public GameObject aiPointer2;

    public GameObject cpPointer;

    public GameObject pointersGO;

    public bool ai1 = true;

    public bool ai2 = true;

    public float mapScale = 0.125f;

    public bool mapOn;

    public virtual void Awake()
    {
        // Modes 1 and 3 drop the whole map and its pointers; mode 2 keeps it but removes the
        // checkpoint blip and pointer.
        if (GameManager.instance.gameMode == 1 || GameManager.instance.gameMode == 3)
        {
            Destroy(pointersGO);
            Destroy(gameObject);
        }
        if (GameManager.instance.gameMode == 2)
        {
            Destroy(cpBlip.gameObject);
            cpBlip = null;
            Destroy(cpPointer);
            cpPointer = null;
        }
    }

    public virtual void InitMap(Transform pP, Transform ai1P, Transform ai2P)
    {
        playerPos = pP;
        ai1Pos = ai1P;
        ai2Pos = ai2P;
        mapOn = true;
        StartCoroutine(UpdateMap());
    }

    public virtual void StopMap()
    {
        mapOn = false;
        playerPos = null;
    }

    public virtual void ResetMap()
    {
        ai1 = true;
        ai2 = true;
        // Pointers are reactivated with all their children; blips only on their own GameObject.
        aiPointer1.SetActiveRecursively(true);
        aiPointer2.SetActiveRecursively(true);
        aiBlip1.gameObject.active = true;
        aiBlip2.gameObject.active = true;
    }

    public virtual void RemoveCar(int carNum)
    {
        if (carNum == 1)
        {
            // Pointing at placeHolder and clearing ai1 both keep UpdateMap off the removed car.
            // Any carNum other than 1 removes the second car.
            ai1Pos = placeHolder;
            ai1 = false;
            aiBlip1.gameObject.active = false;
            aiPointer1.SetActiveRecursively(false);
        }
        else
        {
            ai2Pos = placeHolder;
            ai2 = false;
            aiBlip2.gameObject.active = false;
            aiPointer2.SetActiveRecursively(false);
        }
    }

    public virtual void SetCheckPointBlip(Transform cpPos)
    {
        float blipX = cpPos.position.x * mapScale;
        float blipZ = cpPos.position.z * mapScale;
        // A height of 561 keeps the checkpoint blip below the camera at 600.
        cpBlip.position = new Vector3(blipX, 561, blipZ);
        cpBlip.rotation = cpPos.rotation;
        // Adds a quarter turn about the vertical axis to the checkpoint's own rotation.
        cpBlip.Rotate(Vector3.up * 90);
    }

    public virtual System.Collections.IEnumerator UpdateMap()
    {
        while (mapOn)
        {
            // A player at x 800, z -400 with mapScale 0.125 puts the camera at (100, 600, -50).
            float camPosX = playerPos.position.x * mapScale;
            float camPosZ = playerPos.position.z * mapScale;
            mapCam.position = new Vector3(camPosX, 600, camPosZ);
            float dir = playerPos.eulerAngles.y;
            // A pitch of 90 looks straight down; rolling by the negated yaw turns the map with the
            // car's heading.
            mapCam.eulerAngles = new Vector3(90, 0, -dir);
            if (ai1)
            {
                float ai1PosX = ai1Pos.position.x * mapScale;
                float ai1PosZ = ai1Pos.position.z * mapScale;
                // Heights 560 and 540 stack the two opponent blips at different depths under the
                // camera.
                aiBlip1.position = new Vector3(ai1PosX, 560, ai1PosZ);
            }
            if (ai2)
            {
                float ai2PosX = ai2Pos.position.x * mapScale;
                float ai2PosZ = ai2Pos.position.z * mapScale;
                aiBlip2.position = new Vector3(ai2PosX, 540, ai2PosZ);
            }
            // Waits one frame. mapOn is checked again at the top, so StopMap clears it before
            // nulling playerPos.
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
