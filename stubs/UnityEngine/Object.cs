// Stands in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        // The GameObject that an object is, or that a component sits on.
        internal static GameObject Owner(Object obj) { return obj as GameObject ?? ((Component)obj).gameObject; }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject go = Owner(original);
            GameObject copy = go.Clone(null);
            copy.name = go.name + "(Clone)";
            copy.transform.SetPositionAndRotation(go.transform.position, go.transform.rotation);
            Host.Wake(copy);
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.GetComponent(original.GetType());
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Owner(copy).transform.SetPositionAndRotation(position, rotation);
            return copy;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if ((object)obj != null) Host.destroys.Add((obj, Time.time + t)); }

        public static void DontDestroyOnLoad(Object target)
        {
            Owner(target).transform.root.gameObject.keptOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad, inWorld;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            inWorld = true;
            Host.objects.Add(this);
        }
        GameObject(string name, bool detached) { this.name = name; }

        public bool activeSelf { get { return active; } }
        internal bool activeInHierarchy { get { return active && inWorld && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            active = value;
            if (value) Host.Wake(this);
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Host.Wake(this);
            return c;
        }

        internal Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A method that no component defines is silently skipped here; Unity's default
                // RequireReceiver option logs an error when nothing receives the message.
                if (m != null && !c.destroyed) m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        public static GameObject Find(string name) { return Host.Active().FirstOrDefault(g => g.name == name); }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// Any tag string is accepted here, so an undefined tag just matches nothing; Unity throws
        /// an exception for a tag that is not defined in its tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Host.Active().FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Active().Where(g => g.tag == tag).ToArray(); }

        // A copy of this object, its children and its components, their fields copied.
        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name, false) { tag = tag, active = active };
            foreach (Component c in components.Where(c => !c.destroyed))
            {
                Component cc = c.Copy();
                cc.started = cc.awoken = false;
                copy.Attach(cc);
                if (cc is Transform t) { copy.transform = t; t.children = new List<Transform>(); t.parentTransform = parent; }
            }
            if (parent != null) parent.children.Add(copy.transform);
            copy.inWorld = true;
            Host.objects.Add(copy);
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        internal Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int frame;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Console.WriteLine(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Host.Step(c);
            return c;
        }

        public void StopAllCoroutines() { Host.coroutines.RemoveAll(c => c.owner == this); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }
        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
