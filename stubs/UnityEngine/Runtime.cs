// Stand-in for the Unity engine: time, saved preferences, player settings, the log, coroutine waits and inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Game time: the frames' deltas scaled by timeScale.</summary>
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float timeScale = 1f;
        internal static int frameCount;

        internal static void Advance(float unscaledDeltaTime)
        {
            deltaTime = unscaledDeltaTime * timeScale;
            time += deltaTime;
            unscaledTime += unscaledDeltaTime;
            frameCount++;
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        /// <summary>Unity's player settings, which the host sets.</summary>
        public static string companyName = "", productName = "", bundleIdentifier = "";

        /// <summary>No browser or store here: the address is printed on a line of its own.</summary>
        public static void OpenURL(string url) => Console.WriteLine(url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    /// <summary>Waits in game time, so it stands still while timeScale is 0.</summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time) => seconds = time;
    }
}
