// Stand-in for the Unity engine's scene objects (not the engine): only what src/ calls, and Host,
// which plays the engine's part for the example and the tests (clean scene, messages, frames, fields).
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

    public override string ToString() => name;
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
    public string tag => gameObject.tag;
    public bool CompareTag(string tag) => gameObject.tag == tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour { }

public class Transform : Component
{
    public Vector3 position;
    public Vector3 localScale = new Vector3(1, 1, 1);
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

    // One frame: Update, FixedUpdate, LateUpdate; presses ("down") last this frame only.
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
