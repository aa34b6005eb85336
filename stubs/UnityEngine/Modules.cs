// Stand-in for the Unity engine's physics, animation, input, time, camera, sprite, UI, scene and
// TextMeshPro members that src/ calls (not the engine): no physics solver, no renderer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public Vector2 position => transform.position;

        public void MovePosition(Vector2 position) => transform.position = position;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force * ((mode == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass);
    }

    public class Collider2D : Behaviour { }

    public class Collision2D
    {
        public GameObject gameObject { get; }

        public Collision2D(GameObject other) => gameObject = other;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        // Every live collider whose object's layer is in the mask and whose position lies within radius of point.
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            GameObject.live.Where(gameObject => (layerMask & 1 << gameObject.layer) != 0)
                .Select(gameObject => gameObject.GetComponent<Collider2D>())
                .Where(collider => collider != null && Within(collider.transform.position, point, radius)).ToArray();

        static bool Within(Vector2 position, Vector2 point, float radius) =>
            (position.x - point.x) * (position.x - point.x) + (position.y - point.y) * (position.y - point.y) <= radius * radius;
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

        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.UI
{
    // Keeps value inside [minValue, maxValue], as Unity's slider does.
    public class Slider : MonoBehaviour
    {
        float min, max = 1, current;

        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value { get => current; set => current = Math.Max(min, Math.Min(max, value)); }
        public float normalizedValue => max == min ? 0 : (current - min) / (max - min);
    }

    public class Image : MonoBehaviour
    {
        public Color color;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }

        public Scene(string name) => this.name = name;
    }

    public static class SceneManager
    {
        static string active;

        public static void LoadScene(string sceneName) => active = sceneName;
        public static Scene GetActiveScene() => new Scene(active);
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
