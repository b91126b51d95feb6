// Stand-in for the Unity engine (UnityEngine), which is not to be had here: Object, GameObject,
// Component, MonoBehaviour and Transform. Engine drives their life cycle; transforms keep a parent
// chain with real position, rotation and scale math.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SN = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // A destroyed object counts as missing, as in Unity.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>
        /// Only a GameObject can be cloned here, because any other Object fails the cast with an
        /// InvalidCastException. Unity also clones a component, by copying its whole GameObject,
        /// and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original) => Engine.Instantiate((GameObject)original, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Instantiate((GameObject)original, t => { t.localPosition = position; t.localRotation = rotation; });

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

        public static Object FindObjectOfType(Type type) =>
            Engine.components.FirstOrDefault(c => type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";

        // A new object belongs to the scene, as in Unity; Engine.AddPrefab makes it an asset.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { go = this };
            components.Add(component);
            Engine.components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        // Only objects active in the hierarchy are searched, as in Unity.
        public T[] GetComponentsInChildren<T>() => !activeInHierarchy ? new T[0] :
            GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (Engine.loaded && !destroyed && was != activeInHierarchy)
                Engine.Activate(this, value);
        }

        /// <summary>
        /// This stub keeps no list of defined tags, so a tag that no active object carries gives
        /// null. Unity throws for a tag that is not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.components.OfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }

        public bool CompareTag(string t) => go.tag == t;
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();

        internal Component Clone()
        {
            var copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public bool IsInvoking() => Engine.invokes.Any(i => i.target == this);

        public static void print(object message) => Debug.Log(message);
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => up; set => SetParent(value); }
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        /// <summary>
        /// On a root transform, whose parent is null, this throws a NullReferenceException. Unity
        /// instead moves a root object to the end of the scene's root order.
        /// </summary>
        public void SetAsLastSibling()
        {
            up.children.Remove(this);
            up.children.Add(this);
        }

        SN.Matrix4x4 LocalToWorld =>
            SN.Matrix4x4.CreateScale(localScale.N) * SN.Matrix4x4.CreateFromQuaternion(localRotation.N) *
            SN.Matrix4x4.CreateTranslation(localPosition.N) * (up is null ? SN.Matrix4x4.Identity : up.LocalToWorld);

        public Vector3 position
        {
            get => Vector3.From(LocalToWorld.Translation);
            set => localPosition = up is null ? value : up.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => up is null ? localRotation : up.rotation * localRotation;
            set => localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = up is null ? Vector3.one : up.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            SN.Matrix4x4.Invert(LocalToWorld, out SN.Matrix4x4 worldToLocal);
            return Vector3.From(SN.Vector3.Transform(point.N, worldToLocal));
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position, worldScale = lossyScale;
            Quaternion worldRotation = rotation;
            up?.children.Remove(this);
            up = parent;
            up?.children.Add(this);
            if (!worldPositionStays)
                return;
            position = worldPosition;
            rotation = worldRotation;
            Vector3 s = up is null ? Vector3.one : up.lossyScale;
            localScale = new Vector3(worldScale.x / s.x, worldScale.y / s.y, worldScale.z / s.z);
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));

        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            if (relativeTo == Space.Self)
                localRotation = localRotation * Quaternion.Euler(eulers);
            else
                rotation = Quaternion.Euler(eulers) * rotation;
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.name == part)) is null)
                    return null;
            return t;
        }

        public Transform FindChild(string path) => Find(path);
    }
}
