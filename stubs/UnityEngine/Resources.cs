// Stand-in for Unity's Resources (UnityEngine), written for this project: registered prefabs, data files Resources/<path>.json beside the build, blank art.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        internal static string DataPath(string path) { return Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json"); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            GameObject prefab = Engine.Prefab(path);
            if (prefab != null)
            {
                if (type.IsAssignableFrom(typeof(GameObject))) return prefab;
                if (typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
                return null;
            }
            if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(DataPath(path)))
            {
                TextAsset asset = new TextAsset(File.ReadAllText(DataPath(path)));
                asset.name = Path.GetFileName(path);
                return asset;
            }
            // The game's art is missing: a requested art asset is a blank one.
            if (type != typeof(Object) && !typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject) && type != typeof(TextAsset) && !type.IsAbstract)
            {
                // A path with no asset gives a new blank object in this stub, unlike Unity, which
                // returns null.
                Object blank = (Object)Activator.CreateInstance(type, true);
                blank.name = Path.GetFileName(path);
                return blank;
            }
            return null;
        }

        /// <summary>
        /// Nothing is unloaded in this stub, unlike Unity, which frees unused assets.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }
}
