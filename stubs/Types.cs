// Stand-in for the Unity engine's value types and static helpers (Vector3, Quaternion, Color,
// Bounds, Ray, RaycastHit, Mathf, Random, Gizmos, SerializeField).
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) { this.x = x; this.y = y; z = 0; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Quaternion
    {
        /// <summary>
        /// Only z and w exist, for a turn about z alone; Unity's Quaternion also has x and y.
        /// </summary>
        public float z, w;
        internal static Quaternion AboutZ(float degrees)
        {
            double half = degrees * Math.PI / 360;
            Quaternion q = new Quaternion();
            q.z = (float)Math.Sin(half);
            q.w = (float)Math.Cos(half);
            return q;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        internal bool Holds(float x, float y)
        {
            return Math.Abs(x - center.x) <= size.x / 2 && Math.Abs(y - center.y) <= size.y / 2;
        }
        internal bool Overlaps(Bounds o)
        {
            return Math.Abs(center.x - o.center.x) < (size.x + o.size.x) / 2
                && Math.Abs(center.y - o.center.y) < (size.y + o.size.y) / 2;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
    }

    public static class Random
    {
        static System.Random source = new System.Random();
        public static int seed { set { source = new System.Random(value); } }
        // The maximum is excluded, as in Unity.
        public static int Range(int min, int max) { return source.Next(min, max); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    // Editor gizmos: the editor's scene view draws them; here each is printed.
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to)
        {
            World.Out.WriteLine("gizmo line " + from + " " + to + " " + color);
        }
        public static void DrawWireSphere(Vector3 center, float radius)
        {
            World.Out.WriteLine("gizmo sphere " + center + " radius " + radius + " " + color);
        }
    }
}
