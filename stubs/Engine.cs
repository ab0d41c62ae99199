// Stand-in for the Unity engine, not the engine: the frame loop that calls the scripts, and what a
// host drives it with (build a scene, hold an axis, press a button, report contacts, run frames).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Set by the host: makes the objects of the scene with this build index.</summary>
        public static Action<int> buildScene;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(GameObject obj, double due)> doomed = new List<(GameObject, double)>();
        static readonly List<(GameObject a, GameObject b)> contacts = new List<(GameObject, GameObject)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> pressed = new HashSet<string>();
        internal static int? sceneToLoad;
        static double time;
        static int frame;

        /// <summary>Drops every object, coroutine, contact and input, for a fresh start.</summary>
        public static void Reset()
        {
            objects.Clear(); routines.Clear(); doomed.Clear(); contacts.Clear(); axes.Clear(); pressed.Clear();
            sceneToLoad = null;
            Time.timeScale = 1;
            time = 0;
            frame = 0;
        }

        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void Press(string name) => pressed.Add(name);

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        // One frame of 1/60 s of game time, times Time.timeScale.
        static void Frame()
        {
            frame++;
            Time.deltaTime = Time.timeScale / 60f;
            time += Time.deltaTime;
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                foreach (var o in objects.Where(o => !Kept(o)).ToList()) Destroy(o);
                buildScene(index);
            }
            foreach (var b in Behaviours()) if (!b.awoken && Live(b)) { b.awoken = true; Send(b, "Awake"); }
            foreach (var b in Behaviours()) if (b.awoken && !b.started && b.enabled && Live(b)) { b.started = true; Send(b, "Start"); }
            if (Time.timeScale > 0)
            {
                Call("FixedUpdate");
                foreach (var (a, b) in contacts.ToList()) Contact(a, b, "OnCollisionStay");
            }
            Call("Update");
            foreach (var r in routines.ToList())
                if (!r.done && r.frame < frame && Ready(r) && !Step(r)) r.done = true;
            routines.RemoveAll(r => r.done);
            foreach (var d in doomed.Where(d => time >= d.due - 1e-6).ToList()) { doomed.Remove(d); Destroy(d.obj); }
            pressed.Clear();
        }

        /// <summary>The host reports that two objects met: triggers enter, or a collision starts and stays.</summary>
        public static void Touch(GameObject a, GameObject b)
        {
            if (a.GetComponent<Collider>().isTrigger || b.GetComponent<Collider>().isTrigger)
            {
                Contact(a, b, "OnTriggerEnter");
                return;
            }
            contacts.Add((a, b));
            Contact(a, b, "OnCollisionEnter");
        }

        /// <summary>The host reports that two colliding objects parted.</summary>
        public static void Part(GameObject a, GameObject b)
        {
            if (contacts.RemoveAll(c => c == (a, b) || c == (b, a)) > 0) Contact(a, b, "OnCollisionExit");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var r = new Coroutine { owner = owner, routine = routine };
            if (Step(r)) routines.Add(r);
            return r;
        }

        internal static void StopCoroutines(GameObject o) => routines.ForEach(r => r.done |= r.owner.gameObject == o);

        internal static void Destroy(GameObject o)
        {
            if (o is null || o.destroyed) return;
            foreach (var child in objects.Where(c => c.transform.parent?.gameObject == o).ToList()) Destroy(child);
            StopCoroutines(o);
            contacts.RemoveAll(c => c.a == o || c.b == o);
            objects.Remove(o);
            o.destroyed = true;
        }

        internal static void DestroyLater(GameObject o, float seconds) => doomed.Add((o, time + seconds));

        static bool Kept(GameObject o) => o.kept || o.transform.parent != null && Kept(o.transform.parent.gameObject);
        static bool Live(Component c) => c.gameObject.active && !c.gameObject.destroyed;
        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        // A per-frame message to the enabled, started behaviours of active objects.
        static void Call(string message)
        {
            foreach (var b in Behaviours()) if (b.started && b.enabled && Live(b)) Send(b, message);
        }

        // Runs a coroutine up to its next yield; false once it has ended.
        static bool Step(Coroutine r)
        {
            if (!r.routine.MoveNext()) return false;
            r.wait = r.routine.Current;
            r.due = time + (r.wait is WaitForSeconds w ? w.seconds : 0);
            r.frame = frame;
            return true;
        }

        static bool Ready(Coroutine r) => r.wait is WaitUntil u ? u.predicate() : time >= r.due - 1e-6;

        // Each side hears of the other: its collider for a trigger, else a Collision naming it.
        static void Contact(GameObject a, GameObject b, string message)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                object arg = message == "OnTriggerEnter" ? other.GetComponent<Collider>() : new Collision { gameObject = other };
                foreach (var s in self.GetComponents<MonoBehaviour>()) if (Live(s)) Send(s, message, arg);
            }
        }

        // Messages are the scripts' own methods, called by name; what a script throws is not caught.
        static void Send(MonoBehaviour b, string message, object arg = null)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { arg }, null);
        }
    }
}
