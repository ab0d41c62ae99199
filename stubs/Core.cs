// Stand-in for the Unity engine, not the engine: its values and static services, with only the
// members the game's scripts call. There is no renderer and no physics dynamics.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;

        internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public Vector3 normalized => this * (1 / MathF.Sqrt(Dot(this, this)));
        public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt(Dot(a - b, a - b));
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color red => new Color { r = 1, a = 1 };
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape }

    /// <summary>Reads what the host holds (axes) and presses for this frame (buttons and keys).</summary>
    public static class Input
    {
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out var v) ? v : 0;
        public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0;
        public static bool GetButtonDown(string buttonName) => Engine.pressed.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => Engine.pressed.Contains(key.ToString());
        public static bool anyKey => Engine.pressed.Count > 0 || Engine.axes.Values.Any(v => v != 0);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        /// <summary>An int from min up to, not including, max.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest active collider, taken as a sphere of radius 0.5 round its object, that the ray meets within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var d = direction.normalized;
            foreach (var o in Engine.objects.Where(o => o.active))
            {
                var collider = o.GetComponent<Collider>();
                var toCentre = o.transform.position - origin;
                float along = Vector3.Dot(toCentre, d), miss = Vector3.Dot(toCentre, toCentre) - along * along;
                if (collider is null || miss > 0.25f) continue;
                float enter = along - MathF.Sqrt(0.25f - miss);
                // A ray that starts inside a collider does not meet it, as in the engine.
                if (enter < 0 || enter > maxDistance) continue;
                maxDistance = enter;
                hitInfo.collider = collider;
            }
            return !(hitInfo.collider is null);
        }
    }
}
