/*
 * Exercises the front end of the game: profiles kept in PlayerPrefs through PPManager and the PPL
 * codec, the splash timeline, login, the main menu with its panels and options, the setup stages,
 * and per-level quality. Records are stored encoded by PPL, and Saved is compared against their
 * plain tab-separated text. Timings are checked by running the host for set seconds, then looking
 * at what is shown, playing or active.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class FrontEndTests : GameTest
{
    [Fact]
    public void ProfilesAreWrittenOnceThenSavedAndLoaded()
    {
        Host.Load(() => Scenes.GM());
        PPManager profiles = PPManager.instance;
        // Init writes default profiles only on first play. A second call logs no second "first
        // play" and leaves Player2 as Name, 10000 in the bank and 0.
        profiles.Init();
        string written = PlayerPrefs.GetString("Player2");
        profiles.Init();
        Assert.Single(Regex.Matches(log.ToString(), "first play"));
        Assert.Equal(written, PlayerPrefs.GetString("Player2"));
        Assert.Equal("Name\t10000\t0", Saved("Player2"));

        // The name passed to PlayerDataToGame replaces the stored one. Bank, secret count and
        // secret flags come back from what GameToPlayerData and GameToSecrets saved.
        profiles.PlayerDataToGame(2, "Ana");
        StatusManager.instance.pBank = 123;
        StatusManager.instance.pSecrets = 4;
        StatusManager.instance.secrets[19] = 1;
        profiles.GameToPlayerData();
        profiles.GameToSecrets();
        StatusManager.instance.secrets[19] = 0;
        profiles.PlayerDataToGame(2, "Bo");
        profiles.SecretsToGame(2);
        Assert.Equal(new object[] { "Bo", 123, 4, 1 },
            new object[] { StatusManager.instance.pName, StatusManager.instance.pBank, StatusManager.instance.pSecrets, StatusManager.instance.secrets[19] });
    }

    [Fact]
    public void PplRoundTripsTakesTheSplashKeysAndRefusesBadInput()
    {
        Host.LoadLevel(0);
        // The encoding of the same text changes after each key message to Splash, one of 16
        // characters and one of 32, so all three results differ.
        string before = PPL.DoString("Ana");
        GameObject.Find("Splash").SendMessage("Music1", "0123456789abcdef");
        string first = PPL.DoString("Ana");
        GameObject.Find("Splash").SendMessage("Music2", "0123456789abcdef0123456789abcdef");
        Assert.Equal(3, new[] { before, first, PPL.DoString("Ana") }.Distinct().Count());
        // Encoding round-trips and never returns the plain text. Empty input and a null decode
        // both give empty strings, and invalid input throws ArgumentException.
        Assert.Equal("Ana\t1\t2", PPL.UndoString(PPL.DoString("Ana\t1\t2")));
        Assert.NotEqual("Ana\t1\t2", PPL.DoString("Ana\t1\t2"));
        Assert.Equal("", PPL.DoString(""));
        Assert.Equal("", PPL.UndoString(null));
        Assert.Throws<ArgumentException>(() => PPL.UndoString("AAAA"));
    }

    [Fact]
    public void BadRecordsFailOrAreIgnored()
    {
        Host.Load(() => Scenes.GM());
        PPManager profiles = PPManager.instance;
        Assert.ThrowsAny<Exception>(() => profiles.PlayerDataToGame(7, "Ana"));

        // A two-field options record fills pShadowQ and then pAaQ before throwing on the missing
        // third field. pCameraFXQ is left at 2.
        PlayerPrefs.SetString("Options9", PPL.DoString("2\t1"));
        Assert.Throws<IndexOutOfRangeException>(() => profiles.OptionsToGame(9));
        Assert.Equal(2, StatusManager.instance.pShadowQ);
        Assert.Equal(1, StatusManager.instance.pAaQ);
        Assert.Equal(2, StatusManager.instance.pCameraFXQ);

        // Car 4 is ignored: loading it changes nothing, and saving it writes no Car4p0 record. Car
        // 3 loads colour 7.
        profiles.InitPrefs(1);
        profiles.CarPrefsToGame(4, 1);
        profiles.GameToCarPrefs(4);
        Assert.Equal(0, StatusManager.instance.cColor0);
        Assert.Equal("", PlayerPrefs.GetString("Car4p0"));
        profiles.CarPrefsToGame(3, 1);
        Assert.Equal(7, StatusManager.instance.cColor3);
    }

    [Fact]
    public void SplashRunsItsTimelineAndTheLoginStaysClosedOffThePortal()
    {
        Host.LoadLevel(0);
        // By 0.15 s the profiles are created. By 1.75 s the Brilara logo is opaque and sound
        // plays. By 6.25 s it has faded; the second logo, skid and smoke are on, and the main
        // music plays. By 10.75 s that logo has faded too.
        Host.Run(0.15f);
        Assert.Contains("first play", log.ToString());
        Assert.NotEqual("", PlayerPrefs.GetString("Player3"));
        GUITexture brilara = GameObject.Find("Brilara").GetComponent<GUITexture>();
        SplashStager splash = Find<SplashStager>();
        Host.Run(1.6f);
        Assert.Equal(1, brilara.color.a);
        Assert.True(splash.audio.isPlaying);
        Assert.False(splash.sacLogo.enabled);
        Host.Run(4.5f);
        Assert.Equal(0, brilara.color.a);
        Assert.True(splash.sacLogo.enabled && splash.skidA.enabled && splash.smoke.emit);
        Assert.False(splash.car.enabled);
        Assert.True(GameManager.instance.mainMusic.isPlaying);
        Host.Run(4.5f);
        Assert.Equal(0, splash.sacLogo.color.a);
        // Login stays disabled, no profile button appears, and every SendMessage during the
        // sequence found a receiver.
        Assert.False(splash.loginGUI.enabled);
        Assert.False(Shows("Profile 1"));
        Assert.DoesNotContain("has no receiver", log.ToString());
    }

    [Fact]
    public void LoginLoadsTheProfileAndOpensTheMenu()
    {
        OpenLogin();
        // Options2 is stored before Profile 2 is chosen, so login loads it along with the default
        // profile and car records. Within a second the login closes and the menu shows the name
        // and bank at full alpha.
        PlayerPrefs.SetString("Options2", PPL.DoString("1\t0\t1\t2\t1\t0\t0\t1"));
        Host.Type("Ana");
        Assert.True(Host.Click("Profile 2"));
        Host.Run(1);
        Assert.True(GameManager.instance.lowQ);
        StatusManager status = StatusManager.instance;
        Assert.Equal(new object[] { "Ana", 10000, 0, 1, 2, 0 },
            new object[] { status.pName, status.pBank, status.pSecrets, status.pShadowQ, status.pCameraFXQ, status.secrets[0] });
        Assert.Equal(new[] { 1, 3, 0, 1, 7 }, new[] { status.cPurchased0, status.cColor0, status.cLocked1, status.cLocked3, status.cColor3 });
        Assert.Equal(2, PPManager.instance.profileNumber);
        Assert.False(Find<LoginGUI>().enabled);
        Assert.Equal(1, Drawn("Play").alpha);
        Assert.True(Shows("Ana"));
        Assert.True(Shows("$10000"));
    }

    [Fact]
    public void PlayOpensTheModeSelect()
    {
        Login(1, "Ana");
        // The click plays guiSFX3 and locks the menu, so a second click does nothing. Stage 0
        // turns on between 0.5 s and 0.9 s, and an InitPanel SendMessage finds no receiver.
        Assert.True(Host.Click("Play"));
        Assert.Equal("guiSFX3", GameManager.instance.audio.clip.name);
        Assert.True(GameManager.instance.audio.isPlaying);
        Assert.False(Host.Click("Play"));
        Host.Run(0.5f);
        Assert.False(Find<SetupStager>().stages[0].activeSelf);
        Host.Run(0.4f);
        Assert.False(Shows("Play"));
        Assert.True(Find<SetupStager>().stages[0].activeSelf);
        Assert.Contains("SendMessage InitPanel has no receiver!", log.ToString());
    }

    [Fact]
    public void APanelOpensAfterItsDelayAndBackGivesTheMenuBack()
    {
        Login(1, "Ana");
        // Opening Credits blocks menu clicks. Its page and Back appear between 0.1 s and 0.16 s,
        // and Back needs one more step before clicks are allowed again.
        Assert.True(Host.Click("Credits"));
        Assert.False(Find<MainMenu>().canClick);
        Host.Run(0.1f);
        Assert.False(Shows("Back"));
        Host.Run(0.06f);
        Assert.True(Shows("Credits pageTX"));
        Assert.False(Host.Click("Play"));
        Assert.True(Host.Click("Back"));
        Host.Step();
        Assert.False(Shows("Back"));
        Assert.True(Find<MainMenu>().canClick);
    }

    [Fact]
    public void OptionsAreSavedByBack()
    {
        Login(1, "Ana");
        Host.Click("Options");
        Host.Run(0.2f);
        Assert.True(Host.Click("Shadows 1"));
        Assert.True(Host.Click("View 0"));
        Assert.True(Host.Click("Music 0"));
        Assert.True(Host.Click("Music 1"));
        Assert.True(Host.Click("Low Quality 0"));
        // Back applies low quality and saves Options1. Reloading that record sets pShadowQ to 2
        // again.
        Assert.True(Host.Click("Back"));
        Assert.True(GameManager.instance.lowQ);
        Assert.Equal("2\t0\t1\t2\t1\t0\t1\t1", Saved("Options1"));
        StatusManager.instance.pShadowQ = 0;
        PPManager.instance.OptionsToGame(1);
        Assert.Equal(2, StatusManager.instance.pShadowQ);
        Assert.True(Find<MainMenu>().canClick);
    }

    [Fact]
    public void SetupStagesStepAndPlayTheirSounds()
    {
        Host.LoadLevel(0);
        Host.Step();
        SetupStager setup = Find<SetupStager>();
        Assert.NotNull(GameObject.Find("Mirror Plane"));
        Assert.All(setup.stages, s => Assert.False(s.activeSelf));
        setup.InitStager();
        // NextStage hides both stages at once and shows the target within 0.3 s. PreviousStage
        // works the same way back.
        setup.StartCoroutine(setup.NextStage(1));
        Assert.False(setup.stages[0].activeSelf || setup.stages[1].activeSelf);
        Host.Run(0.3f);
        Assert.True(setup.stages[1].activeSelf);
        setup.StartCoroutine(setup.PreviousStage(0));
        Host.Run(0.3f);
        Assert.Equal(new[] { true, false }, new[] { setup.stages[0].activeSelf, setup.stages[1].activeSelf });
        // SetupSFX(2) plays setupSFX2 at full volume.
        setup.SetupSFX(2);
        Assert.Equal("setupSFX2", setup.audio.clip.name);
        Assert.Equal(1f, setup.audio.volume);
        Assert.True(setup.audio.isPlaying);
    }

    [Fact]
    public void LowQualityRemovesTheMirrorPlane()
    {
        Host.Load(() => Scenes.GM());
        // lowQ, set in the GM scene before level 0 loads, makes the setup scene drop its Mirror
        // Plane.
        GameManager.instance.lowQ = true;
        Host.LoadLevel(0);
        Host.Step();
        Assert.Null(GameObject.Find("Mirror Plane"));
    }

    [Fact]
    public void MoneyKeyBanksAndSaves()
    {
        Login(1, "Ana");
        // The key is pressed for one frame and GetKeyDown sees it the frame after, hence two
        // steps. The bank goes from 10000 to 310000, and both the profile and car 0's record are
        // saved.
        Host.Press("i");
        Host.Step(2);
        Assert.Equal(310000, StatusManager.instance.pBank);
        Assert.Equal("Ana\t310000\t0", Saved("Player1"));
        Assert.Equal("1\t0\t3\t0\t0\t1\t0\t0\t0\t0\t0\t0", Saved("Car0p1"));
        Assert.True(Shows("$310000"));
    }

    [Theory]
    [InlineData(0, 1, 15f, 1000f, 10, "challengeMusic")]
    [InlineData(1, 3, 5f, 2000f, 50, "mainMusic")]
    [InlineData(2, 2, 3f, 2500f, 50, "challengeMusic")]
    public void LevelQualitySetsTheTerrainAndMusic(int terrain, int mode, float pixelError, float treeDistance, int lodCount, string music)
    {
        // The hook sets terrain quality before the level loads. Each quality gives its own pixel
        // error, tree distance and LOD count, and no QualityManager is left afterwards.
        Level(mode, () => StatusManager.instance.pTerrainQ = terrain);
        Terrain active = Terrain.activeTerrain;
        Assert.Equal(new object[] { pixelError, treeDistance, lodCount }, new object[] { active.heightmapPixelError, active.treeDistance, active.treeMaximumFullLODCount });
        Assert.Equal(music, GameManager.instance.mainMusic.clip.name);
        Assert.Null(Find<QualityManager>());
    }
}
