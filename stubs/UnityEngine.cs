// Stand-in for the Unity engine (namespace UnityEngine), not an engine: the objects, components and
// values that the scripts in src/ use, with no rendering, physics or sound. Engine.cs runs the frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Only a null reference gives false here. In Unity, a destroyed object also compares as
        /// false.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return (object)o != null;
        }

        // Only the objects that are active in the current scene are searched.
        public static Object FindObjectOfType(Type type)
        {
            return Engine.Components().FirstOrDefault(type.IsInstanceOfType);
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            activeSelf = true;
            Engine.Objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        // The stand-in's own: the components in the order they were added.
        public IEnumerable<Component> Components { get { return components; } }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Awake(component);
            return component;
        }

        // Calls the named method on each script of this object, with the value where it takes one.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                received |= Engine.Call(behaviour, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Engine.Log("SendMessage " + methodName + " has no receiver on " + name);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return transform.SelfAndDescendants()
                .Where(t => includeInactive || t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.Components.OfType<T>()).ToArray();
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                // Local position and scale are left as they are. Unity's parent setter instead
                // changes them so that the world position, rotation and scale stay the same.
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            return new[] { this }.Concat(children.SelectMany(c => c.SelfAndDescendants()));
        }
    }

    public class Behaviour : Component
    {
        internal bool started;

        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length { get; set; }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState playing;

        public AnimationClip clip { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                states.TryGetValue(name, out state);
                return state;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { name = newName, length = clip.length };
        }

        // Plays clip from its state's time, at its state's speed.
        public void Play()
        {
            playing = this[clip.name];
        }

        public bool IsPlaying(string name)
        {
            return playing != null && playing.name == name;
        }

        // A clip stops when its time passes its length, or 0 when it runs backward.
        internal void Advance(float deltaTime)
        {
            if (playing == null) return;
            playing.time += playing.speed * deltaTime;
            if (playing.time >= playing.length || playing.time <= 0f)
            {
                playing = null;
            }
        }
    }

    public class AsyncOperation
    {
        internal string scene;

        public float progress { get; internal set; }
    }

    public static class Application
    {
        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            return Engine.LoadAsync(levelName);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes, unlike Unity, where these give the actual screen's pixel size.
        /// </summary>
        public static readonly int width = 1080;
        public static readonly int height = 1920;
    }

    public static class Time
    {
        // Fixed, so that runs repeat exactly.
        public static readonly float deltaTime = 0.1f;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y) : this(x, y, 0f) { }

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y);
        }
    }
}
