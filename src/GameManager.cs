/*
 * Keeps a single GameManager alive across level loads, holding the mode, the prefabs, the music
 * and the sound effects. When a level above 0 loads, it waits a frame and then passes the car,
 * camera and HUD prefabs to the hot-dog or free-roam manager, depending on gameMode. Profile data
 * moves through PPManager.
 */
using UnityEngine;
using System.Collections;

///////////////////////////////////////////////////////////////
//PERSISTENT GAME STATE, MUSIC AND LEVEL START
///////////////////////////////////////////////////////////////
[System.Serializable]
public class GameManager : MonoBehaviour {

	public static GameManager instance;

	public int gameMode = 0; //0 race, 1 hot dog, 2 chicken race, 3 free roam
	public int track = 0;
	public int currentStyle = 0;
	public bool lowQ;

	public AudioSource mainMusic;
	public AudioClip[] guiSFX;
	public GUISkin mySkin;

	public GameObject pCar;
	public GameObject pCarRim;

	public SetupStager setupStager;
	public GameObject playerCam;
	public GameObject followCamHolder;
	public GameObject hotDogHUD;
	public GameObject freeRoamHUD;

	public bool prefsVis;

	public virtual void Awake () {
		// A second GM, such as one built for a later scene, destroys itself, so only the first
		// instance is kept.
		if (instance != null) {
			Destroy (gameObject);
		} else {
			instance = this;

			// DontDestroyOnLoad works only on root objects, so the object is unparented first.
			transform.parent = null;
			DontDestroyOnLoad (gameObject);
		}
	}

	public virtual void UpdatePlayerData (bool display, int carNum) {
		// Player data goes first, then the prefs of the given car, then the display flag.
		PPManager.instance.GameToPlayerData();
		PPManager.instance.GameToCarPrefs(carNum);
		DisplayPrefs(display);
	}

	public virtual void UpdateSecrets () {
		PPManager.instance.GameToSecrets();
	}

	public virtual void DisplayPrefs (bool display) {
		prefsVis = display;
	}

	public virtual void OnGUI () {
		if (prefsVis) {
			GUI.skin = mySkin;
			GUI.depth = 5;
			GUI.Label(new Rect(Screen.width - 262, 12, 250, 24), StatusManager.instance.pName, "TextR");
			GUI.Label(new Rect(Screen.width - 262, 36, 250, 24), "$" + StatusManager.instance.pBank, "TextR");
		}
	}

	public virtual void PlayMainMusic (bool play) {
		if (play) mainMusic.Play();
		else mainMusic.Stop();
	}

	public virtual void PlaySFX (int sNum) {
		audio.clip = guiSFX[sNum];
		audio.Play();
	}

	public virtual IEnumerator FadeOutMusic () {
		float startVolume = mainMusic.volume;
		float currTime = 0.0f;

		while (currTime < 1.0f) {
			// currTime is used as the lerp factor directly, so the fade lasts about 1 s whatever
			// the start volume.
			mainMusic.volume = Mathf.Lerp(startVolume, 0.0f, currTime);
			yield return null;
			currTime+=Time.deltaTime;
		}

		mainMusic.Stop();
		// The volume is restored after stopping, so the next PlayMainMusic starts at the old
		// volume.
		mainMusic.volume = startVolume;
	}

	public virtual IEnumerator OpenModeSelect () {
		yield return new WaitForSeconds (0.5f);
		setupStager.InitStager();
	}

	// Level 0 is the title; the challenges start in the levels after it.
	public virtual void OnLevelWasLoaded (int level) {
		if (level > 0) StartCoroutine(StartLevel());
	}

	// Waits one frame so that the level's Start calls have run first.
	public virtual IEnumerator StartLevel () {
		yield return null;
		// Modes 0 and 2 have no starting step here.
		if (gameMode == 1) {
			HotDogManager hotDog = HotDogManager.instance;
			hotDog.SetPlayerCar(pCar, pCarRim);
			hotDog.InitChallenge(playerCam, followCamHolder, hotDogHUD);
			hotDog.StartCoroutine(hotDog.StartChallenge());
		}
		if (gameMode == 3) {
			FreeRoamManager freeRoam = FreeRoamManager.instance;
			freeRoam.SetPlayerCar(pCar, pCarRim);
			freeRoam.InitChallenge(playerCam, followCamHolder, freeRoamHUD);
			freeRoam.StartCoroutine(freeRoam.StartChallenge());
			freeRoam.SetSecrets();
		}
	}
}
