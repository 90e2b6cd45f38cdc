// Stand-in for the Unity engine's UnityEngine.Object: names, destruction ("== null" once destroyed),
// Instantiate (a copy of a GameObject with its components), FindObjectOfType(s), DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    public class Object
    {
        private static int nextId;
        private readonly int instanceId = ++nextId;
        private string objectName = string.Empty;
        internal bool destroyed;

        public HideFlags hideFlags { get; set; }

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public int GetInstanceID() { return instanceId; }

        public override int GetHashCode() { return instanceId; }

        public override bool Equals(object other)
        {
            if (other is Object) return this == (Object)other;
            return other == null && IsDead(this);
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        private static bool IsDead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsDead(a), bn = IsDead(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsDead(o); }

        // Destruction ------------------------------------------------------------------------

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsDead(obj)) return;
            EngineLoop.QueueDestroy(obj, Time.time + t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        /// <summary>
        /// allowDestroyingAssets is ignored, so any object is destroyed at once, unlike Unity,
        /// which refuses to destroy assets unless the flag is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            if (IsDead(obj)) return;
            obj.DestroyNow();
        }

        public static void DestroyObject(Object obj) { Destroy(obj); }

        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

        internal virtual void DestroyNow() { destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // The root of the hierarchy is marked even when a child is passed, unlike Unity, which
            // applies this only to root objects.
            if (go != null) go.transform.root.gameObject.dontDestroyOnLoad = true;
        }

        // Finding ----------------------------------------------------------------------------

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in EngineLoop.AllGameObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.LiveComponents())
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            foreach (var so in EngineLoop.AllScriptableObjects())
                if (type.IsInstanceOfType(so)) found.Add(so);
            return found.ToArray();
        }

        // Instantiate ------------------------------------------------------------------------

        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, null, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, null, null); }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Clone(original, parent, worldPositionStays, null, null); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, false, position, rotation); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Clone(original, parent, false, position, rotation); }

        public static Object Instantiate(Object original) { return Clone(original, null, false, null, null); }

        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, null, null); }

        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Clone(original, parent, instantiateInWorldSpace, null, null); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, false, position, rotation); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Clone(original, parent, false, position, rotation); }

        private static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (IsDead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                var single = new Dictionary<Object, Object> { { original, copy } };
                CopySerialized(original, copy, single);
                copy.name = original.name + "(Clone)";
                if (copy is ScriptableObject) EngineLoop.RegisterScriptableObject((ScriptableObject)copy);
                return copy;
            }

            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject clone = CloneHierarchy(sourceGo, map, pairs);
            foreach (var pair in pairs) CopySerialized(pair.Key, pair.Value, map);
            // An instance of a placeholder is a placeholder: what its components read is blank.
            foreach (var pair in pairs)
                if (pair.Value.gameObject.isPlaceholder) Blanks.Fill(pair.Value);
            clone.name = sourceGo.name + "(Clone)";
            clone.instantiatedUnder = parent;

            Transform t = clone.transform, src = sourceGo.transform;
            if (position.HasValue)
            {
                if (parent != null) t.SetParentRaw(parent);
                t.position = position.Value;
                t.rotation = rotation ?? Quaternion.identity;
            }
            else if (parent != null && !worldStays)
            {
                t.SetParentRaw(parent);
            }
            else
            {
                t.position = src.position;
                t.rotation = src.rotation;
                if (parent != null) t.SetParent(parent, true);
            }

            // The copy wakes as an object created in the scene does.
            if (clone.activeInHierarchy) EngineLoop.Activate(clone);
            return map[original];
        }

        private static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(source.name, source.transform.GetType(), false);
            go.activeSelfRaw = source.activeSelf;
            go.tag = source.tag;
            go.layer = source.layer;
            go.isPlaceholder = source.isPlaceholder;
            go.blankDepth = source.blankDepth;
            map[source] = go;
            go.transform.CopyValues(source.transform);
            foreach (var c in source.LiveComponents())
            {
                Component copy = c is Transform ? go.transform : go.AddComponentSilently(c.GetType());
                map[c] = copy;
                pairs.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in source.transform.ChildList())
            {
                GameObject childCopy = CloneHierarchy(child.gameObject, map, pairs);
                childCopy.transform.SetParentRaw(go.transform);
            }
            return go;
        }

        // Copies what the engine serializes: public fields and [SerializeField] fields. References to
        // objects inside the copied hierarchy point at their copies.
        internal static void CopySerialized(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType)
            {
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!IsSerializedField(f)) continue;
                    object value;
                    if (TryCopyValue(f.GetValue(source), f.FieldType, map, out value)) f.SetValue(target, value);
                }
            }
        }

        internal static bool IsSerializedField(FieldInfo f)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) return false;
            if (f.Name.Contains("<")) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        private static bool TryCopyValue(object value, Type declared, Dictionary<Object, Object> map, out object result)
        {
            result = value;
            if (value == null) return true;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string) return true;
            var uo = value as Object;
            if (uo != null)
            {
                Object mapped;
                if (map.TryGetValue(uo, out mapped)) result = mapped;
                return true;
            }
            if (value is Delegate) return false;
            if (t.IsArray)
            {
                var arr = (Array)value;
                var copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    object item;
                    TryCopyValue(arr.GetValue(i), t.GetElementType(), map, out item);
                    copy.SetValue(item, i);
                }
                result = copy;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)value)
                {
                    object item;
                    TryCopyValue(e, t.GetGenericArguments()[0], map, out item);
                    list.Add(item);
                }
                result = list;
                return true;
            }
            if (t.IsValueType) return true;
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                object copy = Activator.CreateInstance(t, true);
                CopySerialized(value, copy, map);
                result = copy;
                return true;
            }
            return false;
        }
    }
}
