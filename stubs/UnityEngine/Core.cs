// Stand-in for Unity's core object model (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour): plain C#, no native engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private string objName;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c ? c.gameObject.objName : objName; }
            set
            {
                if (this is Component c)
                {
                    c.gameObject.objName = value;
                }
                else
                {
                    objName = value;
                }
            }
        }

        private static bool IsNull(Object o)
        {
            return o is null || o.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Host.destroyQueue.Add(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj)
            {
                obj.DestroyNow();
            }
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go)
            {
                // Marks the root of the given object's hierarchy, even when the object is a child;
                // Unity's DontDestroyOnLoad acts only on root GameObjects, or components on them,
                // and only warns when given a child.
                go.transform.root.gameObject.keepOnLoad = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            IEnumerable<GameObject> active = GameObject.all.Where(g => g.activeInHierarchy && !g.destroyed).ToList();
            if (typeof(T) == typeof(GameObject))
            {
                return active.Cast<T>().ToArray();
            }
            // Only GameObjects and their components are searched, so other Object kinds such as
            // AudioClip are never found; Unity also returns other loaded Objects of type T.
            return active.SelectMany(g => g.components).OfType<T>().Where(c => !c.destroyed).ToArray();
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)Clone(original, parent);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T clone = (T)Clone(original, parent);
            Transform t = clone as Transform ?? (clone as GameObject)?.transform ?? (clone as Component)?.transform;
            t?.SetPositionAndRotation(position, rotation);
            return clone;
        }

        private static Object Clone(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source is null)
            {
                // A shallow copy of every field; Unity copies only an object's serialized data and
                // deep-copies it.
                Object copy = (Object)original.MemberwiseClone();
                copy.OnCloned();
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.objName = source.objName + "(Clone)";
            foreach (Component c in map.Values.OfType<Component>())
            {
                RemapFields(c, map);
            }
            clone.transform.SetParent(parent, false);
            clone.RunAwake();
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = (GameObject)source.MemberwiseClone();
            go.keepOnLoad = false;
            go.components = new List<Component>();
            map[source] = go;
            foreach (Component c in source.components)
            {
                // Every field is copied as it stands, private and non-serialized ones included,
                // and lists and arrays stay shared unless RemapFields replaces them; Unity copies
                // only serialized fields, copying their collections, and other fields start as in
                // a newly made instance.
                var cc = (Component)c.MemberwiseClone();
                cc.gameObject = go;
                cc.OnCloned();
                go.components.Add(cc);
                map[c] = cc;
            }
            go.transform = (Transform)map[source.transform];
            GameObject.all.Add(go);
            foreach (Transform child in source.transform.children.ToList())
            {
                GameObject cgo = CloneTree(child.gameObject, map);
                cgo.transform.parentTransform = go.transform;
                go.transform.children.Add(cgo.transform);
            }
            return go;
        }

        private static void RemapFields(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object m))
                    {
                        f.SetValue(c, m);
                    }
                    else if (v is Events.UnityEventBase && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                    {
                        f.SetValue(c, Activator.CreateInstance(f.FieldType));
                    }
                    else if (v is IList list && !(v is Array a && a.Rank > 1) && f.Name != "children"
                        && list.Cast<object>().Any(e => e is Object eo && map.ContainsKey(eo)))
                    {
                        IList copy = v is Array arr ? (IList)arr.Clone() : (IList)Activator.CreateInstance(v.GetType(), list);
                        for (int i = 0; i < copy.Count; i++)
                        {
                            if (copy[i] is Object eo && map.TryGetValue(eo, out Object em))
                            {
                                copy[i] = em;
                            }
                        }
                        f.SetValue(c, copy);
                    }
                }
            }
        }

        internal virtual void OnCloned()
        {
        }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        private bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            all.Add(this);
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(t);
            }
        }

        public Transform transform { get; internal set; }
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public static GameObject Find(string name)
        {
            // Matches the exact name only; Unity's GameObject.Find treats a name that contains '/'
            // as a path through the hierarchy.
            return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                var rt = (Transform)Activator.CreateInstance(componentType);
                rt.gameObject = this;
                transform.MoveTo(rt);
                components[components.IndexOf(transform)] = rt;
                transform = rt;
                return rt;
            }
            Component c = componentType.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? (Component)Activator.CreateInstance(componentType, true)
                : (Component)RuntimeHelpers.GetUninitializedObject(componentType);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
            {
                c.Activate();
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            found.AddRange(go.components.OfType<T>());
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, found, includeInactive);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && t.gameObject.activeInHierarchy)
                {
                    return c;
                }
            }
            return default;
        }

        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            bool was = activeInHierarchy;
            if (!value && was)
            {
                ForTree(b => b.Deactivate());
            }
            active = value;
            if (value && activeInHierarchy)
            {
                RunAwake();
            }
        }

        internal void RunAwake()
        {
            if (activeInHierarchy)
            {
                ForTree(c => c.Activate());
            }
        }

        internal void ForTree(Action<Component> action)
        {
            foreach (Component c in components.ToList())
            {
                action(c);
            }
            foreach (Transform child in transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.ForTree(action);
                }
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A method that no component has is skipped silently; Unity's SendMessage with its
            // default option logs an error when nothing receives the message.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                b.Call(methodName, value);
            }
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            if (activeInHierarchy)
            {
                ForTree(c => c.Deactivate());
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.DestroyNow();
            }
            foreach (Component c in components.ToList())
            {
                c.DestroyNow();
            }
            transform.parentTransform?.children.Remove(transform);
            destroyed = true;
            all.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return gameObject.GetComponentInParent<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            gameObject.SendMessage(methodName, value);
        }

        internal virtual void Activate()
        {
        }

        internal virtual void Deactivate()
        {
        }

        internal override void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            if (this is Transform && !gameObject.destroyed)
            {
                return;
            }
            if (!gameObject.destroyed && gameObject.activeInHierarchy)
            {
                Deactivate();
            }
            OnDestroyed();
            destroyed = true;
            gameObject.components.Remove(this);
        }

        internal virtual void OnDestroyed()
        {
        }
    }

    public class Behaviour : Component
    {
        private bool disabled;

        public bool enabled
        {
            get { return !disabled; }
            set
            {
                if (value == !disabled)
                {
                    return;
                }
                bool live = gameObject.activeInHierarchy;
                if (!value && live)
                {
                    Deactivate();
                }
                disabled = !value;
                if (value && live)
                {
                    Activate();
                }
            }
        }

        public bool isActiveAndEnabled => enabled && gameObject && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started, onEnabled;
        internal List<Coroutine> coroutines;

        internal override void OnCloned()
        {
            awoken = started = onEnabled = false;
            coroutines = null;
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        internal void Call(string name, object arg = null)
        {
            MethodInfo m = Find(GetType(), name);
            if (m == null)
            {
                return;
            }
            try
            {
                object r = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator e)
                {
                    StartCoroutine(e);
                }
            }
            catch (TargetInvocationException ex)
            {
                Debug.LogError(ex.InnerException);
            }
        }

        internal override void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Host.behaviours.Add(this);
                Call("Awake");
            }
            if (enabled && !onEnabled && gameObject.activeInHierarchy && !destroyed)
            {
                onEnabled = true;
                Call("OnEnable");
            }
        }

        internal override void Deactivate()
        {
            if (onEnabled)
            {
                onEnabled = false;
                Call("OnDisable");
            }
            if (!gameObject.activeInHierarchy || !gameObject.activeSelf)
            {
                StopAllCoroutines();
            }
        }

        internal override void OnDestroyed()
        {
            StopAllCoroutines();
            if (awoken)
            {
                Call("OnDestroy");
            }
            Host.behaviours.Remove(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Starts and runs even when the GameObject is inactive; Unity refuses to start a
            // coroutine there and logs an error.
            var co = new Coroutine(this, routine);
            (coroutines ??= new List<Coroutine>()).Add(co);
            co.Resume();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
                coroutines?.Remove(routine);
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines?.ToList() ?? new List<Coroutine>())
            {
                StopCoroutine(c);
            }
        }
    }
}
