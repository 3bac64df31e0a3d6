/*
 * Runs a timed round-based challenge in which the player drives into small, medium and large
 * markers scattered over the map. Awake wires up the message texts. SetPlayerCar and InitChallenge
 * spawn the car, cameras and HUD, and StartChallenge places markers and starts the timer. Each
 * MarkerHit adds time and round earnings; reaching markerGoal runs NewRound, which banks the
 * earnings, raises the goal and repositions the markers. ResetChallenge rebuilds the car and
 * restarts from round one, reusing the existing marker objects. EndChallenge hands the totals to
 * the end menu.
 */
using System;
using UnityEngine;

[Serializable]
public class HotDogManager : MonoBehaviour
{
    public static HotDogManager instance;

    public GameObject playerCar;

    public GameObject followCamHolder;

    public GameObject playerCam;

    public GameObject playerHUD;

    public MiniMapOther miniMap;

    public HotDogTimer timer;

    public EndMenuHotDog endMenu;

    public PauseHotDog pauseMenu;

    public AudioClip[] hdSFX;

    /// <summary>
    /// Per-clip volumes for HotDogSFX, matched to hdSFX by index: 0 is the marker-hit sound, 1 the
    /// bonus sound, so hdSFX needs at least two clips.
    /// </summary>
    private float[] hdSFXVolume = new float[] {
        0.30f,
        0.70f
    };

    public GameObject placeHolder;

    public Transform startPoint;

    public GUIText centerMessageO;

    public GUIText centerMessageBK1;

    public GUIText lowMessage;

    public GameObject[] smallMarker;

    public GameObject[] mediumMarker;

    public GameObject[] largeMarker;

    /// <summary>
    /// Index into each marker prefab array: 0 normally, 1 when the game runs in low quality, set in
    /// Awake.
    /// </summary>
    public int mLowQ;

    /// <summary>
    /// Holds 52 values in two halves. Entry n (0 to 25) is the lower X bound of area n and entry
    /// n+26 its upper bound; for example, area 0 draws X from 262 up to 2026. smallMarkerRangeY is
    /// paired the same way.
    /// </summary>
    public int[] smallMarkerRangeX = new int[] {
        262,
        1519,
        1171,
        21,
        278,
        21,
        1463,
        1126,
        1007,
        1446,
        1701,
        1745,
        13,
        598,
        676,
        212,
        1654,
        1272,
        750,
        780,
        1134,
        408,
        1858,
        1222,
        1066,
        264,
        1053,
        1682,
        1817,
        425,
        715,
        299,
        1647,
        1516,
        1300,
        2026,
        2020,
        2032,
        502,
        795,
        946,
        544,
        2030,
        1832,
        990,
        946,
        1250,
        574,
        2030,
        1354,
        1212,
        502
    };

    public int[] smallMarkerRangeY = new int[] {
        1865,
        1035,
        30,
        896,
        28,
        1349,
        543,
        380,
        1659,
        1622,
        1248,
        588,
        266,
        957,
        1571,
        548,
        294,
        1920,
        182,
        524,
        524,
        1214,
        918,
        1122,
        1026,
        1662,
        2028,
        1293,
        218,
        1131,
        239,
        1630,
        967,
        511,
        1838,
        1789,
        1539,
        810,
        431,
        1253,
        1720,
        870,
        480,
        2032,
        496,
        850,
        928,
        1588,
        1180,
        1422,
        1302,
        1840
    };

    /// <summary>
    /// SetMarkers and ReSetMarkers can reach any index from 0 to 49, so this needs at least 50
    /// points, as does largeMarkerPoints.
    /// </summary>
    public Vector3[] mediumMarkerPoints;

    public Vector3[] largeMarkerPoints;

    public GameObject[] smallMarkers;

    public GameObject[] mediumMarkers;

    public GameObject[] largeMarkers;

    /// <summary>
    /// Earnings banked from completed rounds; purseTemp collects the current round's earnings until
    /// NewRound adds them here.
    /// </summary>
    public int purse;

    public int purseTemp;

    public int roundCount = 1;

    /// <summary>
    /// Total markers hit over the whole challenge, unlike markerHit, which NewRound zeroes each
    /// round; EndChallenge passes it to the end menu.
    /// </summary>
    public int markerCount;

    public int markerHit;

    /// <summary>
    /// Markers needed to finish round one; NewRound raises it by one per round and ResetChallenge
    /// restores 6.
    /// </summary>
    private int markerGoal = 6;

    /// <summary>
    /// Once true, StartChallenge repositions the existing markers instead of instantiating new
    /// ones.
    /// </summary>
    public bool markersCreated;

    public virtual void Awake()
    {
        // Destroy takes effect after this frame, so the rest of Awake still runs when this manager
        // is not wanted in the current mode.
        if (GameManager.instance.gameMode != 1) UnityEngine.Object.Destroy(gameObject);
        if (GameManager.instance.lowQ) mLowQ = 1;
        var centerMessageOGo = GameObject.Find("/GM/GUI Texts/A-CenterMessageO");
        centerMessageO = (centerMessageOGo.GetComponent(typeof(GUIText)) as GUIText);
        centerMessageO.material.color = new Color(0.84f, 0.98f, 1f, 1f);
        var centerMessageBK1Go = GameObject.Find("/GM/GUI Texts/B-CenterMessageBK1");
        centerMessageBK1 = (centerMessageBK1Go.GetComponent(typeof(GUIText)) as GUIText);
        centerMessageBK1.material.color = Color.black;
        var lowMessageGo = GameObject.Find("/GM/GUI Texts/C-LowMessage");
        lowMessage = (lowMessageGo.GetComponent(typeof(GUIText)) as GUIText);
        lowMessage.material.color = new Color(0.84f, 0.98f, 1f, 1f);
        // Pausing stays off until StartChallenge enables it, at the moment the player gets
        // control.
        pauseMenu.enabled = false;
    }

    public virtual void SetPlayerCar(GameObject car, GameObject rim)
    {
        // Spawns the car at startPoint. ResetChallenge also calls this to replace a destroyed car,
        // so the start transform must still exist then.
        playerCar = (UnityEngine.Object.Instantiate(car, startPoint.position, startPoint.rotation) as GameObject);
        playerCar.name = "PlayerCar";
        playerCar.SendMessage("InitHotDog");
        playerCar.SendMessage("SetRims", rim);
    }

    public virtual void InitChallenge(GameObject pCam, GameObject fCamH, GameObject pHUD)
    {
        followCamHolder = (UnityEngine.Object.Instantiate(fCamH, startPoint.position, startPoint.rotation) as GameObject);
        playerCam = (UnityEngine.Object.Instantiate(pCam, startPoint.position, startPoint.rotation) as GameObject);
        // InitChallenge relies on playerCar, so SetPlayerCar must run first or the holder and HUD
        // are given no car.
        followCamHolder.SendMessage("InitCam", playerCam);
        followCamHolder.SendMessage("InitHolder", playerCar);
        playerHUD = (UnityEngine.Object.Instantiate(pHUD, transform.position, transform.rotation) as GameObject);
        playerHUD.SendMessage("InitHUD", playerCar);
    }

    public virtual System.Collections.IEnumerator StartChallenge()
    {
        // Timeline: markers spawn from t=0, the goal text appears at 2 s, the round banner and
        // music at 4 s, and the timer, input and pause menu at 5 s.
        miniMap.InitMap(playerCar.transform);
        timer.SendMessage("SetGoal", markerGoal);
        // The marker coroutine runs alongside this one and spawns one marker every 0.1 s, so
        // markers can still be appearing when the text shows.
        if (markersCreated) StartCoroutine(ReSetMarkers()); else StartCoroutine(SetMarkers());
        yield return new WaitForSeconds(2f);
        StartCoroutine(DisplayText(4));
        yield return new WaitForSeconds(2f);
        StartCoroutine(DisplayRound(roundCount));
        GameManager.instance.PlayMainMusic(true);
        yield return new WaitForSeconds(1f);
        timer.SendMessage("StartTimer");
        playerCar.SendMessage("SetUserInput", true);
        pauseMenu.enabled = true;
    }

    public virtual System.Collections.IEnumerator NewRound()
    {
        // The goal stops growing after round 15. Starting at 6, the call made from round 14 takes
        // it to 20, which then holds for every later round. From then on this cleanup is skipped
        // and ReSetMarkers moves the markers without it.
        if (roundCount < 15)
        {
            CleanUpMarkers();
            miniMap.CleanUpMap();
            checked
            {
                ++markerGoal;
            }
        }
        timer.SendMessage("SetGoal", markerGoal);
        checked
        {
            ++roundCount;
        }
        // One-time bank bonuses: 100,000 on reaching round 12 and 200,000 on reaching round 25,
        // each saved at once and followed by a 3 s pause so its message can finish.
        if (roundCount == 12)
        {
            StartCoroutine(DisplayText(1));
            checked
            {
                StatusManager.instance.pBank += 100000;
            }
            GameManager.instance.UpdatePlayerData(true, 0);
            yield return new WaitForSeconds(3f);
        }
        if (roundCount == 25)
        {
            StartCoroutine(DisplayText(2));
            checked
            {
                StatusManager.instance.pBank += 200000;
            }
            GameManager.instance.UpdatePlayerData(true, 0);
            yield return new WaitForSeconds(3f);
        }
        // DisplayText runs to its first yield inside StartCoroutine, so the message is built with
        // this round's purseTemp before the lines below bank it and zero it.
        StartCoroutine(DisplayText(3));
        checked
        {
            purse += purseTemp;
        }
        playerHUD.SendMessage("AddMoney", purseTemp);
        purseTemp = 0;
        markerHit = 0;
        yield return new WaitForSeconds(1.5f);
        // ReSetMarkers reuses the marker objects created by SetMarkers, so SetMarkers must have
        // run at least once.
        StartCoroutine(ReSetMarkers());
        StartCoroutine(DisplayRound(roundCount));
    }

    public virtual System.Collections.IEnumerator SetMarkers()
    {
        var sNum = 0;
        checked
        {
            // Range with int arguments excludes the upper bound, so the starting area is 0 to 24.
            // Together with the wrap below, areaNum stays within 0 to 25 and areaNum + 26 stays
            // within the 52 entries.
            var areaNum = UnityEngine.Random.Range(0, 25);
            var i = 0;
            var len = smallMarkers.Length;
            while (i < len)
            {
                var xLoc = UnityEngine.Random.Range(smallMarkerRangeX[areaNum], smallMarkerRangeX[areaNum + 26]);
                var yLoc = UnityEngine.Random.Range(smallMarkerRangeY[areaNum], smallMarkerRangeY[areaNum + 26]);
                // Casts down from a height of 600 to find the ground; on a hit the marker sits 1.6
                // units above it, otherwise it stays at height 600.
                var sTP = new Vector3(xLoc, 600, yLoc);
                RaycastHit hit;
                if (Physics.Raycast(sTP, Vector3.down, out hit))
                {
                    sTP = hit.point;
                    sTP.y += 1.6f;
                }
                smallMarkers[i] = (UnityEngine.Object.Instantiate(smallMarker[mLowQ], sTP, Quaternion.identity) as GameObject);
                // sNum counts up with i, so the number sent to Init and to the minimap is the
                // marker's slot in smallMarkers, which MarkerHit receives back as mNum.
                smallMarkers[i].SendMessage("Init", sNum);
                miniMap.AddMarker(1, sNum, smallMarkers[i].transform.position);
                ++sNum;
                // Moves to the next area for each marker. For example, area 25 plus one is 26,
                // which wraps to 0.
                areaNum += UnityEngine.Random.Range(1, 2);
                if (areaNum > 25) areaNum -= 26;
                yield return new WaitForSeconds(0.1f);
                ++i;
            }
        }
        var mNum = 0;
        checked
        {
            // The start point is 0 to 48, and each step adds 1 to 4. A value past 49 loses 50, so
            // 48 + 3 = 51 becomes 1.
            var posNum = UnityEngine.Random.Range(0, 49);
            var j = 0;
            var len = mediumMarkers.Length;
            while (j < len)
            {
                mediumMarkers[j] = (UnityEngine.Object.Instantiate(mediumMarker[mLowQ], mediumMarkerPoints[posNum], Quaternion.identity) as GameObject);
                mediumMarkers[j].SendMessage("Init", mNum);
                miniMap.AddMarker(2, mNum, mediumMarkerPoints[posNum]);
                ++mNum;
                posNum += UnityEngine.Random.Range(1, 5);
                if (posNum > 49) posNum -= 50;
                yield return new WaitForSeconds(0.1f);
                ++j;
            }
        }
        var lNum = 0;
        checked
        {
            var posNum = UnityEngine.Random.Range(0, 49);
            var k = 0;
            var len = largeMarkers.Length;
            while (k < len)
            {
                largeMarkers[k] = (UnityEngine.Object.Instantiate(largeMarker[mLowQ], largeMarkerPoints[posNum], Quaternion.identity) as GameObject);
                largeMarkers[k].SendMessage("Init", lNum);
                miniMap.AddMarker(3, lNum, largeMarkerPoints[posNum]);
                ++lNum;
                posNum += UnityEngine.Random.Range(1, 5);
                if (posNum > 49) posNum -= 50;
                yield return new WaitForSeconds(0.1f);
                ++k;
            }
        }
        // Set only after all three loops finish, so a restart before then would create the markers
        // again.
        markersCreated = true;
    }

    public virtual System.Collections.IEnumerator ReSetMarkers()
    {
        var sNum = 0;
        checked
        {
            // Same placement as SetMarkers, but the existing objects are moved and reactivated
            // rather than instantiated.
            var areaNum = UnityEngine.Random.Range(0, 25);
            var i = 0;
            var len = smallMarkers.Length;
            while (i < len)
            {
                var xLoc = UnityEngine.Random.Range(smallMarkerRangeX[areaNum], smallMarkerRangeX[areaNum + 26]);
                var yLoc = UnityEngine.Random.Range(smallMarkerRangeY[areaNum], smallMarkerRangeY[areaNum + 26]);
                var sTP = new Vector3(xLoc, 600, yLoc);
                RaycastHit hit;
                if (Physics.Raycast(sTP, Vector3.down, out hit))
                {
                    sTP = hit.point;
                    sTP.y += 1.6f;
                }
                var mark = smallMarkers[i];
                mark.transform.position = sTP;
                // Markers hit during the round were deactivated in MarkerHit, so each one must be
                // switched back on before Init.
                mark.SetActiveRecursively(true);
                mark.SendMessage("Init", sNum);
                miniMap.AddMarker(1, sNum, mark.transform.position);
                ++sNum;
                areaNum += UnityEngine.Random.Range(1, 2);
                if (areaNum > 25) areaNum -= 26;
                yield return new WaitForSeconds(0.1f);
                ++i;
            }
        }
        var mNum = 0;
        checked
        {
            var posNum = UnityEngine.Random.Range(0, 49);
            var j = 0;
            var len = mediumMarkers.Length;
            while (j < len)
            {
                var mark = mediumMarkers[j];
                mark.transform.position = mediumMarkerPoints[posNum];
                mark.SetActiveRecursively(true);
                mark.SendMessage("Init", mNum);
                miniMap.AddMarker(2, mNum, mediumMarkerPoints[posNum]);
                ++mNum;
                posNum += UnityEngine.Random.Range(1, 5);
                if (posNum > 49) posNum -= 50;
                yield return new WaitForSeconds(0.1f);
                ++j;
            }
        }
        var lNum = 0;
        checked
        {
            var posNum = UnityEngine.Random.Range(0, 49);
            var k = 0;
            var len = largeMarkers.Length;
            while (k < len)
            {
                var mark = largeMarkers[k];
                mark.transform.position = largeMarkerPoints[posNum];
                mark.SetActiveRecursively(true);
                mark.SendMessage("Init", lNum);
                miniMap.AddMarker(3, lNum, largeMarkerPoints[posNum]);
                ++lNum;
                posNum += UnityEngine.Random.Range(1, 5);
                if (posNum > 49) posNum -= 50;
                yield return new WaitForSeconds(0.1f);
                ++k;
            }
        }
    }

    public virtual void CleanUpMarkers()
    {
        GameObject mark;
        checked
        {
            var i = 0;
            var len = smallMarkers.Length;
            while (i < len)
            {
                mark = smallMarkers[i];
                // Small markers are deactivated only if still active; medium and large slots are
                // skipped only when they hold placeHolder.
                if (mark.activeSelf) mark.SetActiveRecursively(false);
                ++i;
            }
        }
        checked
        {
            var j = 0;
            var len = mediumMarkers.Length;
            while (j < len)
            {
                mark = mediumMarkers[j];
                if (mark != placeHolder) mark.SetActiveRecursively(false);
                ++j;
            }
        }
        checked
        {
            var k = 0;
            var len = largeMarkers.Length;
            while (k < len)
            {
                mark = largeMarkers[k];
                if (mark != placeHolder) mark.SetActiveRecursively(false);
                ++k;
            }
        }
    }

    public virtual void ResetChallenge()
    {
        // Fades the music only if it is playing; StartChallenge below starts it again.
        if (GameManager.instance.mainMusic.isPlaying) GameManager.instance.StartCoroutine(GameManager.instance.FadeOutMusic());
        CleanUpMarkers();
        miniMap.CleanUpMap();
        playerHUD.SendMessage("StopHUD");
        miniMap.StopMap();
        // Destroy is deferred to the end of the frame, so playerCar is pointed at placeHolder
        // until SetPlayerCar assigns the new car.
        UnityEngine.Object.Destroy(playerCar);
        playerCar = placeHolder;
        followCamHolder.SetActive(false);
        roundCount = 1;
        purse = 0;
        purseTemp = 0;
        markerHit = 0;
        markerGoal = 6;
        markerCount = 0;
        // The new car must exist before the camera holder and HUD are given it again. The markers
        // are reused because markersCreated is still true.
        SetPlayerCar(GameManager.instance.pCar, GameManager.instance.pCarRim);
        followCamHolder.SetActive(true);
        followCamHolder.SendMessage("InitHolder", playerCar);
        playerHUD.SendMessage("InitHUD", playerCar);
        playerHUD.SendMessage("ResetMoney");
        timer.SendMessage("InitTimer");
        StartCoroutine(StartChallenge());
    }

    public virtual void CleanUpCar()
    {
        playerHUD.SendMessage("StopHUD");
        miniMap.StopMap();
        UnityEngine.Object.Destroy(playerCar);
        playerCar = placeHolder;
        followCamHolder.SetActive(false);
    }

    public virtual void StopChallenge()
    {
        // Only asks the timer to stop; the end-of-challenge sequence is in EndChallenge.
        timer.SendMessage("StopTimer", false);
    }

    public virtual System.Collections.IEnumerator EndChallenge(int timeLeft)
    {
        pauseMenu.enabled = false;
        // The loop below waits until the car's speed drops to 1 or less before input is cut and
        // the end menu opens.
        playerCar.SendMessage("StopCar", false);
        while (this.playerCar.GetComponent<Rigidbody>().velocity.magnitude > 1f) yield return null;
        playerCar.SendMessage("SetUserInput", false);
        endMenu.PauseOn();
        // markerCount covers every round, and purse holds only completed rounds; the unfinished
        // round's purseTemp is not included.
        endMenu.CalcTake(markerCount, timeLeft, purse);
    }

    /// <summary>
    /// mType selects the marker size: 1 small adds 15 s and 150, 2 medium adds 30 s and 300, 3
    /// large adds 60 s and 500. Any other type still counts toward markerCount and plays the sound,
    /// but changes nothing else.
    /// </summary>
    public virtual void MarkerHit(int mType, int mNum)
    {
        checked
        {
            ++markerCount;
        }
        HotDogSFX(0);
        timer.SendMessage("HitMarker");
        if (mType == 1)
        {
            smallMarkers[mNum].SetActiveRecursively(false);
            miniMap.RemoveMarker(mType, mNum);
            AddTime(15);
            checked
            {
                purseTemp += 150;
                ++markerHit;
            }
            // The test is equality, so the round ends on exactly the goal-th hit. For example, the
            // sixth hit in round one starts NewRound.
            if (markerHit == markerGoal) StartCoroutine(NewRound());
        }
        else if (mType == 2)
        {
            mediumMarkers[mNum].SetActiveRecursively(false);
            miniMap.RemoveMarker(mType, mNum);
            AddTime(30);
            checked
            {
                purseTemp += 300;
                ++markerHit;
            }
            if (markerHit == markerGoal) StartCoroutine(NewRound());
        }
        else if (mType == 3)
        {
            largeMarkers[mNum].SetActiveRecursively(false);
            miniMap.RemoveMarker(mType, mNum);
            AddTime(60);
            checked
            {
                purseTemp += 500;
                ++markerHit;
            }
            if (markerHit == markerGoal) StartCoroutine(NewRound());
        }
    }

    public virtual System.Collections.IEnumerator DisplayRound(int rNum)
    {
        // The same text goes into both GUITexts, one coloured and one black, drawn together.
        centerMessageO.text = "Round " + rNum;
        centerMessageBK1.text = "Round " + rNum;
        yield return new WaitForSeconds(1.5f);
        centerMessageO.text = string.Empty;
        centerMessageBK1.text = string.Empty;
    }

    /// <summary>
    /// Message 1 is the round-12 bonus, 2 the stamina bonus, 3 the round-end earnings and 4 the
    /// goal at the start; any other number shows nothing.
    /// </summary>
    public virtual System.Collections.IEnumerator DisplayText(int message)
    {
        if (message == 1)
        {
            HotDogSFX(1);
            lowMessage.text = "You Made It To Round 12: $100,000 Added To Bank!";
            yield return new WaitForSeconds(3f);
            lowMessage.text = string.Empty;
        }
        else if (message == 2)
        {
            HotDogSFX(1);
            lowMessage.text = "Hot Dog Stamina Award: $200,000 Added To Bank!";
            yield return new WaitForSeconds(3f);
            lowMessage.text = string.Empty;
        }
        else
        {
            if (message == 3)
            {
                // Uses the fields as they are when the coroutine starts, so NewRound starts it
                // before zeroing purseTemp; roundCount has already been advanced to the next
                // round.
                lowMessage.text = "$" + purseTemp + " Earned. Get " + markerGoal + " Markers To Complete Round " + roundCount;
                yield return new WaitForSeconds(2f);
                lowMessage.text = string.Empty;
            }
            else
            {
                if (message == 4)
                {
                    lowMessage.text = "Get " + markerGoal + " Markers To Complete Round " + roundCount;
                    yield return new WaitForSeconds(2f);
                    lowMessage.text = string.Empty;
                }
            }
        }
    }

    public virtual void AllTextOff()
    {
        centerMessageO.text = string.Empty;
        centerMessageBK1.text = string.Empty;
        lowMessage.text = string.Empty;
    }

    public virtual void HDPauseClick()
    {
        // Ignored before StartChallenge enables the pause menu, during EndChallenge, or while the
        // menu is already showing.
        if (pauseMenu.enabled && !pauseMenu.menuVis)
        {
            pauseMenu.manualPause = true;
            pauseMenu.StartCoroutine(pauseMenu.PauseOn());
        }
    }

    public virtual void AddTime(int amount)
    {
        timer.SendMessage("AddTime", amount);
    }

    public virtual void HotDogSFX(int sNum)
    {
        // sNum must be 0 or 1 to index both hdSFXVolume and hdSFX.
        audio.volume = hdSFXVolume[sNum];
        audio.clip = hdSFX[sNum];
        audio.Play();
    }

    public virtual void Main()
    {
        // Sets the static instance to a HotDogManager found in the loaded scene, which need not be
        // this component.
        instance = (FindObjectOfType(typeof(HotDogManager)) as HotDogManager);
    }
}
