// Stand-in for the Unity engine: the built-in components, UI, navigation and scene loading that the scripts use; art and sound are blank.
using System;

namespace UnityEngine
{
    public class Mesh : Object
    {
    }

    public class Material : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        /// <summary>A silent clip of that name.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class MeshRenderer : Behaviour
    {
        public Material[] materials;
    }

    public class Camera : Behaviour
    {
    }

    /// <summary>There is no animation to play.</summary>
    public class Animator : Behaviour
    {
        public void SetFloat(string name, float value)
        {
        }

        public void SetTrigger(string name)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Rigidbody : Component
    {
        /// <summary>Units a second, and radians a second around each axis.</summary>
        public Vector3 velocity, angularVelocity;
    }

    /// <summary>A sphere around its object's position.</summary>
    public class Collider : Component
    {
        public float radius = 0.5f;

        internal bool Overlaps(Collider other) => Vector3.Distance(transform.position, other.transform.position) < radius + other.radius;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight to its destination at speed in game time, with no obstacles.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        private Vector3 destination;
        private bool stopped;

        public bool hasPath { get; private set; }

        public Vector3 velocity { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void Stop()
        {
            stopped = true;
            velocity = Vector3.zero;
        }

        public void Resume() => stopped = false;

        internal void Move(float dt)
        {
            if (!hasPath || stopped) return;
            var way = destination - transform.position;
            transform.position += way.normalized * Math.Min(speed * dt, way.magnitude);
            velocity = way.normalized * speed;
            if (Vector3.Distance(destination, transform.position) <= stoppingDistance)
            {
                hasPath = false;
                velocity = Vector3.zero;
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public readonly int buildIndex;

        internal Scene(int buildIndex) => this.buildIndex = buildIndex;
    }

    /// <summary>Loads take effect at the end of the frame, from the build list that the host sets.</summary>
    public static class SceneManager
    {
        /// <summary>Unity's build settings: each scene's name and the code that builds it.</summary>
        public static (string name, Action build)[] buildSettings = { };

        internal static int active;

        public static int sceneCountInBuildSettings => buildSettings.Length;

        public static Scene GetActiveScene() => new Scene(active);

        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;

        public static void LoadSceneAsync(int sceneBuildIndex) => LoadScene(sceneBuildIndex);

        public static void LoadSceneAsync(string sceneName) => LoadScene(Array.FindIndex(buildSettings, s => s.name == sceneName));
    }
}
