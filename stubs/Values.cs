// A stand-in for the Unity engine, not the engine: the value types and static helpers that the game's
// scripts call. Rotations are about z alone, as a 2D game needs.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Mimics Unity's vector, rotation and helper types for the game's scripts. Unity's vector ==
    /// counts vectors as equal when their difference is below a tiny epsilon, but == here compares
    /// components exactly.
    /// </summary>
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
        public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override bool Equals(object obj) => obj is Vector2 v && v == this;
        public override int GetHashCode() => (x, y).GetHashCode();
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object obj) => obj is Vector3 v && v == this;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public override string ToString() => $"({x}, {y}, {z})";

        /// <summary>Moves at most maxDistanceDelta towards target, landing on it exactly.</summary>
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 way = target - current;
            float distance = way.magnitude;
            return distance <= maxDistanceDelta || distance == 0 ? target : current + way * (maxDistanceDelta / distance);
        }
    }

    /// <summary>A rotation about z only.</summary>
    public struct Quaternion
    {
        float z;
        /// <summary>
        /// Euler ignores x and y and keeps only z, wrapped into [0, 360). Unity builds a full 3D
        /// rotation from all three.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { z = (z % 360 + 360) % 360 };
        public Vector3 eulerAngles => new Vector3(0, 0, z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float a = q.z * Mathf.PI / 180, cos = MathF.Cos(a), sin = MathF.Sin(a);
            return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
        }
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public static float Abs(float f) => MathF.Abs(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Sin(float f) => MathF.Sin(f);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
        public static float Min(float a, float b) => MathF.Min(a, b);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
        public static Color white => new Color(1, 1, 1);
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Random
    {
        static readonly System.Random generator = new System.Random();
        /// <summary>Leaves out the upper bound.</summary>
        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>One frame is 0.02 s of real time, scaled.</summary>
        public static float deltaTime => Engine.FrameTime * timeScale;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Set by Quit; the host ends its loop on it. The process goes on.</summary>
        public static bool QuitRequested;
        public static void Quit() => QuitRequested = true;
    }

    public static class Resources
    {
        /// <summary>Inactive objects of the loaded scene too.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Component => Engine.Find<T>(false).ToArray();
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped. Unity's RangeAttribute keeps them in its min and max fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute { }
}
