// Stands in for UnityEngine.Resources: prefabs are built from the plain text index the game ships
// (Resources/index.txt beside the program): "path = Component, Component | Child: Component | Child/Grandchild: Component".
// A list may also hold what the prefab sets: "layer=NAME", "tag=NAME", "active=false", "position=X Y [Z]", "parent=@Name" and
// "Type.member=value" (as Rigidbody2D.isKinematic=true, or Animation.clip.length=2 through what it holds; a vector as "X Y", an enum by name, an object as "@Name/Child",
// or as "/Child/Path" below the root of the object the entry builds, "/" that root itself).
// "@Name = ..." is a scene object that fields point at by "@Name" or "@Name/Child/Path": made once a scene.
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

        static void AddComponents(GameObject go, string list, List<(GameObject, string)> references)
        {
            foreach (string name in list.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0))
            {
                if (name.Contains('='))
                {
                    // A reference waits until the whole object is built, so it may name a later child.
                    if (name.Contains("=@") || name.Contains("=/")) references.Add((go, name));
                    else Set(go, name, null);
                    continue;
                }
                Type type = FindType(name) ?? FindType("UnityEngine." + name);
                if (type == null) Engine.Print("resource component " + name + " is not built");
                else go.AddComponent(type);
            }
        }

        /// <summary>
        /// A value the prefab holds: "layer=NAME" puts the object on that layer, "Type.member=value"
        /// sets a member of the object's component of that type (as Rigidbody2D.isKinematic=true).
        /// </summary>
        static void Set(GameObject go, string setting, List<GameObject> scene)
        {
            int eq = setting.IndexOf('=');
            string key = setting.Substring(0, eq).Trim(), text = setting.Substring(eq + 1).Trim();
            if (key == "layer") { go.layer = LayerMask.NameToLayer(text); return; }
            if (key == "tag") { go.tag = text; return; }
            if (key == "active") { go.activeSelfFlag = bool.Parse(text); return; }
            if (key == "parent") { go.transform.SetParent(Named(text, scene).transform, false); return; }
            if (key == "position") { go.transform.localPosition = (Vector3)Parse(text, typeof(Vector3), scene, null); return; }
            // "Type.member.member=value" sets a member of what the component holds (Animation.clip.length=2).
            string[] names = key.Split('.');
            object c = go.GetComponents<Component>().FirstOrDefault(k => k.GetType().Name == names[0]);
            var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
            for (int i = 1; i < names.Length - 1 && c != null; i++)
                c = c.GetType().GetProperty(names[i], flags)?.GetValue(c) ?? c.GetType().GetField(names[i], flags)?.GetValue(c);
            var property = names.Length < 2 ? null : c?.GetType().GetProperty(names[names.Length - 1], flags);
            var field = names.Length < 2 ? null : c?.GetType().GetField(names[names.Length - 1], flags);
            Type valueType = property?.PropertyType ?? field?.FieldType;
            if (valueType == null) { Engine.Print("resource setting " + setting + " has nothing to set"); return; }
            object value = Parse(text, valueType, scene, go.transform.root.gameObject);
            if (property != null) property.SetValue(c, value); else field.SetValue(c, value);
        }

        internal static object Parse(string text, Type type, List<GameObject> scene, GameObject root)
        {
            if (text.StartsWith("@")) return As(Named(text, scene), type);
            if (text.StartsWith("/")) return As(text == "/" ? root : root.transform.Find(text.Substring(1))?.gameObject, type);
            if (type.IsEnum) return Enum.Parse(type, text);
            if (type != typeof(Vector2) && type != typeof(Vector3))
                return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
            float[] v = text.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            var vector = new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
            return type == typeof(Vector2) ? (object)(Vector2)vector : vector;
        }

        /// <summary>The object as a field of that type holds it: itself, its transform or its component.</summary>
        internal static object As(GameObject go, Type type)
        {
            if (go == null || type == typeof(GameObject) || type == typeof(Object)) return go;
            if (type == typeof(Transform)) return go.transform;
            Component c = go.GetComponent(type);
            if (c == null) Engine.Print("scene object " + go.name + " carries no " + type.Name);
            return c;
        }

        static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();

        /// <summary>
        /// "@Name" or "@Name/Child/Path": the scene object the index describes under "@Name", made once
        /// a scene (a root of the scene, added to its list) and shared by every field that names it.
        /// </summary>
        internal static GameObject Named(string reference, List<GameObject> scene)
        {
            string[] path = reference.Trim().Substring(1).Split('/', 2);
            if (!named.TryGetValue(path[0], out GameObject root) || Object.IsDead(root))
            {
                named[path[0]] = root = new GameObject(path[0]);
                Index().TryGetValue("@" + path[0], out string entry);
                Shape(root, entry ?? "", true, scene);
                if (root.transform.parent == null) scene?.Add(root);
            }
            return path.Length == 1 ? root : root.transform.Find(path[1])?.gameObject;
        }

        /// <summary>"* form" on a field: an object of its own, below the field's owner, in the prefab form.</summary>
        internal static GameObject Own(string name, GameObject owner, string entry, List<GameObject> scene)
        {
            var go = new GameObject(name, !owner.transform.root.gameObject.isPrefab) { isOwn = true };
            go.transform.SetParent(owner.transform, false);
            Shape(go, entry, !owner.transform.root.gameObject.isPrefab, scene);
            return go;
        }

        // Gives an object the components, values and children of an index entry.
        static void Shape(GameObject root, string entry, bool inScene, List<GameObject> scene)
        {
            var references = new List<(GameObject, string)>();
            string[] parts = entry.Split('|');
            AddComponents(root, parts[0], references);
            AddChildren(root, parts, inScene, references);
            foreach (var (go, setting) in references) Set(go, setting, scene);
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
            Shape(root, entry, false, null);
            SceneFiller.FillPrefab(root);
            return root;
        }

        static void AddChildren(GameObject root, string[] parts, bool inScene, List<(GameObject, string)> references)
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
                if (colon >= 0) AddComponents(at.gameObject, part.Substring(colon + 1), references);
            }
        }

        /// <summary>
        /// A scene root that holds more than its type: the index line under the root's type name,
        /// "Type = Component, value | Child: Component | Child/Grandchild: Component", gives the scene's
        /// root those components, values and children (before the scene is filled).
        /// </summary>
        internal static void AddSceneChildren(GameObject root, string typeName, List<GameObject> scene)
        {
            if (Index().TryGetValue(typeName, out string entry)) Shape(root, entry, true, scene);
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
