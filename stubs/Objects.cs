// Stand-in for the Unity engine, not the engine: its objects and components, with only the members
// the game's scripts call and the few a host needs. Engine.cs runs them as the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal virtual GameObject owner => null;

        // As in the engine, a destroyed object compares equal to null.
        static bool Alive(Object o) => !(o is null) && !o.owner.destroyed;
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        // A component stands for its GameObject here.
        public static void Destroy(Object obj) => Engine.Destroy(obj?.owner);
        public static void Destroy(Object obj, float t) => Engine.DestroyLater(obj?.owner, t);
        public static void DontDestroyOnLoad(Object target) => target.owner.kept = true;

        // For a host: the components of type T on active objects, in the order the objects were made.
        public static T[] FindObjectsOfType<T>() => Engine.objects.Where(o => o.active).SelectMany(o => o.GetComponents<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();
        internal bool active = true, destroyed, kept;
        internal override GameObject owner => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public void SetActive(bool value)
        {
            active = value;
            if (!value) Engine.StopCoroutines(this);
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.objects.Find(o => o.active && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override GameObject owner => gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => routine.done = true;
        public void StopCoroutine(IEnumerator routine) => Engine.routines.ForEach(r => r.done |= r.owner == this && r.routine == routine);
    }

    /// <summary>No rotation is modelled: up and right are the world's axes, and Translate moves in world space.</summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;
        public Vector3 up => Vector3.up;
        public Vector3 right => Vector3.right;
        public void Translate(Vector3 translation) => position += translation;
        public Vector3 TransformDirection(Vector3 direction) => direction;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider { }

    public class BoxCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public enum RigidbodyConstraints { None }

    /// <summary>Holds the flags the scripts set; nothing is simulated.</summary>
    public class Rigidbody : Component
    {
        public bool useGravity = true, isKinematic;
        public RigidbodyConstraints constraints;
    }

    /// <summary>Plays nothing: it keeps whether it plays, so that a host can tell what would be heard.</summary>
    public class AudioSource : Behaviour
    {
        public bool mute;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Canvas : Behaviour { }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal double due;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;
    }
}
