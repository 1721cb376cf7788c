// Stands in for UnityEngine.Resources: prefabs are built from the plain text index the game ships
// (Resources/index.txt beside the program): "path = Component, Component | Child: Component | Child/Grandchild: Component".
// A list may also hold what the prefab sets: "layer=NAME" and "Type.member=value" (as Rigidbody2D.isKinematic=true).
// A path the index does not hold gives a blank placeholder prefab, as missing art does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static Dictionary<string, string> index;
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        internal static Dictionary<string, string> Index()
        {
            if (index != null) return index;
            index = new Dictionary<string, string>();
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "index.txt");
            if (!File.Exists(path)) return index;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.Length == 0 || line.StartsWith("#") || eq < 0) continue;
                index[line.Substring(0, eq).Trim()] = line.Substring(eq + 1);
            }
            return index;
        }

        internal static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name, false)).FirstOrDefault(t => t != null);

        static void AddComponents(GameObject go, string list)
        {
            foreach (string name in list.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
            {
                if (name.Contains('=')) { Set(go, name); continue; }
                Type type = FindType(name) ?? FindType("UnityEngine." + name);
                if (type == null) Engine.Print("resource component " + name + " is not built");
                else go.AddComponent(type);
            }
        }

        /// <summary>
        /// A value the prefab holds: "layer=NAME" puts the object on that layer, "Type.member=value"
        /// sets a member of the object's component of that type (as Rigidbody2D.isKinematic=true).
        /// </summary>
        static void Set(GameObject go, string setting)
        {
            int eq = setting.IndexOf('=');
            string key = setting.Substring(0, eq).Trim(), text = setting.Substring(eq + 1).Trim();
            if (key == "layer") { go.layer = LayerMask.NameToLayer(text); return; }
            int dot = key.LastIndexOf('.');
            Component c = dot < 0 ? null : go.GetComponents<Component>().FirstOrDefault(k => k.GetType().Name == key.Substring(0, dot));
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            var property = c?.GetType().GetProperty(key.Substring(dot + 1), flags);
            var field = c?.GetType().GetField(key.Substring(dot + 1), flags);
            Type valueType = property?.PropertyType ?? field?.FieldType;
            if (valueType == null) { Engine.Print("resource setting " + setting + " has nothing to set"); return; }
            object value = Convert.ChangeType(text, valueType, System.Globalization.CultureInfo.InvariantCulture);
            if (property != null) property.SetValue(c, value); else field.SetValue(c, value);
        }

        static GameObject Build(string path)
        {
            var root = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false) { isPrefab = true };
            // Kept before it is filled, so a prefab whose parts refer back to it is built once.
            prefabs[path] = root;
            if (!Index().TryGetValue(path, out string entry))
            {
                root.isPlaceholder = true;
                return root;
            }
            string[] parts = entry.Split('|');
            AddComponents(root, parts[0]);
            AddChildren(root, parts, false);
            SceneFiller.FillPrefab(root);
            return root;
        }

        static void AddChildren(GameObject root, string[] parts, bool inScene)
        {
            foreach (string part in parts.Skip(1))
            {
                int colon = part.IndexOf(':');
                Transform at = root.transform;
                foreach (string childName in part.Substring(0, colon < 0 ? part.Length : colon).Trim().Split('/'))
                {
                    Transform child = at.Find(childName);
                    if (child == null)
                    {
                        child = new GameObject(childName, inScene).transform;
                        child.SetParent(at, false);
                    }
                    at = child;
                }
                if (colon >= 0) AddComponents(at.gameObject, part.Substring(colon + 1));
            }
        }

        /// <summary>
        /// A scene root whose children the code looks up by name: the index line under the root's
        /// type name, "Type = | Child: Component | Child/Grandchild: Component", gives the scene's
        /// root those children (before the scene is filled).
        /// </summary>
        internal static void AddSceneChildren(GameObject root, string typeName)
        {
            if (Index().TryGetValue(typeName, out string entry) && entry.Trim().StartsWith("|"))
                AddChildren(root, entry.Split('|'), true);
        }

        public static Object Load(string path) => Load<GameObject>(path);

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) != typeof(GameObject) && typeof(T) != typeof(Object))
            {
                var asset = (T)Activator.CreateInstance(typeof(T), true);
                asset.name = path;
                return asset;
            }
            if (!prefabs.TryGetValue(path, out GameObject prefab)) prefab = Build(path);
            return (T)(Object)prefab;
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            IEnumerable<GameObject> all = Engine.SceneObjects();
            if (typeof(T) == typeof(GameObject)) return all.Cast<T>().ToArray();
            return all.SelectMany(g => g.components).OfType<T>().Where(c => !Object.IsDead(c)).ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }
}
