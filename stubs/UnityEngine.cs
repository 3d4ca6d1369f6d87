// A plain stand-in for the Unity engine, which this machine lacks: only the UnityEngine members that
// the scripts in src/ call, plus Engine, the frame loop that the host program (example/) drives.
// There is no rendering and no transform hierarchy: positions are world positions and a parent is
// only a reference.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => MathF.Sqrt(x * x + y * y);
        public Vector2 normalized => magnitude > 1e-5f ? new Vector2(x / magnitude, y / magnitude) : new Vector2(0, 0);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public static float Pow(float f, float p) => MathF.Pow(f, p);
        public static float Min(float a, float b) => MathF.Min(a, b);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Time
    {
        public static float deltaTime => 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
    }

    public static class Screen
    {
        public static int width => 800;
        public static int height => 600;
    }

    /// <summary>An orthographic camera at the origin, 10 world units high.</summary>
    public class Camera
    {
        public static Camera main { get; } = new Camera();
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 10f / Screen.height;
            return new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { A, S, D, F, LeftShift }
    public enum Space { World }
    public struct Touch { public Vector2 position; }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), before = held;
        static Vector2[] touches = new Vector2[0];
        static bool mouseHeld;
        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => touches.Length;

        /// <summary>Host side: the keys (by name), mouse button (null when up) and touches of the next frame.</summary>
        public static void Feed(IEnumerable<string> keys, Vector3? mouse, IEnumerable<Vector2> touchesNow)
        {
            before = held;
            held = new HashSet<string>(keys, StringComparer.OrdinalIgnoreCase);
            mouseHeld = mouse.HasValue;
            mousePosition = mouse ?? mousePosition;
            touches = touchesNow.ToArray();
        }
        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKey(KeyCode key) => GetKey(key.ToString());
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !before.Contains(key.ToString());
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static Touch GetTouch(int index) => new Touch { position = touches[index] };
        internal static void Reset() { held = before = new HashSet<string>(); touches = new Vector2[0]; mouseHeld = false; }
    }

    public class GameObject
    {
        readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public GameObject() { AddComponent<Transform>(); }

        /// <summary>A Transform added (such as a RectTransform) takes the place of the one there.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            if (c is Transform t) { components.Remove(transform); transform = t; }
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        Vector3 euler;
        public Vector3 position;
        public Transform parent;
        /// <summary>Each angle is kept in 0..360, as the engine reports it.</summary>
        public Vector3 localEulerAngles
        {
            get => euler;
            set => euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }
        public void Rotate(float x, float y, float z) => localEulerAngles = new Vector3(euler.x + x, euler.y + y, euler.z + z);
        public void Translate(Vector3 t, Space relativeTo) => position = new Vector3(position.x + t.x, position.y + t.y, position.z + t.z);
        static float Wrap(float angle) => (angle % 360 + 360) % 360;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    /// <summary>Not a Unity API: the engine's frame loop, driven by the host program.</summary>
    public static class Engine
    {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        /// <summary>Drops every behaviour and the frame rate and input, for a fresh scene.</summary>
        public static void Reset()
        {
            behaviours.Clear();
            Application.targetFrameRate = -1;
            Input.Reset();
        }

        /// <summary>One frame: Start once on each new behaviour, then Update on every one, in the order added.</summary>
        public static void Frame()
        {
            var now = behaviours.ToList();
            foreach (var b in now.Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in now)
                Call(b, "Update");
        }

        static void Call(MonoBehaviour b, string name) =>
            b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
    }
}
