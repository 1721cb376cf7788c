// The one place that holds the rules for scene data the project lacks: serialized references a scene
// would have set are filled with the scene's own component of that type or a blank placeholder object
// named after the field, and Instantiate copies serialized fields as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class SceneFiller
    {
        const int MaxDepth = 6;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static bool IsEngineType(Type t) => t.Assembly == typeof(SceneFiller).Assembly;

        static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields))
                    if (!f.IsInitOnly && !f.IsLiteral) yield return f;
        }

        internal static bool IsSerialized(FieldInfo f) =>
            !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !typeof(Delegate).IsAssignableFrom(f.FieldType);

        static readonly Dictionary<FieldInfo, bool> setByCode = new Dictionary<FieldInfo, bool>();
        static readonly Dictionary<FieldInfo, bool> setByGame = new Dictionary<FieldInfo, bool>();

        /// <summary>A reference the class's own code stores into is state it keeps at run time, which a
        /// scene leaves empty.</summary>
        static bool SetByCode(FieldInfo f) =>
            typeof(Object).IsAssignableFrom(f.FieldType) && Stored(setByCode, f,
                f.DeclaringType.GetNestedTypes(BindingFlags.NonPublic | BindingFlags.Public).Append(f.DeclaringType));

        /// <summary>A prefab cannot hold the scene's objects: a prefab's reference that any of the
        /// game's code stores into (as a spawner sets its prefab up before cloning it) is left empty.</summary>
        static bool SetByGame(FieldInfo f) =>
            typeof(Object).IsAssignableFrom(f.FieldType) && !IsEngineType(f.FieldType) && Stored(setByGame, f, f.DeclaringType.Assembly.GetTypes());

        // Whether a method of these types stores into the field: its token after a stfld in the IL.
        static bool Stored(Dictionary<FieldInfo, bool> cache, FieldInfo f, IEnumerable<Type> types)
        {
            if (cache.TryGetValue(f, out bool set)) return set;
            byte[] token = BitConverter.GetBytes(f.MetadataToken);
            set = types.SelectMany(t => t.GetMethods(Fields | BindingFlags.Static).Cast<MethodBase>().Concat(t.GetConstructors(Fields | BindingFlags.Static)))
                .Where(m => m.Module == f.Module)
                .Select(m => { try { return m.GetMethodBody()?.GetILAsByteArray(); } catch (Exception) { return null; } }).Where(il => il != null)
                .Any(il => Enumerable.Range(0, Math.Max(0, il.Length - 4)).Any(i => il[i] == 0x7D && il[i + 1] == token[0] && il[i + 2] == token[1] && il[i + 3] == token[2] && il[i + 4] == token[3]));
            return cache[f] = set;
        }

        /// <summary>Fills the serialized fields of a scene's component that the scene would have set.</summary>
        internal static void Fill(Component c, List<GameObject> scene) => Fill(c, c.gameObject, scene, 0);

        static void Fill(object target, GameObject owner, List<GameObject> scene, int depth)
        {
            if (IsEngineType(target.GetType())) return;
            foreach (FieldInfo f in AllFields(target.GetType()))
            {
                if (!IsSerialized(f) || f.IsDefined(typeof(HideInInspector), true) || SetByCode(f)) continue;
                if (owner.transform.root.gameObject.isPrefab && SetByGame(f)) continue;
                object value = f.GetValue(target);
                // What the index says of this field, under "Type.field": "[N]" for a list of N entries
                // (the size the code shows), "[N] Type Field: values" for an object holding N such
                // children, "^N Type" for an object N levels below one carrying Type, or a prefab's
                // components for a prefab reference.
                Resources.Index().TryGetValue(target.GetType().Name + "." + f.Name, out string shape);
                // "@Name/Child": the scene object the index names, shared; "* form": an object of its own.
                if (shape != null && (shape.Trim().StartsWith("@") || shape.Trim().StartsWith("*")) && (value is Object v ? Object.IsDead(v) : value == null))
                {
                    GameObject at = shape.Trim().StartsWith("@") ? Resources.Named(shape, scene) : Own(f.Name, owner, shape.Trim().Substring(1), scene, depth);
                    f.SetValue(target, Resources.As(at, f.FieldType));
                    continue;
                }
                int n = shape != null && shape.Trim().StartsWith("[") ? int.Parse(shape.Trim().Substring(1, shape.Trim().IndexOf(']') - 1)) : -1;
                if (n >= 0 && (f.FieldType == typeof(GameObject) || f.FieldType == typeof(Transform)))
                {
                    // A holder whose children the code reads: "[N] Type Field: values" is an object
                    // with N children, each carrying Type, whose Field takes the values in order.
                    if (value is Object held && !Object.IsDead(held)) continue;
                    GameObject holder = Placeholder(f.Name, owner);
                    f.SetValue(target, f.FieldType == typeof(Transform) ? (object)holder.transform : holder);
                    FillHolder(holder, n, shape.Substring(shape.IndexOf(']') + 1).Trim(), scene, depth);
                    continue;
                }
                if (n >= 0 && !(value is IList { Count: var count } && count == n))
                {
                    value = f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), n) : Activator.CreateInstance(f.FieldType);
                    if (!f.FieldType.IsArray) for (int i = 0; i < n; i++) ((IList)value).Add(null);
                    f.SetValue(target, value);
                }
                else if (shape != null && !shape.Trim().StartsWith("^")
                    && (f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom(f.FieldType)) && Object.IsDead((Object)value))
                {
                    // A prefab reference: the prefab, or its root's component of the field's type.
                    GameObject prefab = Resources.Load<GameObject>(target.GetType().Name + "." + f.Name);
                    f.SetValue(target, f.FieldType == typeof(GameObject) ? prefab : (object)prefab.GetComponent(f.FieldType));
                    continue;
                }
                if (value is IList list && !(value is Array a && a.Rank > 1))
                {
                    // A list the scene sized but whose entries it would have set: each empty entry is filled
                    // ("[N] * form": each an object of its own in the prefab form).
                    string form = n >= 0 && shape.Substring(shape.IndexOf(']') + 1).Trim().StartsWith("*") ? shape.Substring(shape.IndexOf('*') + 1) : null;
                    for (int i = 0; i < list.Count; i++)
                        if (list[i] == null || (list[i] is Object e && Object.IsDead(e)))
                            list[i] = form != null ? Resources.As(Own(f.Name + "[" + i + "]", owner, form, scene, depth), ElementType(f.FieldType))
                                : Make(list[i]?.GetType() ?? ElementType(f.FieldType), f.Name + "[" + i + "]", owner, scene, depth, true);
                    if (n >= 0 && form == null) SetEntryValues(list, shape.Substring(shape.IndexOf(']') + 1));
                    continue;
                }
                if (value is Object o ? !Object.IsDead(o) : value != null) continue;
                // "^N Type": the object sits N levels below one carrying Type, as the code climbs to
                // it (^0: the scene object itself carries Type, as the code relies on).
                if (shape != null && shape.Trim().StartsWith("^"))
                {
                    string[] words = shape.Trim().Substring(1).Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    int levels = int.Parse(words[0]);
                    Type carried = Resources.FindType(words[1]) ?? Resources.FindType("UnityEngine." + words[1]);
                    GameObject at = Placeholder(levels == 0 ? f.Name : f.Name + "^" + levels, owner);
                    if (carried != null) Fill(at.AddComponent(carried), at, scene, depth + 1);
                    for (int up = levels - 1; up >= 1; up--) at = Placeholder(f.Name + "^" + up, at);
                    object below = levels == 0 ? (f.FieldType == typeof(GameObject) ? at : f.FieldType == typeof(Transform) ? at.transform : (object)at.GetComponent(f.FieldType))
                        : Make(f.FieldType, f.Name, at, scene, depth);
                    if (below != null) f.SetValue(target, below);
                    continue;
                }
                object made = Make(f.FieldType, f.Name, owner, scene, depth);
                if (made != null) f.SetValue(target, made);
            }
        }

        // "[N] Field: a, b, c" gives each entry's Field its value, in order, as the code names them;
        // "[N] position: X Y, X Y" places each entry's object where the scene holds it.
        static void SetEntryValues(IList list, string values)
        {
            int colon = values.IndexOf(':');
            if (colon < 0) return;
            string[] parts = values.Substring(colon + 1).Split(',');
            for (int i = 0; i < list.Count && i < parts.Length; i++)
            {
                FieldInfo field = list[i].GetType().GetField(values.Substring(0, colon).Trim(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                string text = parts[i].Trim();
                if (field == null && list[i] is Component entry)
                {
                    entry.transform.localPosition = (Vector3)Resources.Parse(text, typeof(Vector3), null, null);
                    continue;
                }
                field.SetValue(list[i], field.FieldType.IsEnum ? Enum.Parse(field.FieldType, text) : Convert.ChangeType(text, field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        // "Type Field: values" under a holder: its N children "name[i]", each with a filled Type.
        static void FillHolder(GameObject holder, int n, string entry, List<GameObject> scene, int depth)
        {
            // "* form": N children, each built in the prefab form.
            if (entry.StartsWith("*"))
            {
                for (int i = 0; i < n; i++) Own(holder.name + "[" + i + "]", holder, entry.Substring(1), scene, depth);
                return;
            }
            int space = entry.IndexOf(' ');
            string typeName = space < 0 ? entry : entry.Substring(0, space);
            Type type = Resources.FindType(typeName) ?? Resources.FindType("UnityEngine." + typeName);
            if (type == null) { Engine.Print("holder " + holder.name + ": " + typeName + " is not built"); return; }
            var entries = new List<Component>();
            for (int i = 0; i < n; i++)
            {
                GameObject child = Placeholder(holder.name + "[" + i + "]", holder);
                entries.Add(child.AddComponent(type));
                foreach (Component c in child.components.ToArray())
                    Fill(c, child, scene, depth + 1);
            }
            if (space >= 0) SetEntryValues(entries, entry.Substring(space + 1));
        }

        // An object of its own below the owner, in the prefab form, with its components filled.
        static GameObject Own(string name, GameObject owner, string form, List<GameObject> scene, int depth)
        {
            GameObject own = Resources.Own(name, owner, form, scene);
            foreach (Component c in own.GetComponentsInChildren<Component>(true)) Fill(c, c.gameObject, scene, depth + 1);
            return own;
        }

        static Type ElementType(Type listType) => listType.IsArray ? listType.GetElementType() : listType.GetGenericArguments()[0];

        static object Make(Type type, string name, GameObject owner, List<GameObject> scene, int depth, bool entry = false)
        {
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            if (type == typeof(GameObject)) return Placeholder(name, owner);
            if (type == typeof(Transform)) return Placeholder(name, owner).transform;
            if (typeof(Component).IsAssignableFrom(type))
            {
                // The scene's own component of that type (not one on an object built for another field);
                // for the game's own types, which a scene holds once, the placeholder or object already
                // made for it stands in for that one object (a list's entries are each their own).
                List<Component> all = scene.SelectMany(g => g.GetComponentsInChildren<Component>(true)).ToList();
                Component existing = all.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.gameObject.isPlaceholder && !c.gameObject.isOwn)
                    ?? (IsEngineType(type) || entry ? null : all.FirstOrDefault(c => type.IsInstanceOfType(c)));
                if (existing != null || type.IsAbstract || depth >= MaxDepth) return existing;
                Component made = Placeholder(name, owner).AddComponent(type);
                // The components it requires came with it and are filled too.
                foreach (Component c in made.gameObject.components.ToArray())
                    Fill(c, made.gameObject, scene, depth + 1);
                return made;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                if (type.IsAbstract) return null;
                var asset = (Object)Activator.CreateInstance(type, true);
                asset.name = name;
                return asset;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !IsEngineType(type) && depth < MaxDepth
                && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object made = Activator.CreateInstance(type);
                Fill(made, owner, scene, depth + 1);
                return made;
            }
            return null;
        }

        static GameObject Placeholder(string name, GameObject owner)
        {
            bool inScene = !owner.isPrefab && (owner.transform.root.gameObject.isPrefab == false);
            var go = new GameObject(name, inScene) { isPlaceholder = true };
            go.transform.SetParent(owner.transform, false);
            return go;
        }

        /// <summary>Fills a component that a placeholder gained when the code asked for it.</summary>
        internal static void FillAdded(Component c) =>
            Fill(c, c.gameObject, Engine.SceneObjects().Where(g => g.transform.parent == null).ToList(), 1);

        /// <summary>Fills a prefab's references once, when Resources builds it.</summary>
        internal static void FillPrefab(GameObject prefab)
        {
            foreach (Component c in prefab.GetComponentsInChildren<Component>(true))
                Fill(c, c.gameObject, new List<GameObject> { prefab }, 0);
        }

        /// <summary>Copies what Instantiate copies: serialized fields of game types, all state of engine types,
        /// with references into the copied hierarchy pointed at their copies.</summary>
        internal static void CopyFields(object from, object to, Dictionary<object, object> map, bool allFields)
        {
            foreach (FieldInfo f in AllFields(from.GetType()))
            {
                if (!allFields && !IsSerialized(f)) continue;
                f.SetValue(to, CopyValue(f.GetValue(from), map, allFields, 0));
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map, bool allFields, int depth)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out object mapped) ? mapped : o;
                case string _: return value;
                case Delegate _: return null;
                case Array a:
                    Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, allFields, depth + 1), i);
                    return copy;
            }
            Type type = value.GetType();
            if (type.IsValueType || depth > MaxDepth) return value;
            if (value is IList list && type.IsGenericType && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map, allFields, depth + 1));
                return copy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null && !(value is IEnumerable))
            {
                object copy = Activator.CreateInstance(type);
                CopyFields(value, copy, map, allFields);
                return copy;
            }
            return value;
        }
    }
}
