// Stand-in for the Unity engine's value types and attributes (not the engine): only what src/ calls,
// and what the host sets as the inspector would (gradient keys, layer masks).
namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 right => new Vector2(1, 0);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

    public override string ToString() => $"({x:F2}, {y:F2})";
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

    public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
}

public struct GradientColorKey
{
    public Color color;
    public float time;

    public GradientColorKey(Color color, float time) { this.color = color; this.time = time; }
}

public class Gradient
{
    public GradientColorKey[] colorKeys = new GradientColorKey[0];

    // Blends between the keys around time; before the first key or after the last, that key's colour.
    public Color Evaluate(float time)
    {
        for (int i = 0; i < colorKeys.Length; i++)
        {
            if (time > colorKeys[i].time) continue;
            if (i == 0) return colorKeys[0].color;
            Color from = colorKeys[i - 1].color, to = colorKeys[i].color;
            float t = (time - colorKeys[i - 1].time) / (colorKeys[i].time - colorKeys[i - 1].time);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }
        return colorKeys[colorKeys.Length - 1].color;
    }
}

public struct LayerMask
{
    public int value;

    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public enum KeyCode { Space = 32, E = 101 }

public enum ForceMode2D { Force, Impulse }

public class HideInInspector : System.Attribute { }

public class SerializeField : System.Attribute { }

public static class Mathf
{
    public static float Abs(float f) => System.Math.Abs(f);
    public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
}
