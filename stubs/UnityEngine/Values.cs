// Stand-in for the Unity engine, which can't be had here: its values and static services, with only
// the members that the game's scripts, the example and the tests call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public Vector3 normalized {
            get {
                float length = Distance(this, new Vector3());
                return length > 1e-5f ? this * (1 / length) : new Vector3();
            }
        }

        public static float Distance(Vector3 a, Vector3 b) {
            Vector3 d = a - b;
            return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d) {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public override string ToString() {
            return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
        public static Color blue { get { return new Color(0, 0, 1, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
    }

    public enum PrimitiveType { Sphere, Cube }

    public enum TextAnchor { MiddleCenter }

    public enum CursorLockMode { None, Locked }

    public static class Mathf
    {
        public static int Abs(int value) {
            return Math.Abs(value);
        }

        public static int Min(int a, int b) {
            return Math.Min(a, b);
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Prints the message on standard output, where the host's console shows it.
        /// </summary>
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Seconds that a frame lasts; the host sets it.
        /// </summary>
        public static float deltaTime;
    }

    /// <summary>
    /// Keys and buttons are down only in the frame in which the host presses them.
    /// </summary>
    public static class Input
    {
        internal static HashSet<string> keysDown = new HashSet<string>();
        internal static HashSet<int> buttonsDown = new HashSet<int>();

        public static bool GetKeyDown(string name) {
            return keysDown.Contains(name);
        }

        public static bool GetMouseButtonDown(int button) {
            return buttonsDown.Contains(button);
        }
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    /// <summary>
    /// Records what the scripts ask for, so that the host can load the scene or end.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// The scene asked for last, or null.
        /// </summary>
        public static int? levelAsked;
        public static bool quitAsked;

        public static void LoadLevel(int index) {
            levelAsked = index;
        }

        public static void Quit() {
            quitAsked = true;
        }
    }
}
