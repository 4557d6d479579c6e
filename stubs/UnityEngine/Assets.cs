// Stand-in for the Unity engine (not the real engine): blank placeholders for art and assets, Resources, AssetBundle.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        // The image bytes as loaded; nothing is decoded beyond a PNG's size.
        internal byte[] imageBytes;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public bool LoadImage(byte[] data)
        {
            imageBytes = data;
            // Any data counts as loaded, and only a PNG header changes the size. Unity decodes JPG
            // too and returns false for data it cannot read.
            if (data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            return true;
        }
    }

    public class Sprite : Object { }
    public class Shader : Object { }
    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }
    public class AudioClip : Object { }
    public class Font : Object { }

    public class AssetBundle : Object
    {
        readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        public Object LoadAsset(string name) => LoadAsset(name, typeof(GameObject));
        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        public Object LoadAsset(string name, Type type)
        {
            if (!loaded.TryGetValue((name, type), out var asset)) loaded[(name, type)] = asset = Resources.Placeholder(name, type);
            return asset;
        }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var a in loaded.Values) Engine.DestroyNow(a);
            loaded.Clear();
            destroyed = true;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            // A path with no asset behind it still gets a placeholder here, where Unity's
            // Resources.Load gives null.
            if (!loaded.TryGetValue((path, type), out var asset) || asset == null)
                loaded[(path, type)] = asset = Placeholder(System.IO.Path.GetFileName(path), type);
            return asset;
        }
        internal static void Forget() => loaded.Clear();
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();

        // A blank asset of the asked type; prefabs (GameObject, or a component on one) are placeholder objects.
        internal static Object Placeholder(string name, Type type)
        {
            if (type == null || type == typeof(Object) || type == typeof(GameObject)) return Placeholders.Prefab(name);
            if (typeof(Component).IsAssignableFrom(type)) return Placeholders.Prefab(name).GetComponent(type);
            if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(2, 2) { name = name };
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }
    }
}
