// Stand-in for the Unity engine: objects, components, scenes and the player loop that the scripts
// in src/ run on. Nothing is rendered; what a player would see or hear prints one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>False for null or a destroyed object.</summary>
        public static implicit operator bool(Object exists) => exists is not null && !exists.destroyed;

        /// <summary>Copies the component's GameObject into the loaded scene as "name(Clone)".</summary>
        public static T Instantiate<T>(T original) where T : Component
        {
            // Unity copies the whole hierarchy, runs Awake on the copy and points references
            // inside it at the copy; this stub copies only the top object's components, shallowly,
            // with no children and no Awake.
            var copy = new GameObject(original.gameObject.name + "(Clone)") { tag = original.gameObject.tag };
            foreach (Component component in original.gameObject.components)
                copy.Attach((Component)component.MemberwiseClone());
            return copy.GetComponent<T>();
        }

        /// <summary>
        /// Removal, with OnDestroy, happens at once here, whereas Unity waits until the end of the
        /// frame and also accepts any Object.
        /// </summary>
        public static void Destroy(GameObject gameObject) => gameObject.Remove();

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly GameObject parent;
        internal readonly List<GameObject> children = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            Siblings().Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        internal bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (value == activeSelf)
                return;
            activeSelf = value;
            PlayerLoop.Show(name, value ? "shown" : "hidden");
        }

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>This object's and all its descendants', active or not.</summary>
        public T[] GetComponentsInChildren<T>() => Hierarchy().SelectMany(o => o.components.OfType<T>()).ToArray();

        /// <summary>The first active object of that name in the scene.</summary>
        public static GameObject Find(string name) =>
            PlayerLoop.roots.SelectMany(o => o.Hierarchy()).FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal IEnumerable<GameObject> Hierarchy() => children.SelectMany(c => c.Hierarchy()).Prepend(this);

        private List<GameObject> Siblings() => parent == null ? PlayerLoop.roots : parent.children;

        internal void Remove()
        {
            foreach (GameObject child in children.ToList())
                child.Remove();
            foreach (Component component in components)
            {
                PlayerLoop.Call(component, "OnDestroy");
                component.destroyed = true;
            }
            destroyed = true;
            Siblings().Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (GameObject holder = gameObject; holder != null; holder = holder.parent)
            {
                T found = holder.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        /// <summary>Runs the routine to its first yield now; the player loop goes on with it.</summary>
        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Resume(this, routine);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeFieldAttribute : Attribute
    {
    }

    /// <summary>The host's part: the scenes in build order and the frame loop.</summary>
    public static class PlayerLoop
    {
        /// <summary>Each scene's name and what loading it creates, in build order.</summary>
        public static readonly List<(string name, Action create)> scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static int? sceneToLoad;
        private static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines =
            new List<(MonoBehaviour, IEnumerator)>();

        /// <summary>Runs one frame in which the given keys went down.</summary>
        public static void RunFrame(params KeyCode[] keysDown)
        {
            Input.keysDown = keysDown;
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                foreach (GameObject old in roots.Where(o => !o.kept).ToList())
                    old.Remove();
                int firstNew = roots.Count;
                Show(scenes[index].name, "scene loaded");
                scenes[index].create();
                // Awake runs here on every script of the new roots, hidden panels included,
                // because this GetComponentsInChildren counts inactive objects; Unity holds back
                // Awake on an inactive object until it is first activated.
                foreach (MonoBehaviour script in roots.Skip(firstNew).ToList().SelectMany(o => o.GetComponentsInChildren<MonoBehaviour>()))
                    if (!script.destroyed)
                        Call(script, "Awake");
            }
            List<MonoBehaviour> running = roots.SelectMany(o => o.Hierarchy()).Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in running.Where(s => !s.started && !s.destroyed))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in running.Where(s => !s.destroyed))
                Call(script, "Update");
            foreach (var coroutine in coroutines.ToList())
            {
                if (coroutine.owner.destroyed)
                    coroutines.Remove(coroutine);
                else if (!(coroutine.routine.Current is WaitForSecondsRealtime wait && wait.keepWaiting))
                {
                    coroutines.Remove(coroutine);
                    Resume(coroutine.owner, coroutine.routine);
                }
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((owner, routine));
        }

        /// <summary>Calls a script's own Awake, Start, Update or OnDestroy, found by name.</summary>
        internal static void Call(Component component, string method) =>
            component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);

        internal static void Show(string who, string what) => Console.WriteLine(who + ": " + what);
    }
}
