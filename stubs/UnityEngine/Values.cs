// Stand-in for the Unity engine's value types and static services (vectors, colours, maths, random, log, time, input).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y)
        {
            this.x = x;
            this.y = y;
            z = 0;
        }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b) : this(r, g, b, 1f)
        {
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static int Abs(int i) => Math.Abs(i);
        public static float Max(float a, float b) => Math.Max(a, b);
        public static int Min(int a, int b) => Math.Min(a, b);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
    }

    public static class Random
    {
        static readonly System.Random s_random = new System.Random();

        /// <summary>
        /// The maximum is excluded, as the engine's int form does.
        /// </summary>
        public static int Range(int min, int max) => max <= min ? min : s_random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class Time
    {
        /// <summary>
        /// A writable field here, set by EngineLoop.Frame, unlike Unity's read-only Time.deltaTime.
        /// </summary>
        public static float deltaTime;
    }

    public static class Application
    {
        /// <summary>
        /// Only stored here and nothing caps the frame rate; it also starts at 60, unlike Unity,
        /// where it defaults to -1.
        /// </summary>
        public static int targetFrameRate = 60;
    }

    public enum KeyCode
    {
        UpArrow,
        DownArrow
    }

    public enum ForceMode
    {
        Acceleration
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();

        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => s_held.Contains(key);

        /// <summary>
        /// What the keyboard would tell the engine: holds or releases a key.
        /// </summary>
        public static void SetKey(KeyCode key, bool held)
        {
            if (held)
            {
                s_held.Add(key);
            }
            else
            {
                s_held.Remove(key);
            }
        }
    }

    public static class Shader
    {
        static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();

        public static int PropertyToID(string name)
        {
            if (!s_ids.TryGetValue(name, out int id))
            {
                id = s_ids.Count + 1;
                s_ids[name] = id;
            }
            return id;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is dropped and nothing reads this attribute, unlike Unity, which adds the
        /// required component when the class is added to an object.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }
}
