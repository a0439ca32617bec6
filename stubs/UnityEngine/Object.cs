// Stand-in for the Unity engine: objects, game objects and components, with Unity's null rule for destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object obj) => obj != null;

        public override bool Equals(object other) => other is Object obj ? this == obj : other == null && destroyed;

        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Engine.Instantiate(original, position, rotation);

        /// <summary>
        /// Only components are searched, so asking for GameObject gives null here, while Unity can
        /// return a game object.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectsOfType(typeof(T)).FirstOrDefault();

        /// <summary>The components of that type on the scene's active objects, in the order they were made.</summary>
        public static Object[] FindObjectsOfType(Type type) =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray<Object>();

        public static void DontDestroyOnLoad(Object target)
        {
            var t = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, kept;

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.Add(this);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => inScene && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        /// <summary>
        /// An undefined tag only gives false here. Unity also logs an error that the tag is not
        /// defined.
        /// </summary>
        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>This object's and its active children's components, as Unity gives them without includeInactive.</summary>
        public T[] GetComponentsInChildren<T>() => Tree(true).SelectMany(g => g.components.OfType<T>()).ToArray();

        public T AddComponent<T>() where T : Component => (T)Engine.AddComponent(this, typeof(T));

        internal IEnumerable<GameObject> Tree(bool activeOnly)
        {
            yield return this;
            foreach (var child in transform.children.ToList())
                if (!activeOnly || child.gameObject.activeSelf)
                    foreach (var g in child.gameObject.Tree(activeOnly)) yield return g;
        }
    }

    public class Component : Object
    {
        internal bool awoken, enabledSent, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        public T GetComponentInParent<T>()
        {
            // Parents are searched whatever their active state, while Unity's GetComponentInParent
            // without includeInactive passes over inactive objects.
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set { isEnabled = value; Engine.Refresh(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// This returns nothing, while Unity's StartCoroutine returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopAllCoroutines() => Engine.StopCoroutines(this);
    }

    /// <summary>Position and rotation kept relative to the parent, so children move with it.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // No scale is kept, so world position is the parent's position plus its rotated
            // offset, without the parent scale that Unity would apply.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 up => rotation * Vector3.up;

        /// <summary>Keeps the world position and rotation, as Unity's SetParent does by default.</summary>
        public void SetParent(Transform newParent)
        {
            var pos = position;
            var rot = rotation;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = pos;
            rotation = rot;
            Engine.Refresh(gameObject);
        }

        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }
}
