// Stand-in for the game engine, not the engine itself: the vector, rotation and rectangle types
// that the project calls.
using System;

namespace UnityEngine {
  public struct Vector2 {
    public float x, y;
    public static Vector2 zero { get { return new Vector2(); } }
  }

  /// <summary>
  /// Has no == or != operator, so comparisons go through Equals, which compares every field
  /// exactly; Unity's Vector3 also defines an == that treats very close vectors as equal.
  /// </summary>
  public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero { get { return new Vector3(); } }
    public static Vector3 one { get { return new Vector3(1, 1, 1); } }

    public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    /// <summary>
    /// Uses default number formatting, so (1, 0, 3) prints without decimals, where Unity prints
    /// each component with a fixed number of decimals.
    /// </summary>
    public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
  }

  public struct Quaternion {
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

    // Degrees about z, then x, then y, as the engine applies them.
    public static Quaternion Euler(float x, float y, float z) {
      return Axis(new Vector3(0, 1, 0), y) * Axis(new Vector3(1, 0, 0), x) * Axis(new Vector3(0, 0, 1), z);
    }

    private static Quaternion Axis(Vector3 axis, float degrees) {
      var half = degrees * Math.PI / 360;
      var s = (float)Math.Sin(half);
      return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
    }

    public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

    public static Quaternion operator *(Quaternion a, Quaternion b) {
      return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v) {
      var u = new Vector3(q.x, q.y, q.z);
      var t = Cross(u, v) * 2;
      return v + t * q.w + Cross(u, t);
    }

    private static Vector3 Cross(Vector3 a, Vector3 b) {
      return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    }
  }

  public struct Rect {
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

    public float xMax { get { return x + width; } }
    public float yMax { get { return y + height; } }
  }

  public struct Bounds {
    public Vector3 center, size;

    public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
  }
}
