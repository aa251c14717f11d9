// A plain stand-in for the Unity engine, which is not rebuilt here: only what src/ calls, plus the player's part of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }
    public class ScriptableObject
    {
    }
    public class Texture2D
    {
    }
    public enum KeyCode
    {
        J,
        K,
        L,
    }
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z)
        {
            (this.x, this.y, this.z) = (x, y, z);
        }
        public override string ToString() => $"({x}, {y}, {z})";
    }
    public class Transform
    {
        public Vector3 position;
    }
    public class GameObject
    {
        public Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;
        public void SetActive(bool value)
        {
            activeSelf = value;
        }
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            Engine.scene.Add(component);
            return component;
        }
    }
    public class Component
    {
        public GameObject gameObject;
    }
    public class MonoBehaviour : Component
    {
        bool started;
        List<IEnumerator> coroutines = new List<IEnumerator>();
        // Start the first time, then one step of each running coroutine, then Update.
        internal void Step()
        {
            if (!started)
            {
                started = true;
                Call("Start");
            }
            coroutines.RemoveAll(routine => !routine.MoveNext());
            Call("Update");
        }
        object Call(string methodName, params object[] values)
        {
            return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, values);
        }
        // Runs the coroutine at once to its first yield, then one step a frame until it ends.
        public void StartCoroutine(string methodName, object value)
        {
            IEnumerator routine = (IEnumerator)Call(methodName, value);
            if (routine.MoveNext())
                coroutines.Add(routine);
        }
    }
    public class AudioSource : Component
    {
        float level = 1;
        // The clip's length in frames; endless by default, as a looping clip is.
        public int frames = int.MaxValue;
        public float volume
        {
            get { return level; }
            set { level = Math.Clamp(value, 0, 1); }
        }
        public bool isPlaying => gameObject.activeSelf && frames > 0;
    }
    public static class Input
    {
        internal static KeyCode[] pressed = { };
        public static bool GetKeyDown(KeyCode key) => Array.IndexOf(pressed, key) >= 0;
    }
    // The player's part: loading a scene's fields and running its frames.
    public static class Engine
    {
        public static List<Component> scene = new List<Component>();
        // Sets a field as loading a scene does, private [SerializeField] ones too.
        public static void Serialize(Component component, string fieldName, object value)
        {
            component.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }
        public static void Frame(params KeyCode[] keys)
        {
            Input.pressed = keys;
            foreach (Component component in scene)
            {
                if (!component.gameObject.activeSelf)
                    continue;
                if (component is MonoBehaviour behaviour)
                    behaviour.Step();
                else if (component is AudioSource source && source.frames > 0)
                    source.frames--;
            }
        }
    }
}

namespace UnityEngine.AI
{
    // Holds the destination only: navigation is not rebuilt.
    public class NavMeshAgent : Component
    {
        public Vector3 destination;
    }
}
