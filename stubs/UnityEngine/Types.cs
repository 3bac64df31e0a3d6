// Stand-in for the Unity engine: value types, time, input, physics queries, player prefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1 / m) : zero; } }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    // Holds Euler angles in degrees.
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() { return string.Format("[{0} {1} {2} {3}]", x, y, width, height); }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) { t = Clamp(t, 0, 1); return a + (b - a) * t; }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static float Max(float a, float b) { return a > b ? a : b; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        /// <summary>
        /// The result can equal min but never max. Unity's float Range can also return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    // One frame is 0.02 s times timeScale.
    public static class Time
    {
        internal static double now;
        public static float time { get { return (float)now; } }
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1;
        internal static void Advance() { deltaTime = 0.02f * timeScale; now += deltaTime; }
        internal static void Reset() { now = 0; deltaTime = 0; timeScale = 1; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1024 by 768 in this stub. Unity instead reports the size of the actual window
        /// or screen.
        /// </summary>
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Errors go to the console exactly as Log messages do here. Unity records them as
        /// error-level entries.
        /// </summary>
        public static void LogError(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static bool isEditor { get { return false; } }
        public static string absoluteURL { get { return "file://" + AppContext.BaseDirectory; } }
        public static string srcValue { get { return "file://" + AppContext.BaseDirectory; } }
        public static void LoadLevel(int index) { Host.LoadLevel(index); }
    }

    // A text file of key, tab, type letter and value; written on each set.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(Path) ? File.ReadAllLines(Path).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
                return values;
            }
        }

        internal static void Reset() { values = null; }

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(Path, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out string v) && v.StartsWith("i") ? int.Parse(v.Substring(1)) : defaultValue;
        }

        public static string GetString(string key)
        {
            return Values.TryGetValue(key, out string v) && v.StartsWith("s") ? v.Substring(1) : "";
        }

        public static void SetInt(string key, int value) { Set(key, "i" + value); }
        public static void SetString(string key, string value) { Set(key, "s" + value); }
    }

    // GetKeyDown is true in the frame after the host presses a key; GetKey while it is held.
    public static class Input
    {
        internal static HashSet<string> pressed = new HashSet<string>(), held = new HashSet<string>(), down = new HashSet<string>();

        internal static void BeginFrame() { down = pressed; pressed = new HashSet<string>(); }
        internal static void Reset() { pressed.Clear(); held.Clear(); down.Clear(); }

        public static bool GetKeyDown(string name) { return down.Contains(name); }
        public static bool GetKey(string name) { return down.Contains(name) || held.Contains(name); }

        public static float GetAxis(string axisName)
        {
            string plus = axisName == "Vertical" ? "up" : "right", minus = axisName == "Vertical" ? "down" : "left";
            // The axis jumps straight to -1, 0 or 1 from the arrow keys, with no smoothing. Any
            // name other than Vertical reads left and right. Unity's keyboard axes ease toward
            // their target, and Unity throws for an axis name it has not set up.
            return (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        // A downward ray hits the active terrain's flat surface at its object's height.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            Terrain terrain = Terrain.activeTerrain;
            if (terrain == null || direction.y >= 0 || origin.y < terrain.transform.position.y) return false;
            hitInfo.point = new Vector3(origin.x, terrain.transform.position.y, origin.z);
            return true;
        }
    }

    public enum ForceMode { VelocityChange = 2 }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
