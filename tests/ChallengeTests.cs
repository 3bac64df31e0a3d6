/*
 * Drives the hot-dog challenge of level 1 and the free-roam mode of level 3 frame by frame through
 * Host, then checks game state, HUD text and saved records. Each test loads its level through the
 * inherited Level helper and runs the clock past the start countdown. It then acts through held
 * keys, menu clicks and Touch on named objects. Low, Centre and Shows are compared against
 * expected HUD text, and Saved against tab-separated records. The stub's Time.Advance scales each
 * 0.02 s frame by timeScale, so a paused game gains no time during Host.Run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ChallengeTests : GameTest
{
    /// <summary>
    /// Read at each call rather than cached, so every assertion sees whichever instance is current.
    /// </summary>
    static HotDogManager HotDog() { return HotDogManager.instance; }

    /// <summary>
    /// Counts every Renderer the host reports whose name matches exactly. Spawned copies carry the
    /// "(Clone)" suffix, so the name passed in must include it.
    /// </summary>
    static int Active(string name) { return Host.Components<Renderer>().Count(r => r.name == name); }

    [Fact]
    public void HotDogChallengeRunsRoundsAndEndsWithTheTake()
    {
        Level(1);
        // At 3 s the intro text is up but the round has not begun. The car's position is compared
        // through ToString, so it is only checked to one decimal.
        Host.Run(3);
        Assert.Equal("Get 6 Markers To Complete Round 1", Low());
        GameObject car = GameObject.Find("PlayerCar");
        Assert.Equal(new Vector3(1000, 1, 1000).ToString(), car.transform.position.ToString());
        // Four rims and 12, 6 and 4 markers of the three sizes, each size matched by the same
        // count of blips in its colour.
        Assert.Equal(4, Active("Rim(Clone)"));
        Assert.Equal(new[] { 12, 6, 4 }, new[] { Active("Small(Clone)"), Active("Medium(Clone)"), Active("Large(Clone)") });
        Assert.Equal(new[] { 12, 6, 4 }, new[] { Active("Green Blip"), Active("Yellow Blip"), Active("Red Blip") });
        // At 4.5 s the centre shows the round title and input is still off. By 5.1 s the timer
        // runs and driving is enabled.
        Host.Run(1.5f);
        Assert.Equal("Round 1", Centre());
        Assert.False(car.GetComponent<CarP>().userInput);
        Host.Run(0.6f);
        HotDogTimer timer = Find<HotDogTimer>();
        Assert.True(timer.running && car.GetComponent<CarP>().userInput);
        Assert.True(Shows("0  OF  6") && Shows("$0") && Shows("speedGaugeTX") && Shows("rpmDialTex") && Shows("kpmDialTex"));

        // Touching a marker removes it and its blip at once. One small, one medium and one large
        // marker together add about 105 s to the clock and put 950 into purseTemp.
        float left = timer.timeLeft;
        Touch("Small(Clone)");
        Assert.Equal(11, Active("Small(Clone)"));
        Assert.Equal(11, Active("Green Blip"));
        Touch("Medium(Clone)");
        Touch("Large(Clone)");
        Assert.InRange(timer.timeLeft - left, 104.9f, 105);
        Assert.Equal(950, HotDog().purseTemp);
        // Three more small markers make six of six. The round ends, the goal rises to seven, purse
        // reads 1400, purseTemp is cleared and the low text announces round 2.
        Touch("Small(Clone)");
        Touch("Small(Clone)");
        Assert.True(Shows("5  OF  6"));
        Touch("Small(Clone)");
        Assert.Equal(new[] { 2, 7, 0, 1400, 0 }, new[] { HotDog().roundCount, timer.totalLaps, timer.currentLap, HotDog().purse, HotDog().purseTemp });
        Assert.Equal("$1400 Earned. Get 7 Markers To Complete Round 2", Low());
        Assert.True(Shows("$1400"));

        // A second of throttle gives the car speed, so the later check shows the end stopping it
        // fully. timeLeft is set just above zero so that one 0.02 s frame runs it out.
        Host.Hold("up");
        Host.Run(1);
        Host.Release("up");
        timer.timeLeft = 0.01f;
        Host.Step();
        Assert.False(timer.running);
        // The end menu is not visible on the frame the timer stops. A second later the car is at
        // rest, input is off and the summary shows markers, time and take.
        Assert.False(Find<EndMenuHotDog>().menuVis);
        Host.Run(1);
        Assert.Equal(0, car.rigidbody.velocity.magnitude);
        Assert.False(car.GetComponent<CarP>().userInput);
        Assert.True(Shows("Markers: 6") && Shows("Time Left: 0") && Shows("Take: $1400"));
        // The take of 1400 reaches the bank and is saved to Player0, whose first field, the name,
        // is empty because this test never sets one.
        Assert.Equal(1400, StatusManager.instance.pBank);
        Assert.Equal("\t1400\t0", Saved("Player0"));
    }

    [Fact]
    public void PlayAgainAndRestartStartTheChallengeOver()
    {
        Level(1);
        // Runs past the 5.1 s start, scores one marker and lets the timer expire so that PLAY
        // AGAIN is offered.
        Host.Run(5.5f);
        Touch("Small(Clone)");
        Find<HotDogTimer>().timeLeft = 0.01f;
        Host.Run(0.1f);
        // Play again resets round, markers, hits and lap, sets the clock to 60 s and keeps a
        // single car. After a new countdown all 12 small markers are back.
        Assert.True(Host.Click("PLAY AGAIN"));
        Assert.Equal(new[] { 1, 0, 0, 0 }, new[] { HotDog().roundCount, HotDog().markerCount, HotDog().markerHit, Find<HotDogTimer>().currentLap });
        Assert.Equal(60, Find<HotDogTimer>().timeLeft);
        Assert.Single(Host.Components<CarP>());
        Host.Run(5.5f);
        Assert.True(Find<HotDogTimer>().running);
        Assert.Equal(12, Active("Small(Clone)"));

        // The pause menu appears one step after MENU and sets timeScale to 0. RESTART restores 1,
        // and the timer is not running straight afterwards.
        Assert.True(Host.Click("MENU"));
        Host.Step();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Host.Click("RESTART"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find<HotDogTimer>().running);
    }

    [Fact]
    public void PauseWaitsForTheCountdownThenStopsTimeUntilResumeAndQuitLeaves()
    {
        Level(1);
        // MENU clicked during the countdown at 1 s opens no pause menu.
        Host.Run(1);
        Host.Click("MENU");
        Host.Step();
        Assert.False(Find<PauseHotDog>().menuVis);
        // At 5.5 s the pause takes hold. With timeScale 0 each frame adds no time, so timeLeft is
        // unchanged after a second of frames.
        Host.Run(4.5f);
        Host.Click("MENU");
        Host.Step();
        float left = Find<HotDogTimer>().timeLeft;
        Host.Run(1);
        Assert.Equal(left, Find<HotDogTimer>().timeLeft);
        // RESUME lets the clock run again. QUIT returns to level 0 with timeScale back at 1, the
        // car gone and the splash scene present.
        Assert.True(Host.Click("RESUME"));
        Host.Run(1);
        Assert.True(Find<HotDogTimer>().timeLeft < left);
        Host.Click("MENU");
        Host.Step();
        Assert.True(Host.Click("QUIT"));
        Assert.Equal(new object[] { 0, 1f, null }, new object[] { Host.loadedLevel, Time.timeScale, GameObject.Find("PlayerCar") });
        Assert.NotNull(Find<SplashStager>());
    }

    [Fact]
    public void BonusRoundsPayAndTheGoalStopsRisingAfterRound15()
    {
        Level(1);
        Host.Run(5.5f);
        // With the counters at round 11 and 5 hits, one touch finishes round 11. Round 12 pays
        // 100,000 into the bank and needs 7 markers.
        HotDog().roundCount = 11;
        HotDog().markerHit = 5;
        Touch("Small(Clone)");
        Assert.Equal(new[] { 12, 7, 100000 }, new[] { HotDog().roundCount, Find<HotDogTimer>().totalLaps, StatusManager.instance.pBank });
        Assert.Equal("You Made It To Round 12: $100,000 Added To Bank!", Low());
        Host.Run(6);
        // From round 15 with 6 hits, one touch reaches 7. Round 16 still needs 7, and the bank
        // gains nothing.
        HotDog().roundCount = 15;
        HotDog().markerHit = 6;
        Touch("Small(Clone)");
        Assert.Equal(new[] { 16, 7, 100000 }, new[] { HotDog().roundCount, Find<HotDogTimer>().totalLaps, StatusManager.instance.pBank });
        Host.Run(3);
        // Finishing round 24 pays the 200,000 stamina award, bringing the bank to 300,000, which
        // is saved at once.
        HotDog().roundCount = 24;
        HotDog().markerHit = 6;
        Touch("Small(Clone)");
        Assert.Equal(300000, StatusManager.instance.pBank);
        Assert.Equal("Hot Dog Stamina Award: $200,000 Added To Bank!", Low());
        Assert.Equal("\t300000\t0", Saved("Player0"));
    }

    [Fact]
    public void FreeRoamCountsAndSavesSecrets()
    {
        // The setup hook marks secrets[2] before the level starts, so Secret03 is never placed and
        // only 19 secrets are.
        Level(3, () => StatusManager.instance.secrets[2] = 1);
        Host.Run(0.5f);
        GameObject car = GameObject.Find("PlayerCar");
        // The car starts at one of four x positions, with input off until sometime between 0.5 s
        // and 1.2 s.
        Assert.Contains(car.transform.position.x, new[] { 400f, 800f, 1200f, 1600f });
        Assert.False(car.GetComponent<CarP>().userInput);
        Assert.Equal(19, Host.Components<FreeRoamSecret>().Count());
        Assert.Null(GameObject.Find("Secret03"));
        Host.Run(0.7f);
        Assert.True(car.GetComponent<CarP>().userInput);
        // Touching Secret05 removes it, sets secrets[4] and makes pSecrets 1, though two flags are
        // now set. The saved Secrets0 record holds one flag per secret.
        Touch("Secret05");
        Assert.Null(GameObject.Find("Secret05"));
        Assert.Equal(new[] { 1, 1 }, new[] { StatusManager.instance.secrets[4], StatusManager.instance.pSecrets });
        Assert.True(Shows("01 Of 20"));
        Assert.Equal("01 Of 20 Secrets Found", Low());
        Assert.Equal("0\t0\t1\t0\t1", string.Join("\t", Saved("Secrets0").Split('\t').Take(5)));
    }

    [Fact]
    public void FreeRoamPaysOnlyOnReachingTwenty()
    {
        Level(3);
        Host.Run(1.2f);
        // With secretHit forced to 18, the first touch pays nothing. The second reaches 20, pays
        // 100,000 and saves 2 as the third field. A further touch pays nothing more.
        FreeRoamManager.instance.secretHit = 18;
        Touch("Secret01");
        Assert.Equal(0, StatusManager.instance.pBank);
        Touch("Secret02");
        Assert.Equal(100000, StatusManager.instance.pBank);
        Assert.Equal("All Secrets Found: $100,000 Added To Bank!", Low());
        Assert.Equal("\t100000\t2", Saved("Player0"));
        Touch("Secret03");
        Assert.Equal(100000, StatusManager.instance.pBank);
    }

    [Fact]
    public void FreeRoamPausesAndQuitsToTheTitle()
    {
        Level(3);
        Host.Run(1.2f);
        // Free roam pauses the same way but offers no RESTART. QUIT also detaches the camera and
        // removes the free-roam HUD.
        Assert.True(Host.Click("MENU"));
        Host.Step();
        Assert.Equal(0, Time.timeScale);
        Assert.False(Shows("RESTART"));
        Transform cam = Camera.main.transform;
        Assert.True(Host.Click("QUIT"));
        Assert.Equal(new object[] { 0, 1f, null }, new object[] { Host.loadedLevel, Time.timeScale, GameObject.Find("PlayerCar") });
        Assert.Null(cam.parent);
        Assert.Empty(Host.Components<FreeRoamHUD>());
    }

    [Fact]
    public void DrivingAcceleratesSteersBoostsAndStops()
    {
        // Speed level 2 on car 0 gives a top speed of 60.
        Level(3, () => StatusManager.instance.cSpeed0 = 2);
        Host.Run(1.2f);
        CarP car = Find<CarP>();
        TurboP turbo = Find<TurboP>();
        Assert.Equal(60, car.topSpeed);
        // Two seconds of throttle must keep raising both speed and rpm. Half a second of right
        // turns the car about 30 degrees.
        Host.Hold("up");
        Host.Run(1);
        float kmh = car.kmPerH, rpm = car.engineRPM;
        Host.Run(1);
        Assert.True(car.kmPerH > kmh && car.engineRPM > rpm && kmh > 0);
        Host.Hold("right");
        Host.Run(0.5f);
        Host.Release("right");
        Assert.InRange(car.transform.eulerAngles.y, 29, 31);
        // With throttle released, one second of space adds more than 9 to the speed and leaves
        // boost at 0.5. Two idle seconds then raise it to 0.6, about 0.05 per second.
        Host.Release("up");
        float speed = car.rigidbody.velocity.magnitude;
        Host.Hold("space");
        Host.Run(1);
        Host.Release("space");
        Assert.InRange(turbo.boost, 0.49f, 0.51f);
        Assert.True(car.rigidbody.velocity.magnitude > speed + 9);
        Assert.True(Shows(car.kmPerH.ToString("000")));
        Host.Run(2);
        Assert.InRange(turbo.boost, 0.59f, 0.61f);

        // After StopCar(false) the car is at rest within 3 s. It stays at 0 km/h with throttle and
        // boost held, while the boost level still climbs past 0.61.
        car.StopCar(false);
        Host.Run(3);
        Assert.Equal(new[] { 0f, 0f }, new[] { car.rigidbody.velocity.magnitude, car.kmPerH });
        Host.Hold("space");
        Host.Hold("up");
        Host.Run(1);
        Assert.Equal(0, car.kmPerH);
        Assert.True(turbo.boost > 0.61f);
    }

    [Fact]
    public void CameraFollowsTheCarAndShakes()
    {
        Level(3);
        Host.Run(1.2f);
        Transform cam = Camera.main.transform;
        Host.Hold("up");
        Host.Run(1);
        // After a second of driving the camera sits at (0, 3, -8) from the car. CameraShake moves
        // it off its local rest point on the next step, and it settles back within 0.6 s.
        Assert.Equal((Find<CarP>().transform.position + new Vector3(0, 3, -8)).ToString(), cam.position.ToString());
        Vector3 home = cam.localPosition;
        Camera.main.SendMessage("CameraShake", false);
        Host.Step();
        Assert.NotEqual(home, cam.localPosition);
        Host.Run(0.6f);
        Assert.Equal(home.ToString(), cam.localPosition.ToString());
    }
}
