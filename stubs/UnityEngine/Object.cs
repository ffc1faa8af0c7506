// Stand-in for the Unity engine (not to be had here): objects, components, behaviours and
// transforms, with Unity's rules for null after Destroy, activation, messages and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other && this == other;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// Only a GameObject is queued for removal; a component passed here stays in place, whereas
        /// Unity destroys that component.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject g) Engine.destroyQueue.Add(g);
        }

        /// <summary>
        /// Only GameObjects can be copied here; passing a component throws InvalidCastException,
        /// while Unity clones the component's GameObject and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original) => Engine.Copy((GameObject)original, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Copy((GameObject)original, g => { g.transform.position = position; g.transform.rotation = rotation; });

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal Func<GameObject> recipe;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Engine.Toggle(this, value);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string message)
        {
            foreach (Component c in components.ToArray()) Engine.Send(c, message);
        }

        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal bool mbAwake, mbStarted;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Inactive objects on the way up are searched too; Unity's GetComponentInParent without
        /// includeInactive skips inactive GameObjects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return default;
        }

        public T[] GetComponentsInChildren<T>() =>
            !gameObject.activeInHierarchy ? new T[0] : gameObject.components.OfType<T>()
                .Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Routine> routines = new List<Routine>();

        public void StartCoroutine(IEnumerator routine) => StartCoroutine(routine, null);

        public void StartCoroutine(string methodName, object value = null) =>
            StartCoroutine((IEnumerator)Engine.Find(GetType(), methodName)
                .Invoke(this, value == null ? null : new[] { value }), methodName);

        void StartCoroutine(IEnumerator routine, string methodName)
        {
            Routine r = new Routine { body = routine, name = methodName };
            routines.Add(r);
            Engine.Resume(this, r);
        }

        public void StopCoroutine(string methodName) => routines.RemoveAll(r => r.name == methodName);

        public static void print(object message) => Debug.Log(message);
    }

    internal class Routine
    {
        public IEnumerator body;
        public string name;
        public float until;
        public int frame;
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        Transform mParent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => mParent;
            // Setting the parent keeps the local position, rotation and scale, so the world
            // position shifts with the new parent; Unity's parent setter keeps the world position
            // instead.
            set
            {
                mParent?.children.Remove(this);
                mParent = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 v = Quaternion.Inverse(parent.rotation) * (value - parent.position), s = parent.lossyScale;
                localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.Self ? rotation * translation : translation;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
    }

    public enum Space { World, Self }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    /// <summary>
    /// The type is ignored; in Unity, adding a component that has this attribute also adds the
    /// required type.
    /// </summary>
    public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
