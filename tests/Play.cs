using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one static world: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts a scene of the example's afresh and clicks through the example's helper, as a player would.</summary>
    public static class Play
    {
        public const int Menu = 0, Game = 1, TestAds = 2;

        /// <summary>A fresh save with the chosen difficulty, a seeded Random, normal time, then the scene and its first frame.</summary>
        public static void Start(int scene, int difficulty = 0, int seed = 1, int frames = 1)
        {
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("SelectedDifficult", difficulty);
            UnityEngine.Random.InitState(seed);
            Time.timeScale = 1f;
            Scenes.Start(scene);
            Clicks.Wait(frames * Clicks.FrameTime);
        }

        /// <summary>Runs the typed lines and gives what they printed.</summary>
        public static string Click(params string[] lines) => Output(() =>
        {
            foreach (var line in lines) Clicks.Run(line);
        });

        public static string Output(Action action)
        {
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        public static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

        /// <summary>The active object of that name, or null.</summary>
        public static GameObject Named(string name) => Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().FirstOrDefault(t => t.name == name)?.gameObject;

        public static string Text(string name) => Named(name).GetComponent<UnityEngine.UI.Text>().text;

        public static bool Shown(string name) => Named(name) != null;

        /// <summary>Runs frames until the condition holds, at most the given seconds; says whether it came.</summary>
        public static bool Until(Func<bool> condition, float seconds = 30f)
        {
            for (float t = 0f; t < seconds; t += Clicks.FrameTime)
            {
                if (condition()) return true;
                Clicks.Frame();
            }
            return condition();
        }
    }
}
