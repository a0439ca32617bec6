// Stand-in for the Unity engine: vectors, rotations (left-handed, y up, degrees) and its random numbers.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
    }

    /// <summary>
    /// Vector3 has no == or != here. Unity defines both and treats vectors closer than about 1e-5
    /// as equal.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public static Vector3 left => new Vector3(-1f, 0f, 0f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);

        public float sqrMagnitude => x * x + y * y + z * z;
        public float magnitude => (float)Math.Sqrt(sqrMagnitude);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;

        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

        internal static Vector3 Cross(Vector3 a, Vector3 b) =>
            new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

        /// <summary>Turns z degrees around z, then x around x, then y around y, as Unity does.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1f, 0f, 0f)) * AngleAxis(z, Vector3.forward);

        private static Quaternion AngleAxis(float degrees, Vector3 axis)
        {
            double half = degrees * Math.PI / 360.0;
            var v = axis * (float)Math.Sin(half);
            return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
        }

        internal static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

        /// <summary>The rotation whose forward is the given direction and whose up stays as near world up as it can.</summary>
        public static Quaternion LookRotation(Vector3 forward)
        {
            var f = forward.normalized;
            if (f.sqrMagnitude == 0f) return identity;
            var r = Vector3.Cross(Vector3.up, f).normalized;
            if (r.sqrMagnitude == 0f) r = new Vector3(1f, 0f, 0f);
            var u = Vector3.Cross(f, r);
            float trace = r.x + u.y + f.z, s;
            if (trace > 0f)
            {
                s = (float)Math.Sqrt(trace + 1f) * 2f;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4f);
            }
            if (r.x > u.y && r.x > f.z)
            {
                s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
                return new Quaternion(s / 4f, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
                return new Quaternion((u.x + r.y) / s, s / 4f, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            s = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
            return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4f, (r.y - u.x) / s);
        }

        /// <summary>Spherical interpolation along the shorter arc, t clamped to 0..1.</summary>
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0f ? -1f : 1f;
            dot *= sign;
            double wa = 1.0 - t, wb = t;
            if (dot < 0.9995f)
            {
                double angle = Math.Acos(dot), sin = Math.Sin(angle);
                wa = Math.Sin((1.0 - t) * angle) / sin;
                wb = Math.Sin(t * angle) / sin;
            }
            wb *= sign;
            var q = new Quaternion((float)(wa * a.x + wb * b.x), (float)(wa * a.y + wb * b.y), (float)(wa * a.z + wb * b.z), (float)(wa * a.w + wb * b.w));
            float length = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / length, q.y / length, q.z / length, q.w / length);
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var u = new Vector3(q.x, q.y, q.z);
            var t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
    }

    public static class Random
    {
        /// <summary>
        /// The numbers come from System.Random, so a seed given to InitState yields a different
        /// sequence than the same seed gives in Unity.
        /// </summary>
        private static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>The int form leaves out max; with max not above min it gives min.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);

        /// <summary>
        /// Unity's float Range includes max. NextDouble stays below 1, so here max is reached only
        /// through float rounding.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

        /// <summary>
        /// This also stays below 1 apart from rounding, whereas Unity's value may be exactly 1.
        /// </summary>
        public static float value => (float)random.NextDouble();
    }
}
