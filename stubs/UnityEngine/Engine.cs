// Stand-in for the Unity engine's scripting API (not the engine): only what src/ calls, doing the small
// real work those members promise (no physics solver, no renderer), and Host, which plays the engine's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    // The object leaves the scene; its components stay readable, as Unity destroys at the frame's end.
    public static void Destroy(Object obj)
    {
        if (obj is GameObject gameObject) GameObject.live.Remove(gameObject);
    }
}

public class GameObject : Object
{
    internal static readonly List<GameObject> live = new List<GameObject>();
    readonly List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public int layer;
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        live.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => live.Find(gameObject => gameObject.name == name);

    // Calls the method of that name, public or private, on each component that has one.
    public void SendMessage(string methodName, object value = null)
    {
        // A message no component handles passes silently here, while Unity by default logs an
        // error.
        foreach (var component in components.ToArray())
        {
            var method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public bool CompareTag(string tag) => gameObject.tag == tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour { }

public class Transform : Component
{
    public Vector3 position;
    /// <summary>
    /// z defaults to 0 here, where Unity's default scale is (1, 1, 1).
    /// </summary>
    public Vector3 localScale = new Vector3(1, 1);
}

// Not Unity's API: what the engine does with a scene, for the example and the tests.
public static class Host
{
    public static void NewScene()
    {
        GameObject.live.Clear();
        Input.axes.Clear();
        Input.buttons.Clear();
        Input.buttonsDown.Clear();
        Input.keysDown.Clear();
        Time.deltaTime = 0;
        SceneManagement.SceneManager.LoadScene(null);
    }

    // Sends a message such as "Start" to every live object.
    public static void Send(string message)
    {
        foreach (var gameObject in GameObject.live.ToArray()) gameObject.SendMessage(message);
    }

    // One frame; presses ("down") last this frame only.
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Send("Update");
        Send("FixedUpdate");
        Send("LateUpdate");
        Input.buttonsDown.Clear();
        Input.keysDown.Clear();
    }

    // Sets a private [SerializeField] as the inspector would.
    public static void SetSerialized(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
}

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
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t);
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

public class HideInInspector : Attribute { }

public class SerializeField : Attribute { }

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
    public static int Clamp(int value, int min, int max) => Math.Max(min, Math.Min(max, value));
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public Vector2 position => transform.position;
    /// <summary>
    /// Moves the transform at once and reads it back, where Unity's MovePosition takes effect at
    /// the next physics step.
    /// </summary>
    public void MovePosition(Vector2 position) => transform.position = position;

    /// <summary>
    /// Ignores mass and, in Force mode, scales by Time.deltaTime, where Unity divides by mass and
    /// uses the fixed time step; velocity is never integrated into position.
    /// </summary>
    public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
        velocity += force * (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime);
}

public class Collider2D : Behaviour { }

public struct ContactPoint2D
{
    public Vector2 normal;
}

// normal: from the other object to this one.
public class Collision2D
{
    ContactPoint2D contact;
    public GameObject gameObject { get; }
    public Collision2D(GameObject other, Vector2 normal = default) { gameObject = other; contact.normal = normal; }
    /// <summary>
    /// The index is ignored and the single stored contact is returned, where Unity gives the
    /// contact at that index.
    /// </summary>
    public ContactPoint2D GetContact(int index) => contact;
}

public static class Physics2D
{
    public static Vector2 gravity = new Vector2(0, -9.81f);

    /// <summary>
    /// Tests only each object's transform position against the circle, where Unity tests collider
    /// shapes.
    /// </summary>
    public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
        GameObject.live.Where(gameObject => (layerMask & 1 << gameObject.layer) != 0)
            .Select(gameObject => gameObject.GetComponent<Collider2D>())
            .Where(collider => collider != null && Within(collider.transform.position, point, radius)).ToArray();

    static bool Within(Vector2 p, Vector2 point, float radius) =>
        (p.x - point.x) * (p.x - point.x) + (p.y - point.y) * (p.y - point.y) <= radius * radius;
}

public class Animator : Behaviour
{
    readonly Dictionary<string, float> floats = new Dictionary<string, float>();
    readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
    string state;
    public void Play(string stateName) => state = stateName;
    public void SetFloat(string name, float value) => floats[name] = value;
    public float GetFloat(string name) => floats.GetValueOrDefault(name);
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
}

public struct AnimatorStateInfo
{
    readonly string state;
    public AnimatorStateInfo(string state) => this.state = state;
    public bool IsName(string name) => name == state;
}

// The host sets the axes, the held buttons and this frame's presses.
public static class Input
{
    public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    public static readonly HashSet<string> buttons = new HashSet<string>(), buttonsDown = new HashSet<string>();
    public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButton(string buttonName) => buttons.Contains(buttonName);
    public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
}

public static class Time
{
    public static float deltaTime;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class Camera : Behaviour
{
    public static Camera main => GameObject.live.Find(gameObject => gameObject.tag == "MainCamera")?.GetComponent<Camera>();
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public class Sprite : Object
{
    public Texture2D texture;
    public float pixelsPerUnit = 100;
}

public class Texture2D : Object
{
    public int width, height;
    public Texture2D(int width, int height) { this.width = width; this.height = height; }
}

public static class Gizmos
{
    public static void DrawWireSphere(Vector3 center, float radius) { } // no renderer: draws nothing
}

public static class Application
{
    public static event Action quitting;
    /// <summary>
    /// Raises quitting but leaves the program running, unlike a built Unity player, which closes.
    /// </summary>
    public static void Quit() => quitting?.Invoke();
}
