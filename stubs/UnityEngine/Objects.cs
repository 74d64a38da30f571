// Stand-in for the Unity engine: objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var copies = new Dictionary<Object, Object>();
            var copy = CopyTree(source, copies);
            copy.name = source.name + "(Clone)";
            foreach (var pair in copies)
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, copies);
            copy.transform.position = position;
            return (T)copies[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name, source.transform.GetType());
            copy.tag = source.tag;
            copy.SetActive(source.activeSelf);
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
                copies[c] = copy.AddComponent(c.GetType());
            foreach (var child in source.transform.children.ToList())
                CopyTree(child.gameObject, copies).transform.parent = copy.transform;
            return copy;
        }

        // copies each field of the component's own type, pointing references inside the copied tree at their copies
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies)
        {
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
            // Unlike Unity, which copies only serialized fields, every instance field is copied
            // here, private ones included.
            for (var t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (t == typeof(Transform) && (f.Name == "parentTransform" || f.Name == "children")) continue;
                    var value = f.GetValue(from);
                    if (value is Object o && copies.TryGetValue(o, out var mapped)) value = mapped;
                    f.SetValue(to, value);
                }
        }

        /// <summary>
        /// A component is removed at once, whereas Unity removes it at the end of the frame; a
        /// GameObject waits for the frame's end, as in Unity.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Engine.destroyed.Add(go);
            else if (obj is Component c) c.gameObject.components.Remove(c);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            var transformType = types.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform);
            transform = (Transform)AddComponent(transformType);
            foreach (var t in types.Where(t => t != transformType)) AddComponent(t);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) { active = value; }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.owner = this;
            components.Add(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public IEnumerable<Component> GetComponents() => components;

        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToList())
            {
                var m = Engine.Method(b.GetType(), methodName);
                if (m == null) continue;
                received = true;
                Engine.Call(b, m, null);
            }
            // Unity logs an error for a missing receiver; here it throws, so the caller sees an
            // exception.
            if (!received) throw new InvalidOperationException("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.name == name);
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get => owner.name; set => owner.name = value; }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public T GetComponent<T>() => owner.GetComponent<T>();
        public void SendMessage(string methodName) => owner.SendMessage(methodName);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool awoken, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine, frame = Engine.frameCount };
            if (routine.MoveNext()) Engine.coroutines.Add(c);
            return c;
        }

        public void Invoke(string methodName, float time)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.time + time });
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            // Unity keeps the world position when the parent is set; here localPosition stays the
            // same, so the world position moves with the new parent.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
        public Vector3 position
        {
            // World position is the sum of the local positions up the chain, ignoring the parent
            // rotation and scale that Unity applies.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }
        public Vector3 lossyScale
        {
            get
            {
                var s = parentTransform == null ? new Vector3(1, 1, 1) : parentTransform.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }
        public void Rotate(float x, float y, float z) { eulerAngles += new Vector3(x, y, z); }
        /// <summary>
        /// Searches only direct children by exact name, whereas Unity also accepts paths such as
        /// a/b.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
