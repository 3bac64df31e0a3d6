using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh engine with the example's scenes and its own PlayerPrefs file; no
// script may have thrown when it ends.
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        Host.Reset();
        Time.timeScale = 1;
        Scenes.Register();
        Console.SetOut(log);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
        Assert.Empty(Host.Errors);
    }

    protected static T Find<T>() where T : Component { return (T)UnityEngine.Object.FindObjectOfType(typeof(T)); }
    protected static bool Shows(string text) { return GUI.record.Any(r => r.text == text); }
    protected static GUIRecord Drawn(string text) { return GUI.record.First(r => r.text == text); }
    protected static string Saved(string key) { return PPL.UndoString(PlayerPrefs.GetString(key)); }
    protected static string Low() { return GameObject.Find("/GM/GUI Texts/C-LowMessage").GetComponent<GUIText>().text; }
    protected static string Centre() { return GameObject.Find("/GM/GUI Texts/A-CenterMessageO").GetComponent<GUIText>().text; }

    // GM in a game mode, then the level, as the start command does.
    protected static void Level(int mode, Action before = null)
    {
        Host.Load(() => Scenes.GM());
        GameManager.instance.gameMode = mode;
        before?.Invoke();
        Host.LoadLevel(1);
    }

    // The title past its splash, then behind the portal check: the login opened as a test does.
    protected static LoginGUI OpenLogin()
    {
        Host.LoadLevel(0);
        Host.Run(10.5f);
        LoginGUI login = Find<LoginGUI>();
        login.enabled = true;
        login.InitLogin();
        return login;
    }

    protected static void Login(int profile, string name)
    {
        OpenLogin();
        Host.Type(name);
        Assert.True(Host.Click("Profile " + profile));
        Host.Run(1);
    }

    protected static void Touch(string name)
    {
        Host.Trigger(GameObject.Find(name), GameObject.Find("PlayerCar").GetComponent<Collider>());
        Host.Step();
    }

    protected static Texture2D Tex(string name) { return new Texture2D(256, 64) { name = name }; }
}
