// The host's part: the scenes that the Unity editor would hold, built in code. They create and
// wire the project's classes; art and sound are blank placeholders named after their fields.
using UnityEngine;

/// <summary>
/// Every scene object is created here rather than loaded, and the projects' classes reach each
/// other through the fields set below. Because of that, names and hierarchy matter. RaceManager
/// finds the GUI texts by their full path under GM. HotDogMarker, FreeRoamSecret and Program.Touch
/// match objects by name. Program.Show lists anything given a renderer by Seen, grouped by name.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The texture's size is given only to tell HUD and page textures apart; the texture holds no
    /// pixels.
    /// </summary>
    static Texture2D Tex(string name, int width, int height) { return new Texture2D(width, height) { name = name }; }
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>
    /// Clips are named by suffixing the index, so Clips("guiSFX", 5) gives guiSFX0 to guiSFX4.
    /// Callers such as GameManager.PlaySFX index the array directly, so a sound number must stay
    /// below count.
    /// </summary>
    static AudioClip[] Clips(string name, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++) clips[i] = Clip(name + i);
        return clips;
    }

    static GameObject Child(GameObject parent, string name, Vector3 local = default(Vector3))
    {
        GameObject child = new GameObject(name);
        // The parent is set before localPosition, so the offset ends up relative to the parent.
        // Setting the position first would be kept as a world position when the object is
        // reparented, and it would no longer match the offset given.
        child.transform.parent = parent.transform;
        child.transform.localPosition = local;
        return child;
    }

    static GUITexture Texture(string name, float alpha)
    {
        GUITexture texture = new GameObject(name).AddComponent<GUITexture>();
        // The colour is mid grey with the given alpha. The Brilara splash starts at alpha 0
        // because BrilaraSplash fades it up from there.
        texture.color = new Color(0.5f, 0.5f, 0.5f, alpha);
        return texture;
    }

    // Something seen in the world: the host lists what has a renderer.
    static GameObject Seen(GameObject go)
    {
        go.AddComponent<Renderer>().material = new Material { name = go.name };
        return go;
    }

    /// <summary>
    /// Returns the same object so that registering it and assigning it to a field fit in one
    /// expression.
    /// </summary>
    static GameObject Prefab(GameObject go)
    {
        Host.Prefab(go);
        return go;
    }

    /// <summary>
    /// The level numbers must match those passed to Host.LoadLevel and Application.LoadLevel: 0 is
    /// the title that the quit buttons return to, and 1 is the challenge level.
    /// </summary>
    public static void Register()
    {
        Host.RegisterLevel(0, Title);
        Host.RegisterLevel(1, Level);
    }

    // The persistent GM object, with the prefabs that the levels are given.
    public static GameManager GM()
    {
        GameObject gm = new GameObject("GM");
        GameManager manager = gm.AddComponent<GameManager>();
        gm.AddComponent<StatusManager>();
        gm.AddComponent<PPManager>();
        gm.AddComponent<T_AddMoney>();
        gm.AddComponent<AudioSource>();
        // Two AudioSources are added, and the second is kept as mainMusic with its clip. The first
        // gets no clip here; GameManager.PlaySFX sets a guiSFX clip on the component it reaches
        // through audio before each play.
        manager.mainMusic = gm.AddComponent<AudioSource>();
        manager.mainMusic.clip = Clip("mainMusic");
        manager.guiSFX = Clips("guiSFX", 5);
        manager.mySkin = new GUISkin();
        // RaceManager.Awake looks these texts up as /GM/GUI Texts/<name>, so renaming GM, this
        // child or any of the three texts breaks those lookups.
        GameObject texts = Child(gm, "GUI Texts");
        foreach (string name in new[] { "A-CenterMessageO", "B-CenterMessageBK1", "C-LowMessage" })
            Child(texts, name).AddComponent<GUIText>();

        GameObject car = Seen(new GameObject("Car"));
        CarP carScript = car.AddComponent<CarP>();
        // The prefab is kinematic, so it doesn't fall or drift while it is shown. CarP.InitHotDog
        // turns physics on once a challenge starts.
        car.AddComponent<Rigidbody>().isKinematic = true;
        car.AddComponent<Collider>();
        carScript.wheels = new Transform[4];
        // Even indices go left (x -0.8) and odd ones right (x 0.8). Indices 0 and 1 sit at the
        // front (z 1.3) and 2 and 3 at the back (z -1.3). So Wheel3 is at (0.8, 0.3, -1.3), and
        // CarP.SetRims places one rim copy on each of the four wheels.
        for (int i = 0; i < 4; i++)
            carScript.wheels[i] = Child(car, "Wheel" + i, new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0.3f, i < 2 ? 1.3f : -1.3f)).transform;
        Child(car, "Turbo").AddComponent<TurboP>().carScript = carScript;
        manager.pCar = Prefab(car);
        manager.pCarRim = Prefab(Seen(new GameObject("Rim")));

        // The camera is tagged as the main camera; FollowCamHolder.InitCam later parents it to the
        // holder at camOffset.
        GameObject cam = new GameObject("PlayerCam") { tag = "MainCamera" };
        cam.AddComponent<Camera>();
        cam.AddComponent<PlayerCam>();
        manager.playerCam = Prefab(cam);
        GameObject holder = new GameObject("FollowCamHolder");
        holder.AddComponent<FollowCamHolder>();
        manager.followCamHolder = Prefab(holder);
        manager.hotDogHUD = Prefab(HUD<HotDogHUD>("HotDogHUD"));
        manager.freeRoamHUD = Prefab(HUD<FreeRoamHUD>("FreeRoamHUD"));
        return manager;
    }

    /// <summary>
    /// The HUD component is held as dynamic so that the same field assignments apply to whichever T
    /// is given. The field names are bound only at run time, so a T that lacks one of them fails
    /// when this line runs rather than at compile time.
    /// </summary>
    static GameObject HUD<T>(string name) where T : Component, new()
    {
        GameObject hud = new GameObject(name);
        dynamic gauges = hud.AddComponent<T>();
        gauges.mySkin = new GUISkin();
        gauges.speedGaugeTX = Tex("speedGaugeTX", 256, 256);
        gauges.mapGaugeTX = Tex("mapGaugeTX", 256, 256);
        gauges.boostGaugeTX = Tex("boostGaugeTX", 256, 64);
        hud.AddComponent<NeedleKPM2>().kpmDialTex = Tex("kpmDialTex", 32, 128);
        hud.AddComponent<NeedleRPM2>().rpmDialTex = Tex("rpmDialTex", 32, 128);
        hud.AddComponent<PlayerHUDbk>().speedGaugeBkTX = Tex("speedGaugeBkTX", 128, 128);
        return hud;
    }

    // Level 0: splash, login, main menu and the setup stages.
    public static void Title()
    {
        // When the title is loaded again after a level, the persistent GameManager is reused. On
        // the first load, with no instance yet, a fresh GM is built.
        GameManager manager = GameManager.instance != null ? GameManager.instance : GM();
        GameObject splash = new GameObject("Splash");
        SplashStager stager = splash.AddComponent<SplashStager>();
        splash.AddComponent<PPL>();
        splash.AddComponent<AudioSource>().clip = Clip("splashSFX");
        // The Brilara texture starts fully transparent, which is the from value of
        // BrilaraSplash.FadeInTexture.
        stager.hScript = Texture("Brilara", 0).gameObject.AddComponent<BrilaraSplash>();
        stager.sacLogo = Texture("SAC Logo", 0.5f);
        stager.sacScript = stager.sacLogo.gameObject.AddComponent<SACSplash>();
        stager.skidA = Texture("SkidA", 0.5f);
        stager.skidB = Texture("SkidB", 0.5f);
        stager.car = Texture("SplashCar", 0.5f);
        // GUITexture positions are in viewport units, so y -3 places the splash car well below the
        // visible 0 to 1 range.
        stager.car.transform.position = new Vector3(0.5f, -3, 0);
        GameObject smoke = new GameObject("Smoke");
        stager.smoke = smoke.AddComponent<ParticleEmitter>();
        stager.smokeRen = smoke.AddComponent<ParticleRenderer>();
        GameObject smoke2 = new GameObject("Smoke2");
        stager.smoke2 = smoke2.AddComponent<ParticleEmitter>();
        stager.smokeRen2 = smoke2.AddComponent<ParticleRenderer>();
        stager.loginGUI = new GameObject("Login").AddComponent<LoginGUI>();
        stager.loginGUI.mySkin = new GUISkin();

        GameObject menuObject = new GameObject("Main Menu");
        MainMenu menu = menuObject.AddComponent<MainMenu>();
        menu.mySkin = new GUISkin();
        menu.cw = Tex("cw", 256, 16);
        menu.title = Texture("Title", 0.5f);
        menu.title.transform.parent = menuObject.transform;
        menu.splash = Texture("MenuSplash", 0.5f);
        menu.splash.transform.parent = menuObject.transform;
        // The menu shares the stager's own skid textures rather than copies, so changes made
        // through either field show in both.
        menu.skidA = stager.skidA;
        menu.skidB = stager.skidB;
        menu.instructions = menuObject.AddComponent<InstructionsN>();
        menu.gameOptions = menuObject.AddComponent<GameOptionsN>();
        menu.credits = menuObject.AddComponent<Credits>();
        // The array can be typed InstructionsN because GameOptionsN and Credits derive from it.
        // Each panel gets the menu's skin and a back-link that Back uses to let the menu take
        // clicks again. Each also gets a page texture named after its type, such as "GameOptionsN
        // pageTX".
        foreach (InstructionsN panel in new[] { menu.instructions, menu.gameOptions, menu.credits })
        {
            panel.mySkin = menu.mySkin;
            panel.mainMenu = menu;
            panel.pageTX = Tex(panel.GetType().Name + " pageTX", 512, 512);
        }
        stager.loginGUI.mainMenu = menuObject;
        // The menu is built inactive; LoginGUI.LoadProfile sets it active once a profile is
        // picked.
        menuObject.SetActive(false);

        GameObject setup = new GameObject("Setup");
        SetupStager setupStager = setup.AddComponent<SetupStager>();
        setup.AddComponent<AudioSource>();
        setupStager.guiSFX = Clips("setupSFX", 5);
        setupStager.stages = new GameObject[3];
        for (int i = 0; i < 3; i++) setupStager.stages[i] = Child(setup, "Stage " + i);
        setupStager.mirrorPlane = Seen(new GameObject("Mirror Plane"));
        // Each run of Title replaces the persistent manager's setupStager, so
        // GameManager.OpenModeSelect always starts the stager of the title scene now loaded.
        manager.setupStager = setupStager;
    }

    // Level 1: the terrain and the hot-dog, free-roam and map objects; each keeps to its modes.
    public static void Level()
    {
        Seen(new GameObject("Terrain")).AddComponent<Terrain>();
        new GameObject("Quality").AddComponent<QualityManager>().challengeMusic = Clip("challengeMusic");
        // A single marker map is built and handed to both the hot-dog and the free-roam manager.
        MiniMapOther markerMap = MarkerMap();

        GameObject hotDogObject = new GameObject("HotDog");
        HotDogManager hotDog = hotDogObject.AddComponent<HotDogManager>();
        hotDogObject.AddComponent<AudioSource>();
        hotDog.hdSFX = Clips("hdSFX", 2);
        hotDog.miniMap = markerMap;
        hotDog.placeHolder = Child(hotDogObject, "PlaceHolder");
        hotDog.startPoint = Child(hotDogObject, "Start", new Vector3(1000, 1, 1000)).transform;
        // Two prefabs are made for each marker size, with mType 1 for small, 2 for medium and 3
        // for large, matching HotDogMarker's scheme.
        hotDog.smallMarker = new[] { Marker("Small", 1), Marker("Small", 1) };
        hotDog.mediumMarker = new[] { Marker("Medium", 2), Marker("Medium", 2) };
        hotDog.largeMarker = new[] { Marker("Large", 3), Marker("Large", 3) };
        // The live-marker arrays are sized from the blip counts that MarkerMap creates: 12 green,
        // 6 yellow and 4 red.
        hotDog.smallMarkers = new GameObject[markerMap.greenMarkerBlips.Length];
        hotDog.mediumMarkers = new GameObject[markerMap.yellowMarkerBlips.Length];
        hotDog.largeMarkers = new GameObject[markerMap.redMarkerBlips.Length];
        hotDog.mediumMarkerPoints = new Vector3[50];
        hotDog.largeMarkerPoints = new Vector3[50];
        for (int i = 0; i < 50; i++)
        {
            // The medium points run east in 38-unit steps with z cycling through five rows, and
            // the large points run west with six rows. For i = 49, medium is (1942, 2, 1700) and
            // large is (78, 2, 500), since 49 % 6 is 1.
            hotDog.mediumMarkerPoints[i] = new Vector3(80 + i * 38, 2, 300 + i % 5 * 350);
            hotDog.largeMarkerPoints[i] = new Vector3(1940 - i * 38, 2, 200 + i % 6 * 300);
        }
        // One skin is shared by the timer, the end menu and both pause menus.
        GUISkin skin = new GUISkin();
        hotDog.timer = Child(hotDogObject, "Timer").AddComponent<HotDogTimer>();
        hotDog.timer.mySkin = skin;
        hotDog.timer.timerTX = Tex("timerTX", 256, 64);
        hotDog.endMenu = Child(hotDogObject, "EndMenu").AddComponent<EndMenuHotDog>();
        hotDog.endMenu.mySkin = skin;
        hotDog.pauseMenu = Child(hotDogObject, "PauseMenu").AddComponent<PauseHotDog>();
        hotDog.pauseMenu.mySkin = skin;

        GameObject freeRoamObject = new GameObject("FreeRoam");
        FreeRoamManager freeRoam = freeRoamObject.AddComponent<FreeRoamManager>();
        freeRoam.miniMap = markerMap;
        freeRoam.placeHolder = Child(freeRoamObject, "PlaceHolder");
        freeRoam.startPoints = new Transform[4];
        // The four start points are at x 400, 800, 1200 and 1600, all at z 600.
        for (int i = 0; i < 4; i++) freeRoam.startPoints[i] = Child(freeRoamObject, "Start" + i, new Vector3(400 + i * 400, 1, 600)).transform;
        freeRoam.secrets = new GameObject[20];
        for (int i = 0; i < 20; i++)
        {
            // Names are numbered from 01, one above sNum, so "Secret05" reports sNum 4 to
            // FreeRoamManager.SecretHit.
            GameObject secret = Seen(Child(freeRoamObject, "Secret" + (i + 1).ToString("00"), new Vector3(100 * i, 1, 1500)));
            secret.AddComponent<Collider>();
            secret.AddComponent<FreeRoamSecret>().sNum = i;
            freeRoam.secrets[i] = secret;
        }
        freeRoam.pauseMenu = Child(freeRoamObject, "PauseMenu").AddComponent<PauseFreeRoam>();
        freeRoam.pauseMenu.mySkin = skin;

        RaceMap();
    }

    static GameObject Marker(string name, int type)
    {
        GameObject marker = Seen(new GameObject(name));
        marker.AddComponent<Collider>();
        marker.AddComponent<HotDogMarker>().mType = type;
        return Prefab(marker);
    }

    static MiniMapOther MarkerMap()
    {
        GameObject mapObject = new GameObject("MiniMapOther");
        MiniMapOther map = mapObject.AddComponent<MiniMapOther>();
        map.mapCam = Child(mapObject, "MapCam").transform;
        map.placeHolder = Child(mapObject, "PlaceHolder").transform;
        map.pointersGO = new GameObject("Marker Pointers");
        // Each colour's pointer array is written straight into the map's field through out,
        // alongside the blips returned.
        map.greenMarkerBlips = Blips(map, "Green", 12, out map.greenPointers);
        map.yellowMarkerBlips = Blips(map, "Yellow", 6, out map.yellowPointers);
        map.redMarkerBlips = Blips(map, "Red", 4, out map.redPointers);
        return map;
    }

    /// <summary>
    /// Each blip is placed 550 units above the map object and paired with a pointer under
    /// pointersGO. The link goes both ways: the pointer holds the blip, and the blip's Blips
    /// component holds the pointer.
    /// </summary>
    static Transform[] Blips(MiniMapOther map, string colour, int count, out GameObject[] pointers)
    {
        Transform[] blips = new Transform[count];
        pointers = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Every blip of a colour has the same name, so a lookup by name finds only one of
            // them.
            blips[i] = Seen(Child(map.gameObject, colour + " Blip", new Vector3(0, 550, 0))).transform;
            pointers[i] = Pointer(map.pointersGO, colour + " Pointer", blips[i]);
            blips[i].gameObject.AddComponent<Blips>().pointer = pointers[i].GetComponent<Pointers>();
        }
        return blips;
    }

    static GameObject Pointer(GameObject parent, string name, Transform blip)
    {
        GameObject pointer = Child(parent, name);
        pointer.AddComponent<Pointers>().blip = blip;
        return pointer;
    }

    static void RaceMap()
    {
        GameObject mapObject = new GameObject("MiniMap");
        MiniMap map = mapObject.AddComponent<MiniMap>();
        map.mapCam = Child(mapObject, "MapCam").transform;
        map.placeHolder = Child(mapObject, "PlaceHolder").transform;
        map.pointersGO = new GameObject("Race Pointers");
        map.aiBlip1 = Seen(Child(mapObject, "AI Blip 1")).transform;
        map.aiBlip2 = Seen(Child(mapObject, "AI Blip 2")).transform;
        map.cpBlip = Seen(Child(mapObject, "Checkpoint Blip")).transform;
        map.aiPointer1 = Pointer(map.pointersGO, "AI Pointer 1", map.aiBlip1);
        map.aiPointer2 = Pointer(map.pointersGO, "AI Pointer 2", map.aiBlip2);
        map.cpPointer = Pointer(map.pointersGO, "Checkpoint Pointer", map.cpBlip);
    }
}
