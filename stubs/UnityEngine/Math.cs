// Stand-in for the Unity engine (UnityEngine): vectors, rotation, Mathf, Random, Time, Color,
// AnimationCurve and the Transform. Not Unity; only what the game calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 left { get { return new Vector2(-1, 0); } }
        public static Vector2 right { get { return new Vector2(1, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator *(float d, Vector2 a) { return a * d; }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override bool Equals(object o) { return o is Vector2 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
        public override string ToString() { return string.Format("({0:F2}, {1:F2})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { return Normalize(this); } }

        public static Vector3 Normalize(Vector3 v)
        {
            float m = v.magnitude;
            return m > 1e-5f ? v / m : zero;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * Mathf.Clamp(t, 0, 1);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
        public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    /// <summary>
    /// Holds only the Euler angles it was built from, unwrapped, with no x, y, z, w components or
    /// rotation math, unlike Unity's four-component quaternion.
    /// </summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
        public static float Abs(float v) { return Math.Abs(v); }
        public static float Round(float v) { return (float)Math.Round(v); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max > min ? rng.Next(min, max) : min; }
        public static float Range(float min, float max) { return min + rng.Next(0, 1000001) / 1000000f * (max - min); }
    }

    /// <summary>A frame lasts 1/60 s of unscaled time.</summary>
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float time;
        public static int frameCount;
        public static float unscaledDeltaTime { get { return 1f / 60; } }
        /// <summary>
        /// Counts frames at 60 per second rather than reading a wall clock as Unity does, so it
        /// stands still while frameCount does.
        /// </summary>
        public static float realtimeSinceStartup { get { return frameCount / 60f; } }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() { return string.Format("RGBA({0}, {1}, {2}, {3})", r, g, b, a); }
    }

    public class AnimationCurve
    {
        Func<float, float> shape;

        public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
        {
            return new AnimationCurve { shape = t => v0 + (v1 - v0) * Mathf.Clamp((t - t0) / (t1 - t0), 0, 1) };
        }

        public static AnimationCurve EaseInOut(float t0, float v0, float t1, float v1)
        {
            return new AnimationCurve
            {
                shape = t =>
                {
                    float s = Mathf.Clamp((t - t0) / (t1 - t0), 0, 1);
                    return v0 + (v1 - v0) * s * s * (3 - 2 * s);
                }
            };
        }

        public float Evaluate(float time) { return shape(time); }
    }

    public class Transform : Component
    {
        Vector3 local;
        Vector3 euler;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Children's positions and TransformPoint ignore localScale here, unlike Unity.
        /// </summary>
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Adds the parent's position only, ignoring the parent's rotation and scale, which
            // Unity applies to the local position.
            get { return ReferenceEquals(parentTransform, null) ? local : parentTransform.position + local; }
            set { local = ReferenceEquals(parentTransform, null) ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
            }
        }

        /// <summary>Each angle is kept in [0, 360).</summary>
        public Vector3 eulerAngles
        {
            // Returns exactly the wrapped angles last set, with no parent rotation added; Unity
            // derives world angles from a quaternion, so they may read back differently from what
            // was set.
            get { return euler; }
            set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(euler.x, euler.y, euler.z); }
            set { eulerAngles = value.eulerAngles; }
        }

        static float Wrap(float angle)
        {
            angle %= 360;
            return angle < 0 ? angle + 360 : angle;
        }

        public void Translate(Vector3 translation) { position += translation; }
        /// <summary>
        /// Offsets by position alone, without the rotation or scale that Unity's TransformPoint and
        /// InverseTransformPoint both apply.
        /// </summary>
        public Vector3 TransformPoint(Vector3 point) { return position + point; }
        public Vector3 InverseTransformPoint(Vector3 point) { return point - position; }
    }
}
