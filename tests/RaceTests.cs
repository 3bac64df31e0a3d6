/*
 * Race-side scripts are driven through the test host: the HUDs, both race timers, the race minimap
 * and the marker minimap, each assembled from GM plus a few hand-built objects, or from a full
 * level started in a chosen game mode. Helpers build the scene inside Host.Load and hand back the
 * component under test; each test then steps or runs engine time and reads either fields or the
 * GUI record. Map expectations follow one scale, world x and z divided by eight at a fixed height
 * per blip kind, so (800, 0, 400) lands at (100, 600, 50) for the camera.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    static GameObject RaceCar()
    {
        // The car prefab is cloned at the origin and sent InitHotDog, so the HUD tests work on a
        // car set up the way the game sets one up.
        GameObject car = (GameObject)Object.Instantiate(GameManager.instance.pCar, Vector3.zero, Quaternion.identity);
        car.SendMessage("InitHotDog");
        return car;
    }

    static GameObject Gauges(string name)
    {
        GameObject hud = new GameObject(name);
        // Each dial texture is named, and Drawn matches a GUI record's text against that name, so
        // a test can read each needle's rotation.
        hud.AddComponent<NeedleKPM2>().kpmDialTex = Tex("kpmDialTex");
        hud.AddComponent<NeedleRPM2>().rpmDialTex = Tex("rpmDialTex");
        return hud;
    }

    PlayerHUD RaceHud()
    {
        PlayerHUD hud = null;
        // The lambda fills in hud, and the method returns it only after Load has run that lambda,
        // so callers get the HUD from the loaded scene.
        Host.Load(() =>
        {
            Scenes.GM();
            new GameObject("Race").AddComponent<RaceManager>();
            hud = Gauges("PlayerHUD").AddComponent<PlayerHUD>();
            hud.speedGaugeTX = hud.mapGaugeTX = hud.boostGaugeTX = Tex("gauge");
            hud.resetCountTX = Tex("resetCountTX");
            hud.healthTX = Tex("healthTX");
        });
        return hud;
    }

    [Fact]
    public void RaceHudShowsSpeedNeedlesBoostAndPausesFromMenu()
    {
        PlayerHUD hud = RaceHud();
        Host.Step();
        // The HUD must get through a frame before InitHUD without raising a script error.
        Assert.Empty(Host.Errors);
        GameObject car = RaceCar();
        hud.SendMessage("InitHUD", car);
        car.rigidbody.velocity = new Vector3(0, 0, 10);
        ((TurboP)car.GetComponentInChildren(typeof(TurboP))).boost = 0.5f;
        Host.Step(2);
        // At 10 m/s the speed readout is 10 × 3.6 = 36 km/h, padded to three digits as "036".
        Assert.True(Shows("036"));
        Assert.Equal(74.12f, Drawn("kpmDialTex").rotation, 2);
        Assert.Equal(101.2f, Drawn("rpmDialTex").rotation, 2);
        Assert.Equal(100, GUI.record.First(r => r.style == "BoostBar").rect.width);
        // The first MENU click pauses by setting timeScale to 0, and the second sets it back to 1.
        Assert.True(Host.Click("MENU"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(Host.Click("MENU"));
        Assert.Equal(1, Time.timeScale);
        hud.StopHUD();
        Object.Destroy(car);
        // The car is destroyed after StopHUD, and two more frames run so that Dispose's error
        // check also covers frames without a car.
        Host.Step(2);
    }

    [Fact]
    public void HealthBlendsOnBothSidesOfFiftyAndBarsFollowCounts()
    {
        PlayerHUD hud = RaceHud();
        GameObject car = RaceCar();
        hud.InitHUD(car);
        hud.SetHealth(25);
        // Health 25 gives red 1 and green 0.5. Health 75 gives red 0.5 and green 0.5.
        Assert.Equal(new[] { 1f, 0.5f }, new[] { hud.healthColor.r, hud.healthColor.g });
        hud.SetHealth(75);
        Assert.Equal(new[] { 0.5f, 0.5f }, new[] { hud.healthColor.r, hud.healthColor.g });
        Assert.Equal(80, hud.rcCurrentW);
        hud.SetReset();
        // One reset takes the reset-count bar from 80 down to 52. After switching to style 2, a
        // fresh InitHUD leaves it at 0.
        Assert.Equal(52, hud.rcCurrentW);
        GameManager.instance.currentStyle = 2;
        hud.InitHUD(car);
        Assert.Equal(0, hud.rcCurrentW);
        hud.TotalMarkers(5);
        hud.CurrentMarkers(2);
        // Both widths fit twelve per marker: 5 × 12 = 60 and 2 × 12 = 24.
        Assert.Equal(new[] { 60, 24 }, new[] { hud.pmTotalW, hud.pmCurrentW });
    }

    [Fact]
    public void RaceTimerCountsUpAndFormats()
    {
        RaceTimer timer = null;
        Host.Load(() => { timer = new GameObject("Timer").AddComponent<RaceTimer>(); timer.timerTX = Tex("timerTX"); });
        Host.Step();
        timer.StartTimer();
        timer.TotalLaps(3);
        timer.CurrentLap(2);
        // 2.04 seconds of running time shows as "00:02:00", with the third field still zero. The
        // lap label reads "2  OF  3".
        Host.Run(2.04f);
        Assert.True(Shows("00:02:00") && Shows("2  OF  3"));
        timer.StopTimer();
        Host.Run(1);
        // After StopTimer, one more second of running leaves raceTime frozen at the value it
        // showed when stopped.
        Assert.Equal("00:02:00", timer.raceTime);
        Assert.Equal("01:15:03", timer.FormatTime(75.36f));
    }

    RaceTimerChicken ChickenRace(int track, out TrackManager gates)
    {
        RaceTimerChicken timer = null;
        TrackManager manager = null;
        Host.Load(() =>
        {
            Scenes.GM();
            new GameObject("Race").AddComponent<RaceManager>();
            manager = new GameObject("Track").AddComponent<TrackManager>();
            manager.raceGates = new[] { new GameObject("Gate1"), new GameObject("Gate2") };
            timer = new GameObject("Timer").AddComponent<RaceTimerChicken>();
            timer.timerTX = Tex("timerTX");
        });
        // Track is set after Load returns, so it is in place before the test starts InitTimer,
        // which reads it.
        GameManager.instance.track = track;
        gates = manager;
        return timer;
    }

    [Fact]
    public void ChickenTimerShowsTheLimitWarnsAndFails()
    {
        RaceTimerChicken timer = ChickenRace(5, out TrackManager track);
        timer.StartCoroutine(timer.InitTimer());
        Host.Run(1.6f);
        // Track 5 has a 133-second limit. It is shown as "Time Limit: 133 Seconds" and as
        // "02:13:00", which is two minutes and thirteen seconds.
        Assert.Equal("Time Limit: 133 Seconds", Low());
        Assert.True(Shows("02:13:00"));
        timer.StartTimer();
        timer.timeLeft = 10.01f;
        Host.Step(2);
        // With just over ten seconds left the time is drawn red, and about 0.42 seconds later it
        // is white again.
        Assert.Equal(Color.red, Drawn(timer.raceTime).color);
        Host.Run(0.42f);
        Assert.Equal(Color.white, Drawn(timer.raceTime).color);
        // Main music is started here so the test can check afterwards that running out of time
        // stops it and leaves its volume at 1.
        GameManager.instance.PlayMainMusic(true);
        timer.timeLeft = 0.01f;
        Host.Step();
        // When timeLeft reaches zero the timer stops, every gate is deactivated and "Time Ran Out"
        // appears in the centre message.
        Assert.False(timer.running);
        Assert.All(track.raceGates, g => Assert.False(g.activeSelf));
        Assert.Equal("Time Ran Out", Centre());
        Host.Run(1.1f);
        Assert.False(GameManager.instance.mainMusic.isPlaying);
        Assert.Equal(1, GameManager.instance.mainMusic.volume);
    }

    [Theory]
    [InlineData(2, "01:51:00")]
    [InlineData(3, "00:42:00")]
    public void ChickenTracksWithoutALimitKeepTheTimeLeft(int track, string shown)
    {
        RaceTimerChicken timer = ChickenRace(track, out _);
        timer.timeLeft = 42;
        timer.StartCoroutine(timer.InitTimer());
        Host.Run(1.6f);
        // On track 3 the preset 42 seconds survives InitTimer and shows as "00:42:00". On track 2
        // the display reads "01:51:00" whatever the preset.
        Assert.Equal(shown, timer.raceTime);
    }

    [Fact]
    public void RaceMapFollowsThePlayerAndDropsRemovedCars()
    {
        Level(0);
        // Mode 0 has the race minimap only, with no marker map or hot-dog manager.
        Assert.Null(Find<MiniMapOther>());
        Assert.Null(Find<HotDogManager>());
        MiniMap map = Find<MiniMap>();
        Transform player = new GameObject("Player").transform, ai1 = new GameObject("AI1").transform, ai2 = new GameObject("AI2").transform;
        player.position = new Vector3(800, 0, 400);
        player.eulerAngles = new Vector3(0, 90, 0);
        ai1.position = new Vector3(80, 0, 8);
        ai2.position = new Vector3(160, 0, 16);
        map.InitMap(player, ai1, ai2);
        Host.Step();
        Assert.Equal("(100.0, 600.0, 50.0)", map.mapCam.position.ToString());
        Assert.Equal("(90.0, 0.0, -90.0)", map.mapCam.eulerAngles.ToString());
        // The AI blip height is 540: (160, 0, 16) maps to (20, 540, 2). The camera turns to follow
        // the player's 90° heading.
        Assert.Equal("(20.0, 540.0, 2.0)", map.aiBlip2.position.ToString());
        Assert.InRange(map.aiPointer2.transform.eulerAngles.y, 84, 85);
        map.RemoveCar(1);
        ai1.position = new Vector3(800, 0, 800);
        Host.Step();
        // A removed car's blip still tracks its position, with (800, 0, 800) mapping to (10, 560,
        // 1), but the blip and its pointer stay hidden until ResetMap.
        Assert.Equal("(10.0, 560.0, 1.0)", map.aiBlip1.position.ToString());
        Assert.False(map.aiBlip1.gameObject.activeSelf || map.aiPointer1.activeSelf);
        map.ResetMap();
        Assert.True(map.aiBlip1.gameObject.activeSelf && map.aiPointer1.activeSelf);
        Transform checkpoint = new GameObject("Checkpoint").transform;
        checkpoint.position = new Vector3(800, 0, 80);
        checkpoint.eulerAngles = new Vector3(0, 30, 0);
        map.SetCheckPointBlip(checkpoint);
        Assert.Equal("(100.0, 561.0, 10.0)", map.cpBlip.position.ToString());
        // The checkpoint blip sits at height 561, and its yaw is the checkpoint's plus 90, so 30
        // becomes 120.
        Assert.Equal(120, map.cpBlip.eulerAngles.y);
    }

    [Fact]
    public void RaceMapKeepsToItsModes()
    {
        Level(2);
        Host.Step();
        MiniMap map = Find<MiniMap>();
        Assert.Null(map.cpBlip);
        Assert.Null(GameObject.Find("MiniMap/Checkpoint Blip"));
        Assert.Null(GameObject.Find("Race Pointers/Checkpoint Pointer"));
        Assert.NotNull(GameObject.Find("Race Pointers/AI Pointer 1"));
        // Reset and Register repeat the fixture's constructor setup, giving the second level in
        // this test a fresh engine.
        Host.Reset();
        Scenes.Register();
        Level(1);
        Host.Step();
        // Mode 1 has no race minimap and no race pointers at all.
        Assert.Null(Find<MiniMap>());
        Assert.Null(GameObject.Find("Race Pointers"));
    }

    [Fact]
    public void MarkerMapShowsMarkersByType()
    {
        Level(1);
        Host.Run(3);
        MiniMapOther map = Find<MiniMapOther>();
        GameObject small = HotDogManager.instance.smallMarkers[0];
        // Marker blips sit at one eighth of the marker's x and z, at height 550.
        Assert.Equal(new Vector3(small.transform.position.x / 8, 550, small.transform.position.z / 8).ToString(), map.greenMarkerBlips[0].position.ToString());
        Touch("Small(Clone)");
        Assert.False(map.greenMarkerBlips[0].gameObject.activeSelf || map.greenPointers[0].activeSelf);
        // Adding a marker of kind 4 at slot 0 does not bring back the green blip hidden by the
        // touch.
        map.AddMarker(4, 0, Vector3.zero);
        Assert.False(map.greenMarkerBlips[0].gameObject.activeSelf);
        map.RemoveMarker(3, 1);
        Assert.False(map.redMarkerBlips[1].gameObject.activeSelf || map.redPointers[1].activeSelf);
        map.AddMarker(3, 1, new Vector3(800, 0, 80));
        Assert.Equal("(100.0, 550.0, 10.0)", map.redMarkerBlips[1].position.ToString());
        Vector3 car = GameObject.Find("PlayerCar").transform.position;
        Assert.Equal(new Vector3(car.x / 8, 600, car.z / 8).ToString(), map.mapCam.position.ToString());
        Host.Reset();
        Scenes.Register();
        Level(3);
        Host.Step();
        // Level 3 creates no Blips components.
        Assert.Empty(Host.Components<Blips>());
    }

    [Fact]
    public void BlipsTurnTheirPointersOffWhenSeenAndOnWhenNot()
    {
        Level(1);
        Host.Step();
        MiniMapOther map = Find<MiniMapOther>();
        map.greenMarkerBlips[0].gameObject.SendMessage("OnBecameVisible");
        Assert.True(map.greenPointers[0].activeSelf);
        Host.Step();
        // OnBecameVisible does not switch the pointer off at once; it goes off on the next frame.
        Assert.False(map.greenPointers[0].activeSelf);
        map.greenMarkerBlips[0].gameObject.SendMessage("OnBecameInvisible");
        // OnBecameInvisible turns the pointer back on at once and sets its pActive flag.
        Assert.True(map.greenPointers[0].activeSelf && map.greenPointers[0].GetComponent<Pointers>().pActive);
    }

    [Fact]
    public void InterceptorHudShowsMoneyAndPausesFromMenu()
    {
        InterceptorHUD hud = null;
        Host.Load(() =>
        {
            Scenes.GM();
            new GameObject("Interceptor").AddComponent<InterceptorManager>();
            hud = Gauges("InterceptorHUD").AddComponent<InterceptorHUD>();
            hud.speedGaugeTX = hud.mapGaugeTX = hud.boostGaugeTX = Tex("gauge");
        });
        hud.InitHUD(RaceCar());
        hud.AddMoney(250);
        Host.Step();
        // The car is not moving, so speed reads "000" beside the $250 added.
        Assert.True(Shows("$250") && Shows("000"));
        Assert.True(Host.Click("MENU"));
        Assert.Equal(0, Time.timeScale);
        Assert.True(Host.Click("MENU"));
        Assert.Equal(1, Time.timeScale);
        hud.ResetMoney();
        Host.Step();
        // ResetMoney brings the display back to "$0" on the next frame.
        Assert.True(Shows("$0"));
    }
}
