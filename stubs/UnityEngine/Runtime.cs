// Stand-in for the Unity engine (not the engine): time, input, saved values and the application,
// with only the members the game's scripts call. The host sets time and input (see Host).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time => (float)Engine.time;
    }

    public enum KeyCode
    {
        E,
        F,
        Escape,
        LeftShift,
        LeftControl,
        Mouse0
    }

    /// <summary>
    /// A key pressed since the last frame is down for this frame, a key released is up; the
    /// string names "e" and "f" are the keys E and F.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode> { ["Fire1"] = KeyCode.Mouse0 };

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));
        public static bool GetButtonDown(string name) => buttons.TryGetValue(name, out KeyCode key) && GetKeyDown(key);
        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
    }

    /// <summary>
    /// Saved values, kept across scene loads; an unset key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.quit = true;
            Engine.Write("game quit");
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }
}
