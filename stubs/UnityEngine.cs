// Stand-in for the Unity engine: only the members that src/ and Example.cs call.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public record struct Vector2(float x, float y);

public struct Quaternion
{
    public static readonly Quaternion identity;
}

public record struct Color(float r, float g, float b)
{
    public static readonly Color white = new Color(1, 1, 1);
    public static readonly Color black = new Color(0, 0, 0);
}

public enum KeyCode { Space, Minus, Equals, P }

public static class Input
{
    // The keys pressed in the current frame.
    public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

    public static bool GetKeyDown(KeyCode key)
    {
        return keysDown.Contains(key);
    }
}

public static class Debug
{
    public static void Log(object message)
    {
        System.Console.WriteLine(message);
    }
}

public class HideInInspectorAttribute : System.Attribute
{
}

public class GameObject
{
    internal readonly List<Component> components = new List<Component>();
    public readonly Transform transform;

    public GameObject()
    {
        transform = AddComponent<Transform>();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        return Add(new T());
    }

    internal T Add<T>(T component) where T : Component
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }
}

public class Component
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>()
    {
        return gameObject.components.OfType<T>().FirstOrDefault();
    }

    // Calls the named method, private too, on each component of this object.
    public void SendMessage(string methodName)
    {
        foreach (Component component in gameObject.components)
        {
            // Methods no component has are silently skipped here, unlike Unity, whose SendMessage
            // logs an error when nothing receives it.
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }

    public static T Instantiate<T>(T original, Vector2 position, Quaternion rotation, Transform parent) where T : Component
    {
        GameObject copy = new GameObject();
        // Skipping the Transform gives the copy a fresh one, unlike Unity, which clones the
        // original's Transform values such as localScale.
        foreach (Component component in original.gameObject.components.Skip(1))
        {
            copy.Add((Component)component.MemberwiseClone());
        }
        copy.transform.position = position;
        parent.children.Add(copy.transform);
        return (T)copy.components[original.gameObject.components.IndexOf(original)];
    }
}

public class Transform : Component
{
    internal readonly List<Transform> children = new List<Transform>();
    public Vector2 position;
    public Vector2 localScale = new Vector2(1, 1);

    public Transform GetChild(int index)
    {
        return children[index];
    }
}

public class MonoBehaviour : Component
{
}

public class SpriteRenderer : Component
{
    public Color color = Color.white;
}
