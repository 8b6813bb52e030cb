// Stand-in for Unity's object model: Object (Instantiate, Destroy, DontDestroyOnLoad), GameObject,
// Component, Behaviour, MonoBehaviour and the Transform hierarchy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum Space { World, Self }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public override string ToString() { return name; }

        // Unity's fake null: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            return Cloner.Clone(source, source.transform.position, source.transform.rotation, original);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            return Cloner.Clone(source, position, rotation, original);
        }

        public static void Destroy(Object obj)
        {
            if ((object)obj != null) Engine.QueueDestroy(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        internal bool keepOnLoad;
        internal long order;
        string objectTag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            isPrefab = prefab;
            if (!prefab) Engine.Register(this);
            AddComponentInternal(typeof(Transform), false);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return objectTag; }
            // Any string is accepted as a tag in this stub, while Unity throws a UnityException
            // when the tag is not defined in its tag manager.
            set { objectTag = value; }
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public bool CompareTag(string tag) { return objectTag == tag; }

        public T AddComponent<T>() where T : Component { return (T)AddComponentInternal(typeof(T), true); }

        public Component AddComponent(Type type) { return AddComponentInternal(type, true); }

        internal Component AddComponentInternal(Type type, bool wake)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            Serializer.SetDefaults(c);
            components.Add(c);
            if (wake && !isPrefab) Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
            {
                if (c is T) return c as T;
            }
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T) found.Add(c as T);
            }
            return found.ToArray();
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found) where T : class
        {
            if (t.gameObject.destroyed) return;
            foreach (Component c in t.gameObject.components)
            {
                if (c is T) found.Add(c as T);
            }
            foreach (Transform child in t.children) Collect(child, found);
        }

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && Messages.Send(c, methodName, value)) received = true;
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                // The whole name is compared, so a name containing '/' finds only an object
                // literally named so, whereas Unity's GameObject.Find reads '/' as a path down the
                // hierarchy.
                if (go.name == name) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                // A tag that is not defined gives null in this stub, unlike Unity, which throws a
                // UnityException for an undefined tag.
                if (go.CompareTag(tag)) return go;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                // An undefined tag gives an empty array in this stub, while Unity throws for it
                // here as well.
                if (go.CompareTag(tag)) found.Add(go);
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public new string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public Renderer renderer { get { return owner.renderer; } }
        public AudioSource audio { get { return owner.audio; } }

        public bool CompareTag(string tag) { return owner.CompareTag(tag); }
        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : class { return owner.GetComponents<T>(); }
        public T[] GetComponentsInChildren<T>() where T : class { return owner.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
    }

    public sealed class Transform : Component
    {
        Vector3 local = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 scale = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? scale : Vector3.Scale(parentTransform.lossyScale, scale); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? local : parentTransform.TransformPoint(local); }
            set { local = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
            set { rotation = Quaternion.FromToRotation(Vector3.up, value); }
        }

        public Vector3 right
        {
            get { return rotation * Vector3.right; }
            set { rotation = Quaternion.FromToRotation(Vector3.right, value); }
        }

        // Setting the parent keeps the world position, rotation and scale, as Unity does.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                    Vector3 ps = value.lossyScale;
                    scale = new Vector3(worldScale.x / ps.x, worldScale.y / ps.y, worldScale.z / ps.z);
                    if (value.gameObject.isPrefab) Engine.MarkPrefab(gameObject);
                }
                else
                {
                    scale = worldScale;
                }
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = position + (relativeTo == Space.Self ? rotation * translation : translation);
        }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }

        public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRot = localRot * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        public Transform FindChild(string childName)
        {
            foreach (Transform child in children)
            {
                if (child.name == childName && !child.gameObject.destroyed) return child;
            }
            return null;
        }

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException in this stub, while
        /// Unity throws a UnityException reporting the child as out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }
    }

    // What the serializer gives a new component: public fields of serializable class types as new
    // instances, public arrays as empty arrays, public strings as "".
    static class Serializer
    {
        internal static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
        }

        internal static void SetDefaults(Component c)
        {
            if (c.GetType().Assembly == typeof(Object).Assembly) return;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!IsSerialized(f) || f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }
    }

    // Instantiate: copies the object with its children and components, re-pointing references
    // that lead inside the copy. Engine components keep all their fields, scripts their serialized
    // ones (the rest start as their constructor leaves them).
    static class Cloner
    {
        internal static Object Clone(GameObject source, Vector3 position, Quaternion rotation, Object original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            foreach (Component c in copy.GetComponentsInChildren<Component>())
            {
                Engine.Wake(c);
            }
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.owner = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children.ToArray())
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // The enabled flag of a script is a private field of Behaviour and fails the
                    // serialized test, so a cloned script starts enabled even when its original
                    // was disabled, whereas Unity's Instantiate keeps the enabled state.
                    if (!engineType && !Serializer.IsSerialized(f)) continue;
                    if (engineType && (f.Name == "awoken" || f.Name == "started")) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if ((object)o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            GUIStyle style = value as GUIStyle;
            if (style != null) return new GUIStyle(style);
            return value;
        }
    }

    // Calls a script's message method by name, public or not, as Unity does.
    static class Messages
    {
        static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();

        internal static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            lock (cache)
            {
                if (cache.TryGetValue(key, out m)) return m;
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                {
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (candidate.Name == name && candidate.GetParameters().Length <= 1)
                        {
                            m = candidate;
                            break;
                        }
                    }
                }
                cache[key] = m;
            }
            return m;
        }

        internal static bool Send(Component c, string name, object arg)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return false;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }
}
