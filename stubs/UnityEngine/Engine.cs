// Stand-in for the Unity engine (UnityEngine), which is not to be had here: the player's side, that
// the example (the host) drives. It holds the loaded scene and the prefab assets, wakes the scene,
// plays frames of 0.1 s (Start, Update, Invoke, then Destroy at the end of the frame) and takes the
// keys of a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Every component of the scene, in the order it was added; prefab assets are not in it.
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool loaded;
        static int frame;

        public static bool quit;

        // Unloads the scene (OnDisable) and forgets it, its prefabs, the time and the input.
        public static void Reset()
        {
            foreach (var root in components.OfType<Transform>().Where(t => t.parent is null).ToList())
                if (loaded && root.gameObject.activeSelf)
                    Activate(root.gameObject, false);
            components.Clear();
            invokes.Clear();
            doomed.Clear();
            prefabs.Clear();
            keys.Clear();
            loaded = quit = false;
            frame = 0;
            Time.time = 0;
            Input.mousePosition = Vector3.zero;
        }

        // Makes a scene object a prefab asset for Resources.Load and Instantiate.
        public static void AddPrefab(GameObject prefab)
        {
            prefabs[prefab.name] = prefab;
            var tree = Tree(prefab).ToList();
            components.RemoveAll(c => tree.Contains(c.gameObject));
        }

        // Wakes the scene: Awake then OnEnable, component by component, for what is active.
        public static void Load()
        {
            loaded = true;
            foreach (var c in components.ToArray())
                if (!c.awoken && c.gameObject.activeInHierarchy)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                    Send(c, "OnEnable");
                }
        }

        public static void Frame()
        {
            Time.deltaTime = 0.1f;
            Time.time = ++frame * 0.1f;
            foreach (var c in Live())
                if (!c.started)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            foreach (var c in Live())
                if (c.started)
                    Send(c, "Update");
            foreach (var call in invokes.Where(i => i.time <= Time.time + 0.001f).OrderBy(i => i.time).ToList())
            {
                invokes.Remove(call);
                Send(call.target, call.method);
            }
            keys.Clear();
            EndFrame();
        }

        public static void PressKey(KeyCode key) => keys.Add(key);

        // Destroys what was destroyed during the frame.
        public static void EndFrame()
        {
            foreach (var g in doomed.Where(g => !g.destroyed).ToList())
            {
                if (g.activeInHierarchy)
                    Activate(g, false);
                g.transform.SetParent(null, false);
                foreach (var o in Tree(g).ToList())
                {
                    o.destroyed = true;
                    foreach (var c in o.components)
                    {
                        c.destroyed = true;
                        components.Remove(c);
                    }
                }
            }
            doomed.Clear();
        }

        // PATH is names from a scene root joined by '/'.
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/', 2);
            var root = components.OfType<Transform>().FirstOrDefault(t => t.parent is null && t.name == parts[0]);
            return (parts.Length == 1 ? root : root?.Find(parts[1]))?.gameObject;
        }

        internal static GameObject Instantiate(GameObject original, Action<Transform> place)
        {
            var clone = Copy(original, null);
            clone.name = original.name + "(Clone)";
            place?.Invoke(clone.transform);
            if (loaded && clone.activeInHierarchy)
                Activate(clone, true);
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            Transform t = copy.transform, o = original.transform;
            t.SetParent(parent, false);
            (t.localPosition, t.localRotation, t.localScale) = (o.localPosition, o.localRotation, o.localScale);
            foreach (var c in original.components.Skip(1))
            {
                var k = c.Clone();
                k.go = copy;
                copy.components.Add(k);
                components.Add(k);
            }
            foreach (var child in o.children)
                Copy(child.gameObject, t);
            return copy;
        }

        // An object and what is active under it wake (Awake once, then OnEnable) or are disabled.
        internal static void Activate(GameObject g, bool on)
        {
            foreach (var c in g.components.ToArray())
                if (on)
                {
                    if (!c.awoken)
                    {
                        c.awoken = true;
                        Send(c, "Awake");
                    }
                    Send(c, "OnEnable");
                }
                else if (c.awoken)
                    Send(c, "OnDisable");
            foreach (var t in g.transform.children.ToArray())
                if (t.gameObject.activeSelf)
                    Activate(t.gameObject, on);
        }

        static IEnumerable<GameObject> Tree(GameObject g) =>
            g.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(g);

        static IEnumerable<Component> Live() =>
            components.ToArray().Where(c => c.awoken && !c.destroyed && c.gameObject.activeInHierarchy);

        static void Send(Component c, string message)
        {
            if (c is not MonoBehaviour)
                return;
            if (!methods.TryGetValue((c.GetType(), message), out var method))
            {
                for (var t = c.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                methods[(c.GetType(), message)] = method;
            }
            method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
