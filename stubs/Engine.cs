// Stand-in for the Unity engine's own part that the scripts rely on: the live objects, scene loading by
// name (a builder registered by the example stands for each scene file), one frame at a time with a
// fixed Time.deltaTime, and the messages it sends to scripts (Awake, Start, Update, LateUpdate,
// OnApplicationPause). An exception in a script is printed and the frame goes on.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Each frame a load's progress rises by this much, up to 1.
        const float LoadStep = 0.25f;

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        // Components added while a scene is built; they wake when it is whole, as in a loaded scene.
        static List<Component> sleeping;

        public static readonly List<GameObject> Objects = new List<GameObject>();

        public static void RegisterScene(string name, Action builder)
        {
            builders[name] = builder;
        }

        // The current objects are gone and the named scene is built in their place.
        public static void LoadScene(string name)
        {
            Action builder;
            if (!builders.TryGetValue(name, out builder))
            {
                Log("Scene '" + name + "' is not in the build");
                return;
            }
            Objects.Clear();
            loads.Clear();
            sleeping = new List<Component>();
            builder();
            List<Component> woken = sleeping;
            sleeping = null;
            foreach (Component component in woken)
            {
                Call(component, "Awake", null);
            }
        }

        internal static AsyncOperation LoadAsync(string name)
        {
            if (!builders.ContainsKey(name))
            {
                Log("Scene '" + name + "' is not in the build");
                return null;
            }
            AsyncOperation load = new AsyncOperation { scene = name };
            loads.Add(load);
            return load;
        }

        internal static void Awake(Component component)
        {
            if (sleeping != null)
            {
                sleeping.Add(component);
            }
            else
            {
                Call(component, "Awake", null);
            }
        }

        internal static List<Component> Components()
        {
            return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components).ToList();
        }

        static List<Behaviour> Running()
        {
            return Components().OfType<Behaviour>().Where(b => b.enabled).ToList();
        }

        static void Send(string method)
        {
            foreach (Behaviour behaviour in Running().Where(b => b.started))
            {
                Call(behaviour, method, null);
            }
        }

        public static void Frame()
        {
            foreach (Behaviour behaviour in Running().Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start", null);
            }
            Send("Update");
            foreach (Animation animation in Running().OfType<Animation>())
            {
                animation.Advance(Time.deltaTime);
            }
            AsyncOperation done = loads.FirstOrDefault(l => l.progress >= 1f);
            foreach (AsyncOperation load in loads)
            {
                load.progress = Math.Min(1f, load.progress + LoadStep);
            }
            Send("LateUpdate");
            if (done != null)
            {
                LoadScene(done.scene);
            }
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour behaviour in Components().OfType<MonoBehaviour>())
            {
                Call(behaviour, "OnApplicationPause", paused);
            }
        }

        // Calls the named method, public or not, passing the value where it takes one; false when the
        // script has no such method.
        internal static bool Call(Component target, string method, object value)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null)
            {
                return false;
            }
            try
            {
                info.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target.GetType().Name + "." + method);
            }
            return true;
        }

        internal static void Log(string message)
        {
            Console.WriteLine(message);
        }
    }
}
