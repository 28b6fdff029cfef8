// A plain stand-in for the game engine, which is not here: objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : (o == null && !this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (obj) Engine.ScheduleDestroy(obj, t);
        }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }

        /// <summary>
        /// Only a GameObject original reaches Engine.Clone. Any other Object is passed as null,
        /// unlike Unity, which clones a component's whole GameObject and returns the copy of that
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Clone(original as GameObject, position, rotation) as T;

        internal Object ShallowCopy() => (Object)MemberwiseClone();
    }

    public enum Space { World, Self }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isPrefab;
        internal bool keepOnLoad;
        internal int order;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            order = Engine.NextOrder();
            bool ui = components.Contains(typeof(RectTransform));
            AddComponentInternal(ui ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
            foreach (Type t in components)
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfValue;
        public bool activeInHierarchy => activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool inScene => !destroyed && !transform.root.gameObject.isPrefab;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t);
            AddComponentInternal(c);
            if (inScene && !Engine.loading && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        internal void AddComponentInternal(Component c)
        {
            c.gameObject = this;
            c.order = Engine.NextOrder();
            components.Add(c);
            Engine.components.Add(c);
            c.Attached();
        }

        public T GetComponent<T>() => (T)(object)components.FirstOrDefault(c => c is T && c);
        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => transform.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (was != activeInHierarchy && inScene) Engine.ActiveChanged(this, !was);
        }

        /// <summary>
        /// A leading slash leaves an empty first part, which only a parent with an empty name can
        /// match, so a root object is never found that way. In Unity, a leading slash anchors the
        /// path at a root object.
        /// </summary>
        public static GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            foreach (GameObject g in Engine.SceneObjects())
            {
                if (g.name != parts[parts.Length - 1] || !g.activeInHierarchy) continue;
                Transform t = g.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok) return g;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.SceneObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal int order;
        internal bool awoken, started, enabledSent;

        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public new string name { get => gameObject.name; set => gameObject.name = value; }

        internal virtual void Attached() { }
        /// <summary>Deep-copies engine state after the component was cloned.</summary>
        internal virtual void Cloned(Dictionary<Object, Object> map) { }
        internal virtual void EngineEnable() { }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => transform.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This stub has no enabled flag, so the value is just activeInHierarchy. Unity also
        /// requires the behaviour itself to be enabled.
        /// </summary>
        public bool isActiveAndEnabled => gameObject.activeInHierarchy;
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentValue;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentValue;
            set => SetParent(value);
        }
        public Transform root => parentValue == null ? this : parentValue.root;

        public void SetParent(Transform p) => SetParent(p, true);
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy, wasInScene = gameObject.inScene;
            parentValue?.children.Remove(this);
            parentValue = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (wasInScene && gameObject.inScene && was != gameObject.activeInHierarchy)
                Engine.ActiveChanged(gameObject, !was);
        }

        /// <summary>
        /// This is private here, while Unity exposes lossyScale publicly.
        /// </summary>
        Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);

        public Vector3 position
        {
            get => parentValue == null ? localPosition : parentValue.TransformPoint(localPosition);
            set => localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentValue == null ? localRotation : parentValue.rotation * localRotation;
            set => localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public void SetPositionAndRotation(Vector3 p, Quaternion r) { position = p; rotation = r; }
        public void Translate(Vector3 t) => Translate(t, Space.Self);
        public void Translate(Vector3 t, Space relativeTo) => position += relativeTo == Space.World ? t : rotation * t;
        public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 point)
        {
            Vector3 d = point - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part && !c.gameObject.destroyed);
                if (t == null) return null;
            }
            return t;
        }
        public IEnumerator GetEnumerator() => children.Where(c => c).ToList().GetEnumerator();

        internal IEnumerable<Transform> Walk(bool includeInactive)
        {
            if (!includeInactive && !gameObject.activeInHierarchy) yield break;
            yield return this;
            foreach (Transform c in children.ToList())
                foreach (Transform t in c.Walk(includeInactive)) yield return t;
        }
        public new T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public new T GetComponentInChildren<T>(bool includeInactive) =>
            Walk(includeInactive).SelectMany(t => t.gameObject.components).Where(c => c is T && c).Cast<T>().FirstOrDefault();
        public new T[] GetComponentsInChildren<T>() =>
            Walk(false).SelectMany(t => t.gameObject.components).Where(c => c is T && c).Cast<T>().ToArray();
        public new T GetComponentInParent<T>()
        {
            for (Transform t = this; t != null; t = t.parentValue)
            {
                if (!t.gameObject.activeInHierarchy) continue;
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
    }

    public class RectTransform : Transform { }

    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
