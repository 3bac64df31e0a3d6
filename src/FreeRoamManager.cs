/*
 * Runs the free-roam mode: it spawns the player car at a random start point, builds the follow
 * camera and HUD around it, starts the minimap and input, and tracks collectable secrets against
 * StatusManager's saved flags. The calls go in the order SetPlayerCar, InitChallenge,
 * StartChallenge, because each later step reads the playerCar and currentSp set earlier;
 * CleanUpCar tears the car setup down again. Other scripts reach the manager through the static
 * instance, and SecretHit advances the HUD's own count by message.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FreeRoamManager : MonoBehaviour
{
    /// <summary>
    /// Set by Main with a scene search; the HUD's MENU button calls through it.
    /// </summary>
    public static FreeRoamManager instance;

    public GameObject playerCar;

    public GameObject followCamHolder;

    public GameObject playerCam;

    public GameObject playerHUD;

    public MiniMapOther miniMap;

    public PauseFreeRoam pauseMenu;

    public Transform[] startPoints;

    public int currentSp;

    public GameObject[] secrets;

    public GameObject placeHolder;

    public GUIText centerMessageO;

    public GUIText centerMessageBK1;

    public GUIText lowMessage;

    public int secretHit;

    public int secretGoal = 20;

    public virtual void Awake()
    {
        // Only mode 3 keeps this manager. Destroy takes effect after the current frame, so the
        // GUIText lookups below still run first.
        if (GameManager.instance.gameMode != 3)
        {
            Destroy(gameObject);
        }
        GameObject centerObject = GameObject.Find("/GM/GUI Texts/A-CenterMessageO");
        centerMessageO = (GUIText)centerObject.GetComponent(typeof(GUIText));
        centerMessageO.material.color = new Color(0.84f, 0.98f, 1, 1);
        GameObject backObject = GameObject.Find("/GM/GUI Texts/B-CenterMessageBK1");
        centerMessageBK1 = (GUIText)backObject.GetComponent(typeof(GUIText));
        centerMessageBK1.material.color = Color.black;
        GameObject lowObject = GameObject.Find("/GM/GUI Texts/C-LowMessage");
        lowMessage = (GUIText)lowObject.GetComponent(typeof(GUIText));
        lowMessage.material.color = new Color(0.84f, 0.98f, 1, 1);
    }

    public virtual void Start()
    {
        // Hides every secret; SetSecrets later reactivates only those not yet collected.
        foreach (GameObject secret in secrets)
        {
            secret.SetActiveRecursively(false);
        }
    }

    public virtual void SetPlayerCar(GameObject car, GameObject rim)
    {
        // Integer Range excludes the maximum, so this yields 0 to 3 and startPoints needs at least
        // four entries.
        currentSp = UnityEngine.Random.Range(0, 4);
        playerCar = (GameObject)Instantiate(car, startPoints[currentSp].position, startPoints[currentSp].rotation);
        playerCar.name = "PlayerCar";
        playerCar.SendMessage("InitHotDog");
        playerCar.SendMessage("SetRims", rim);
        playerCar.SendMessage("SetUpgrades");
    }

    public virtual void InitChallenge(GameObject pCam, GameObject fCamH, GameObject pHUD)
    {
        // Spawns at the start point chosen in SetPlayerCar, so that call must come first.
        followCamHolder = (GameObject)Instantiate(fCamH, startPoints[currentSp].position, startPoints[currentSp].rotation);
        playerCam = (GameObject)Instantiate(pCam, startPoints[currentSp].position, startPoints[currentSp].rotation);
        followCamHolder.SendMessage("InitCam", playerCam);
        followCamHolder.SendMessage("InitHolder", playerCar);
        // Read before the HUD is built because InitHUD copies secretHit into the HUD's own
        // counter.
        secretHit = StatusManager.instance.pSecrets;
        playerHUD = (GameObject)Instantiate(pHUD, transform.position, transform.rotation);
        playerHUD.SendMessage("InitHUD", playerCar);
    }

    public virtual System.Collections.IEnumerator StartChallenge()
    {
        miniMap.InitMap(playerCar.transform);
        // One-second delay before the music starts and the car accepts input.
        yield return new WaitForSeconds(1f);
        GameManager.instance.PlayMainMusic(true);
        playerCar.SendMessage("SetUserInput", true);
    }

    public virtual void SetSecrets()
    {
        int i = 0;
        for (int length = secrets.Length; i < length; i += 1)
        {
            // A flag of 0 marks a secret as not yet found; StatusManager.secrets must be at least
            // as long as secrets.
            if (StatusManager.instance.secrets[i] == 0)
            {
                secrets[i].SetActiveRecursively(true);
            }
        }
    }

    public virtual void CleanUpCar()
    {
        // Camera, HUD and map are released before the car is destroyed so their per-frame reads
        // end first; playerCar then points at placeHolder.
        followCamHolder.SendMessage("ReleaseCam");
        playerHUD.SendMessage("StopHUD");
        miniMap.StopMap();
        Destroy(playerCar);
        playerCar = placeHolder;
        followCamHolder.active = false;
    }

    public virtual void SecretHit(int sNum)
    {
        // Counted before the goal check: with 19 found, this hit makes 20, equals secretGoal, and
        // pays the bonus instead of showing the count.
        secretHit += 1;
        secrets[sNum].SetActiveRecursively(false);
        // Saves the flag and total so SetSecrets leaves this secret hidden later.
        StatusManager.instance.secrets[sNum] = 1;
        StatusManager.instance.pSecrets += 1;
        playerHUD.SendMessage("AddSecret");
        if (secretHit == secretGoal)
        {
            StartCoroutine(DisplayText(2));
            StatusManager.instance.pBank += 100000;
            GameManager.instance.UpdatePlayerData(true, 0);
        }
        else
        {
            StartCoroutine(DisplayText(1));
        }
        GameManager.instance.UpdateSecrets();
    }

    public virtual System.Collections.IEnumerator DisplayText(int message)
    {
        if (message == 1)
        {
            lowMessage.text = secretHit.ToString("00") + " Of 20 Secrets Found";
            yield return new WaitForSeconds(1.5f);
            lowMessage.text = string.Empty;
        }
        if (message == 2)
        {
            lowMessage.text = "All Secrets Found: $100,000 Added To Bank!";
            yield return new WaitForSeconds(1.5f);
            lowMessage.text = string.Empty;
        }
    }

    public virtual void AllTextOff()
    {
        centerMessageO.text = string.Empty;
        centerMessageBK1.text = string.Empty;
        lowMessage.text = string.Empty;
    }

    public virtual void FRPauseClick()
    {
        // Ignored while the pause menu is disabled or already shown.
        if (pauseMenu.enabled && !pauseMenu.menuVis)
        {
            pauseMenu.manualPause = true;
            // Started on the pause menu, so the coroutine belongs to that component rather than
            // this one.
            pauseMenu.StartCoroutine(pauseMenu.PauseOn());
        }
    }

    public virtual void Main()
    {
        instance = (FreeRoamManager)FindObjectOfType(typeof(FreeRoamManager));
    }
}
