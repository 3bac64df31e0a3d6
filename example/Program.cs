// The start: loads the title (or, with "level N", GM in game mode N and then the level) and
// runs the commands read from standard input, one a line.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        if (args.Length == 2 && args[0] == "level")
        {
            Host.Load(() => Scenes.GM());
            GameManager.instance.gameMode = int.Parse(args[1]);
            Host.LoadLevel(1);
        }
        else Host.LoadLevel(0);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "wait": Host.Run(float.Parse(rest)); break;
                case "key": Host.Press(rest); Host.Step(); break;
                case "hold":
                    string[] hold = rest.Split(' ');
                    Host.Hold(hold[0]);
                    Host.Run(float.Parse(hold[1]));
                    Host.Release(hold[0]);
                    break;
                case "click":
                    if (!Host.Click(rest)) Console.WriteLine("no button " + rest);
                    Host.Step();
                    break;
                case "type": Host.Type(rest); break;
                case "touch": Touch(rest); break;
                case "show": Show(); break;
                case "": break;
                default: Console.WriteLine("unknown command " + words[0]); break;
            }
        }
    }

    // The player car touches the object of that name (or its copy, "NAME(Clone)").
    static void Touch(string name)
    {
        GameObject target = GameObject.Find(name) ?? GameObject.Find(name + "(Clone)");
        GameObject car = GameObject.Find("PlayerCar");
        if (target == null || car == null) { Console.WriteLine("nothing to touch: " + name); return; }
        Host.Trigger(target, car.GetComponent<Collider>());
        Host.Step();
    }

    // Prints what the screen holds: GUI textures and texts, what the world shows, the sound
    // playing, and the last frame's GUI calls from back to front.
    static void Show()
    {
        Console.WriteLine("--- time {0:F2} s, level {1}, time scale {2}", Time.time, Host.loadedLevel, Time.timeScale);
        foreach (GUITexture t in Host.Components<GUITexture>().Where(t => t.enabled))
            Console.WriteLine("texture {0} alpha {1:F2}", t.name, t.color.a);
        foreach (GUIText t in Host.Components<GUIText>().Where(t => t.enabled && t.text != ""))
            Console.WriteLine("text {0}: {1}", t.name, t.text);
        var seen = Host.Components<Renderer>().Where(r => r.enabled && !(r is ParticleRenderer)).GroupBy(r => r.name);
        Console.WriteLine("seen: " + string.Join(", ", seen.Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key)));
        foreach (AudioSource a in Host.Components<AudioSource>().Where(a => a.isPlaying))
            Console.WriteLine("playing {0} on {1}", a.clip.name, a.name);
        foreach (GUIRecord r in GUI.record.OrderByDescending(r => r.depth))
            Console.WriteLine("gui " + r);
    }
}
