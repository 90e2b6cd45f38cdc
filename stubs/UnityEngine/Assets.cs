// Stand-in for the Unity engine's asset loading: Resources reads the shipped data folder
// ({Application.dataPath}/Resources/{path}.*); art that is not shipped loads as a blank placeholder;
// a prefab that is not shipped loads as a blank placeholder that holds, blank, each component looked
// up on it, whose serialized references are blanks too (Blanks); a scriptable object asset that is not
// shipped loads as the host declares it (EngineLoop.AssetContents); asset bundles are not shipped and
// load as the engine does for a missing file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public class TextAsset : Object
    {
        private readonly byte[] data;

        public TextAsset() : this(string.Empty) { }

        public TextAsset(string text) { data = System.Text.Encoding.UTF8.GetBytes(text ?? string.Empty); }

        internal TextAsset(byte[] bytes) { data = bytes; }

        public string text { get { return System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }

        public byte[] bytes { get { return data; } }

        private System.Runtime.InteropServices.GCHandle pinned;

        /// <summary>Where the bytes lie in memory (pinned for as long as the asset lives), for native readers.</summary>
        public IntPtr Address
        {
            get
            {
                if (!pinned.IsAllocated) pinned = System.Runtime.InteropServices.GCHandle.Alloc(data, System.Runtime.InteropServices.GCHandleType.Pinned);
                return pinned.AddrOfPinnedObject();
            }
        }

        public uint Size { get { return (uint)data.Length; } }

        public override string ToString() { return text; }
    }

    public class ResourceRequest : AsyncOperation
    {
        private Object loaded;

        private readonly Func<Object> loader;

        internal ResourceRequest(Func<Object> load) : base(null) { loader = load; }

        internal override void OnFinish() { loaded = loader(); }

        public Object asset { get { return loaded; } }
    }

    public static class Resources
    {
        private static string Folder { get { return Path.Combine(Application.dataPath, "Resources"); } }

        private static string FindFile(string path)
        {
            string full = Path.Combine(Folder, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full);
            if (dir == null || !Directory.Exists(dir)) return null;
            string name = Path.GetFileName(full);
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")).OrderBy(f => f).FirstOrDefault();
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = FindFile(path);
            Object result = null;
            Action<ScriptableObject, GameObject> declared;
            // With type Object, any file found, whatever its extension, loads as a TextAsset of
            // its bytes, where Unity gives the imported asset; a scriptable object is read from
            // the file as JSON rather than from Unity's serialized form.
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && file != null) result = new TextAsset(File.ReadAllBytes(file));
            else if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) && file != null && !systemTypeInstance.IsAbstract)
            {
                var so = ScriptableObject.CreateInstance(systemTypeInstance);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
                result = so;
            }
            else if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance) && EngineLoop.AssetContents.TryGetValue(path.Replace('\\', '/'), out declared))
                result = EngineLoop.DeclaredAsset(systemTypeInstance, declared);
            else result = Placeholder(systemTypeInstance);
            if (result != null) result.name = Path.GetFileName(path);
            if (result is GameObject) EngineLoop.Placeholder(path.Replace('\\', '/'), (GameObject)result);
            return result;
        }

        // Art is not shipped: a blank stands in for it.
        internal static Object Placeholder(Type type)
        {
            if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(4, 4), new Rect(0f, 0f, 4f, 4f), new Vector2(0.5f, 0.5f));
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(4, 4);
            if (type == typeof(Material)) return new Material((Shader)null);
            if (type == typeof(AudioClip)) return new AudioClip();
            if (type == typeof(Font)) return new Font();
            if (type == typeof(GameObject) || type == typeof(Object)) return EngineLoop.Asset(new GameObject { isPlaceholder = true });
            if (type.IsDefined(typeof(BlankPlaceholderAttribute), false) && typeof(ScriptableObject).IsAssignableFrom(type)) return ScriptableObject.CreateInstance(type);
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(Folder, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta")).OrderBy(f => f)
                .Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), systemTypeInstance)).Where(o => o != null).ToArray();
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object { return LoadAsync(path, typeof(T)); }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }

        public static ResourceRequest LoadAsync(string path, Type type) { return new ResourceRequest(() => Load(path, type)); }

        /// <summary>
        /// Frees nothing, unlike Unity; the returned operation does no work.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(null); }

        /// <summary>
        /// Ignored: the asset stays loaded, unlike Unity.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
    }

    // What the engine's serializer gives a script's serialized fields that hold no value: a string is "",
    // a list is empty, a serializable class is made, in a serializable struct as elsewhere (Serialized).
    // What a prefab that is not shipped holds once it is in the scene: a component looked up on one of
    // its objects is there, blank, and what a component on it reads from the prefab is blank too (Fill):
    // a reference to an object is a blank child object holding it (or the placeholder's own component of
    // that type above it, as a prefab's parts point at its view) and art is a blank. Blanks end MaxDepth
    // levels below the placeholder's root.
    internal static class Blanks
    {
        private const int MaxDepth = 6;

        // A looked-up component wakes as the prefab's own components did on Instantiate: its instance not
        // yet under the parent it was put under since, so that the caller hands it what it needs first.
        internal static Component Lookup(GameObject go, Type type)
        {
            if (!go.isPlaceholder || go.destroyed || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.ContainsGenericParameters) return null;
            Transform root = go.transform;
            while (root.parentField != null && root.parentField.gameObject.isPlaceholder) root = root.parentField;
            Transform parent = root.parentField, before = root.gameObject.instantiatedUnder;
            if (parent == before || go.InAsset) return go.AddComponent(type);
            int index = parent == null ? 0 : parent.children.IndexOf(root);
            root.SetParentRaw(before);
            try { return go.AddComponent(type); }
            finally
            {
                root.SetParentRaw(parent);
                if (parent != null) root.SetSiblingIndex(index);
            }
        }

        internal static void Serialized(Object o)
        {
            if (!(o is Transform)) FillFields(o, null, 0);
        }

        internal static void Fill(Component c)
        {
            if (!(c is Transform)) FillFields(c, c.gameObject, 0);
        }

        // An asset that is not shipped, as the host declares it: what it refers to is blank, under the holder.
        internal static void Fill(ScriptableObject asset, GameObject holder)
        {
            FillFields(asset, holder, 0);
        }

        // Without an owner, references to objects stay empty.
        private static void FillFields(object target, GameObject owner, int nesting)
        {
            for (Type type = target.GetType(); type != null && type != typeof(Object) && type != typeof(object); type = type.BaseType)
                foreach (var f in type.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                {
                    if (!Object.IsSerializedField(f)) continue;
                    object value = f.GetValue(target);
                    if (value == null)
                    {
                        value = Blank(f.FieldType, owner, f.Name, nesting);
                        if (value != null) f.SetValue(target, value);
                    }
                    else if (IsSerializableStruct(f.FieldType) && nesting < MaxDepth)
                    {
                        FillFields(value, owner, nesting + 1);
                        f.SetValue(target, value);
                    }
                    else if (owner != null && !(value is Object) && IsSerializableClass(value.GetType()) && nesting < MaxDepth) FillFields(value, owner, nesting + 1);
                }
        }

        private static object Blank(Type type, GameObject owner, string name, int nesting)
        {
            if (type == typeof(string)) return string.Empty;
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type.IsAbstract || type.IsInterface || type.ContainsGenericParameters) return null;
            if (typeof(Object).IsAssignableFrom(type)) return owner == null ? null : Reference(type, owner, name);
            if (!IsSerializableClass(type) || nesting >= MaxDepth) return null;
            object value = Activator.CreateInstance(type, true);
            FillFields(value, owner, nesting + 1);
            return value;
        }

        private static bool IsSerializableClass(Type type)
        {
            return !type.IsValueType && !type.IsGenericType && !type.IsAbstract && !typeof(Delegate).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false)
                && type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        // A struct is held in place: its strings and lists start as in a class (the boxed copy is filled and put back).
        private static bool IsSerializableStruct(Type type)
        {
            return type.IsValueType && !type.IsPrimitive && !type.IsEnum && !type.IsGenericType && type.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object Reference(Type type, GameObject owner, string name)
        {
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                    for (Transform t = owner.transform; t != null && t.gameObject.isPlaceholder; t = t.parentField)
                    {
                        Component above = t.gameObject.Held(type);
                        if (above != null) return above;
                    }
                GameObject child = Child(owner, name);
                return child == null ? null : child.AddComponent(type);
            }
            if (type == typeof(GameObject)) return Child(owner, name);
            if (typeof(ScriptableObject).IsAssignableFrom(type)) return ScriptableObject.CreateInstance(type);
            return Resources.Placeholder(type) ?? (type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : null);
        }

        private static GameObject Child(GameObject owner, string name)
        {
            if (owner.blankDepth >= MaxDepth) return null;
            var child = new GameObject(name) { isPlaceholder = true, blankDepth = owner.blankDepth + 1 };
            child.transform.SetParentRaw(owner.transform);
            return child;
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        internal AssetBundleRequest() : base(null) { }

        public Object asset { get { return null; } }

        public Object[] allAssets { get { return new Object[0]; } }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundleCreateRequest() : base(null) { }

        public AssetBundle assetBundle { get { return null; } }
    }

    // No bundle is shipped; loading one fails as it does for a missing file.
    public sealed class AssetBundle : Object
    {
        private AssetBundle() { }

        public static AssetBundle LoadFromFile(string path)
        {
            Debug.LogError("Unable to open archive file: " + path);
            return null;
        }

        public static AssetBundle LoadFromFile(string path, uint crc) { return LoadFromFile(path); }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest(); }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path, uint crc) { return new AssetBundleCreateRequest(); }

        public static AssetBundle LoadFromMemory(byte[] binary) { return null; }

        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return new AssetBundleCreateRequest(); }

        public static void UnloadAllAssetBundles(bool unloadAllObjects) { }

        public bool isStreamedSceneAssetBundle { get { return false; } }

        public Object mainAsset { get { return null; } }

        public bool Contains(string name) { return false; }

        public T LoadAsset<T>(string name) where T : Object { return null; }

        public Object LoadAsset(string name) { return null; }

        public Object LoadAsset(string name, Type type) { return null; }

        public AssetBundleRequest LoadAssetAsync<T>(string name) { return new AssetBundleRequest(); }

        public AssetBundleRequest LoadAssetAsync(string name) { return new AssetBundleRequest(); }

        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest(); }

        public T[] LoadAllAssets<T>() where T : Object { return new T[0]; }

        public string[] GetAllAssetNames() { return new string[0]; }

        public string[] GetAllScenePaths() { return new string[0]; }

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleManifest : Object
    {
        public string[] GetAllAssetBundles() { return new string[0]; }
        public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
        public string[] GetDirectDependencies(string assetBundleName) { return new string[0]; }
        public Hash128 GetAssetBundleHash(string assetBundleName) { return new Hash128(); }
    }

    public struct Hash128 : IEquatable<Hash128>
    {
        private readonly ulong u0, u1;

        public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3)
        {
            u0 = ((ulong)u32_1 << 32) | u32_0;
            u1 = ((ulong)u32_3 << 32) | u32_2;
        }

        private Hash128(ulong a, ulong b) { u0 = a; u1 = b; }

        public bool isValid { get { return u0 != 0 || u1 != 0; } }

        public static Hash128 Parse(string hashString)
        {
            hashString = (hashString ?? string.Empty).PadRight(32, '0');
            ulong a = 0, b = 0;
            for (int i = 0; i < 8; i++) a |= (ulong)Convert.ToByte(hashString.Substring(i * 2, 2), 16) << (8 * i);
            for (int i = 0; i < 8; i++) b |= (ulong)Convert.ToByte(hashString.Substring(16 + i * 2, 2), 16) << (8 * i);
            return new Hash128(a, b);
        }

        public override string ToString()
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < 8; i++) sb.Append(((u0 >> (8 * i)) & 0xff).ToString("x2"));
            for (int i = 0; i < 8; i++) sb.Append(((u1 >> (8 * i)) & 0xff).ToString("x2"));
            return sb.ToString();
        }

        public bool Equals(Hash128 other) { return u0 == other.u0 && u1 == other.u1; }
        public override bool Equals(object obj) { return obj is Hash128 && Equals((Hash128)obj); }
        public override int GetHashCode() { return u0.GetHashCode() ^ u1.GetHashCode(); }
        public static bool operator ==(Hash128 a, Hash128 b) { return a.Equals(b); }
        public static bool operator !=(Hash128 a, Hash128 b) { return !a.Equals(b); }
    }

    public static class Caching
    {
        /// <summary>
        /// These answers are fixed: the cache is always ready and empty, ClearCache clears nothing
        /// and reports success, and no version is ever cached.
        /// </summary>
        public static bool ready { get { return true; } }
        public static bool enabled { get; set; } = true;
        public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;
        public static long spaceOccupied { get { return 0; } }
        public static int expirationDelay { get; set; } = 150 * 24 * 3600;
        public static bool ClearCache() { return true; }
        [Obsolete] public static bool CleanCache() { return true; }
        public static bool IsVersionCached(string url, int version) { return false; }
        public static bool IsVersionCached(string url, Hash128 hash) { return false; }
    }

    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Every clip gets fixed values: no length or samples, and one channel at 44100 Hz, where
        /// Unity reports the loaded audio's own.
        /// </summary>
        public float length { get { return 0f; } }
        public int samples { get { return 0; } }
        public int channels { get { return 1; } }
        public int frequency { get { return 44100; } }
    }

    public sealed class Font : Object
    {
        public Material material { get; set; }
        /// <summary>
        /// Always size 16 and dynamic, whatever font is asked for, where Unity reports the font
        /// asset's own.
        /// </summary>
        public int fontSize { get { return 16; } }
        public bool dynamic { get { return true; } }
    }
}
