// Stand-in for the Unity engine (UnityEngine), not the engine: the value types, time and input that
// the game's scripts use.
using System.Collections.Generic;
using Num = System.Numerics;

namespace UnityEngine
{
    /// <summary>
    /// A point or direction in space.
    /// </summary>
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        /// <summary>
        /// A vector of the three values.
        /// </summary>
        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 right
        {
            get { return new Vector3(1, 0, 0); }
        }

        public float magnitude
        {
            get { return (float)System.Math.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized
        {
            get { return this * (1 / magnitude); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return a + -b;
        }

        public static Vector3 operator -(Vector3 a)
        {
            return a * -1;
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator *(float d, Vector3 a)
        {
            return a * d;
        }

        /// <summary>
        /// The vector as the engine prints it, with two decimals.
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>
    /// A rotation.
    /// </summary>
    public struct Quaternion
    {
        internal Num.Quaternion q;

        public static Quaternion identity
        {
            get { return new Quaternion { q = Num.Quaternion.Identity }; }
        }

        /// <summary>
        /// The rotation by z degrees about Z, then x about X, then y about Y.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            const float radians = (float)(System.Math.PI / 180);
            return new Quaternion { q = Num.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians) };
        }
    }

    /// <summary>
    /// Whether a move is along an object's own axes or the world's.
    /// </summary>
    public enum Space
    {
        World,
        Self
    }

    /// <summary>
    /// Number helpers.
    /// </summary>
    public static class Mathf
    {
        /// <summary>
        /// The nearest whole number, halves to even.
        /// </summary>
        public static int RoundToInt(float f)
        {
            return (int)System.Math.Round(f);
        }

        /// <summary>
        /// The value kept between min and max.
        /// </summary>
        public static float Clamp(float value, float min, float max)
        {
            return System.Math.Clamp(value, min, max);
        }
    }

    /// <summary>
    /// Random numbers.
    /// </summary>
    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>
        /// A whole number from min up to, and not including, max.
        /// </summary>
        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    /// <summary>
    /// Game time: one fixed step a frame.
    /// </summary>
    public static class Time
    {
        public const float deltaTime = 0.02f;
    }

    /// <summary>
    /// The keys the scripts read.
    /// </summary>
    public enum KeyCode
    {
        None,
        Space
    }

    /// <summary>
    /// The player's input, set by the host for one frame at a time.
    /// </summary>
    public static class Input
    {
        public static KeyCode keyDown;
        public static int mouseButtonDown = -1;
        public static int mouseButtonUp = -1;
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// Whether the key went down this frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }

        /// <summary>
        /// Whether the mouse button went down this frame.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == mouseButtonDown;
        }

        /// <summary>
        /// Whether the mouse button went up this frame.
        /// </summary>
        public static bool GetMouseButtonUp(int button)
        {
            return button == mouseButtonUp;
        }

        /// <summary>
        /// The axis' movement this frame.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        /// <summary>
        /// Ends the frame's input.
        /// </summary>
        internal static void Clear()
        {
            keyDown = KeyCode.None;
            mouseButtonDown = -1;
            mouseButtonUp = -1;
            axes.Clear();
        }
    }
}
