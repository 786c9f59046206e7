// Stand-in for Unity's engine (not Unity's code): time, input, saved settings, levels and the log.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float fixedDeltaTime => 0.02f;
        public static float deltaTime => fixedDeltaTime; // one fixed step a frame
        public static float time => Engine.frame * fixedDeltaTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum KeyCode { Space, X, Z }

    // The host sets the axes and the keys pressed for the next frame.
    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    // In memory.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void DeleteAll() => values.Clear();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.GetValueOrDefault(key) is int value ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => values.GetValueOrDefault(key) is float value ? value : defaultValue;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName => loadedLevel < 0 ? "" : Engine.levels[loadedLevel].name;

        // The level the host registered under that index or name is built at the end of the frame.
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
        public static void LoadLevel(string name) => LoadLevel(Engine.levels.FindIndex(level => level.name == name));
        public static void Quit() => Engine.quit = true;
    }

    public static class Resources
    {
        // Scene objects, inactive ones too.
        public static T[] FindObjectsOfTypeAll<T>() where T : Object =>
            Engine.objects.OfType<T>().Concat(Engine.objects.SelectMany(g => g.components).OfType<T>()).ToArray();
    }

    // Unity's log: standard error, not the screen.
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }
}
