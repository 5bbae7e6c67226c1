// Stand-in for Unity's serializer, written for this project: serialized fields, data applied by field name, clones for Instantiate, blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Serial
    {
        static Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();
        static Dictionary<Type, FieldInfo[]> copied = new Dictionary<Type, FieldInfo[]>();
        static Dictionary<string, string> dataFiles = new Dictionary<string, string>();
        const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static bool IsStub(Type t) { return t.Assembly == typeof(Serial).Assembly; }
        static bool IsEngineBase(Type t) { return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(object) || t == typeof(ValueType); }
        internal static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
        static Type ElementType(Type t) { return t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0]; }

        // A plain class Unity's serializer would store by value: [Serializable], not a delegate, not a BCL type.
        internal static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t != typeof(string)
                && t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static bool IsSerializableType(Type t)
        {
            // Any struct passes here, while Unity serializes a custom struct only if it carries
            // [Serializable].
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
            if ((t.IsArray && t.GetArrayRank() == 1) || IsList(t)) return IsSerializableType(ElementType(t)) && !ElementType(t).IsArray && !IsList(ElementType(t));
            return IsSerializableClass(t);
        }

        // Fields Unity serializes: public or [SerializeField], not [NonSerialized], static or readonly; base classes included.
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] result;
            if (serialized.TryGetValue(type, out result)) return result;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(InstanceFields))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && IsSerializableType(f.FieldType))
                        list.Add(f);
            return serialized[type] = list.ToArray();
        }

        // Fields a clone gets: the serialized ones, and every field of a stand-in class (its state is what Unity's native side keeps).
        static FieldInfo[] CopiedFields(Type type)
        {
            FieldInfo[] result;
            if (copied.TryGetValue(type, out result)) return result;
            List<FieldInfo> list = new List<FieldInfo>(SerializedFields(type));
            for (Type t = type; t != null && !IsEngineBase(t); t = t.BaseType)
                if (IsStub(t))
                    foreach (FieldInfo f in t.GetFields(InstanceFields))
                        if (!list.Contains(f) && !f.IsDefined(typeof(NonSerializedAttribute), false)) list.Add(f);
            return copied[type] = list.ToArray();
        }

        internal static object Create(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        // ---------------------------------------------------------------- clone

        internal static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in CopiedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        // References to objects inside the cloned tree point at their clones; plain serializable data is copied.
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object mapped;
            if (map.TryGetValue(v, out mapped)) return mapped;
            Type t = v.GetType();
            if (v is Object || t.IsValueType || v is string) return v;
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                Array a = (Array)v, copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (IsList(t))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) list.Add(CopyValue(item, map));
                return list;
            }
            if (IsSerializableClass(t))
            {
                object copy = Create(t);
                // Recording the copy before filling its fields keeps an instance that several
                // fields share, or one that refers back to itself, shared in the clone; Unity's
                // by-value serializer gives each field its own copy.
                map[v] = copy;
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }

        // ---------------------------------------------------------------- data files and JSON

        // Applies Resources/<TypeName>.json to a component added while a scene or prefab builds.
        internal static void ApplyData(Component c)
        {
            string name = c.GetType().Name, text;
            if (!dataFiles.TryGetValue(name, out text))
            {
                string path = Resources.DataPath(name);
                dataFiles[name] = text = File.Exists(path) ? File.ReadAllText(path) : null;
            }
            if (text == null) return;
            try { Overwrite(text, c); }
            catch (Exception e) { Debug.LogError("Data file " + name + ".json could not be applied: " + e.Message); }
        }

        internal static void Overwrite(string json, object target)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
                Overwrite(doc.RootElement, target);
        }

        static void Overwrite(JsonElement obj, object target)
        {
            if (obj.ValueKind != JsonValueKind.Object) return;
            FieldInfo[] fields = target.GetType().IsValueType ? target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public) : SerializedFields(target.GetType());
            foreach (FieldInfo f in fields)
            {
                JsonElement el;
                object value;
                if (obj.TryGetProperty(f.Name, out el) && Read(el, f.FieldType, f.GetValue(target), out value)) f.SetValue(target, value);
            }
        }

        static bool Read(JsonElement el, Type t, object existing, out object result)
        {
            result = null;
            JsonValueKind k = el.ValueKind;
            if (k == JsonValueKind.Null || k == JsonValueKind.Undefined) return false;
            if (t == typeof(string)) { result = k == JsonValueKind.String ? el.GetString() : el.GetRawText(); return true; }
            if (t == typeof(bool)) { result = k == JsonValueKind.True || (k == JsonValueKind.Number && el.GetDouble() != 0) || (k == JsonValueKind.String && el.GetString().ToLowerInvariant() == "true"); return true; }
            if (t.IsEnum)
            {
                result = k == JsonValueKind.String ? Enum.Parse(t, el.GetString(), true) : Enum.ToObject(t, el.GetInt64());
                return true;
            }
            if (t.IsPrimitive || t == typeof(decimal))
            {
                double d = k == JsonValueKind.Number ? el.GetDouble() : double.Parse(el.GetString(), CultureInfo.InvariantCulture);
                result = Convert.ChangeType(d, t, CultureInfo.InvariantCulture);
                return true;
            }
            if (t.IsArray || IsList(t))
            {
                Type e = ElementType(t);
                int n = k == JsonValueKind.Number ? el.GetInt32() : k == JsonValueKind.Array ? el.GetArrayLength() : -1;
                if (n < 0) return false;
                IList list = t.IsArray ? (IList)Array.CreateInstance(e, n) : (IList)Activator.CreateInstance(t);
                // a count for an array of objects: that many entries, filled by placeholders
                bool objects = typeof(Object).IsAssignableFrom(e);
                int i = 0;
                if (objects || k == JsonValueKind.Number) { if (!t.IsArray) for (; i < n; i++) list.Add(null); }
                else foreach (JsonElement item in el.EnumerateArray())
                    {
                        object v;
                        if (!Read(item, e, null, out v)) v = e.IsValueType ? Activator.CreateInstance(e) : null;
                        if (t.IsArray) list[i++] = v; else list.Add(v);
                    }
                result = list;
                return true;
            }
            if (typeof(Object).IsAssignableFrom(t) || k != JsonValueKind.Object) return false;
            object target = existing ?? Create(t);
            Overwrite(el, target);
            result = target;
            return true;
        }

        // ---------------------------------------------------------------- blank placeholders

        // Fills every still-null serialized reference of the components just built (and of the placeholders it creates).
        internal static void FillPlaceholders(List<Component> built)
        {
            Dictionary<Component, int> depth = new Dictionary<Component, int>();
            for (int i = 0; i < built.Count; i++)
            {
                Component c = built[i];
                if (c.engDestroyed || c is Transform) continue;
                int d;
                depth.TryGetValue(c, out d);
                if (d > 8) continue;
                int before = built.Count;
                Fill(c, c, built, depth, "", 0);
                // placeholders made for c sit one level deeper
                for (int j = before; j < built.Count; j++) depth[built[j]] = d + 1;
            }
        }

        static void Fill(object target, Component owner, List<Component> built, Dictionary<Component, int> depth, string prefix, int level)
        {
            if (level > 7) return;
            List<FieldInfo> fields = new List<FieldInfo>();
            foreach (FieldInfo f in SerializedFields(target.GetType()))
                if (!f.IsDefined(typeof(HideInInspector), false)) fields.Add(f);
            foreach (FieldInfo f in fields)
            {
                Type t = f.FieldType;
                object v = f.GetValue(target);
                string name = prefix + f.Name;
                if (t.IsArray || IsList(t))
                {
                    Type e = ElementType(t);
                    IList list = (IList)v ?? (t.IsArray ? (IList)Array.CreateInstance(e, 0) : (IList)Activator.CreateInstance(t));
                    if (v == null) f.SetValue(target, list);
                    for (int i = 0; i < list.Count; i++)
                        list[i] = FillValue(e, list[i], owner, built, depth, name + "[" + i + "]", true, null, level);
                }
                else if (t == typeof(string) || typeof(Object).IsAssignableFrom(t) || IsSerializableClass(t))
                {
                    int same = 0;
                    foreach (FieldInfo g in fields) if (g.FieldType == t) same++;
                    bool several = same > 1;
                    object filled = FillValue(t, v, owner, built, depth, name, several, target, level);
                    if (!ReferenceEquals(filled, v)) f.SetValue(target, filled);
                }
            }
        }

        static object FillValue(Type t, object v, Component owner, List<Component> built, Dictionary<Component, int> depth, string name, bool forceNew, object declaring, int level)
        {
            if (t == typeof(string)) return v ?? "";
            if (IsSerializableClass(t))
            {
                if (v == null) v = Create(t);
                Fill(v, owner, built, depth, name + ".", level + 1);
                return v;
            }
            if (!typeof(Object).IsAssignableFrom(t) || !ReferenceEquals(v, null)) return v;
            // Unity leaves an unassigned object reference null; here a null GameObject or
            // Transform field gets a new child object named after the field path, and a null field
            // of another non-component Object type gets a blank instance.
            if (t == typeof(GameObject)) return NewChild(owner, name);
            if (t == typeof(Transform)) return NewChild(owner, name).transform;
            if (typeof(Component).IsAssignableFrom(t))
            {
                // a game component the scene or prefab already has: that one
                if (!IsStub(t) && (!forceNew || t.IsAbstract))
                    foreach (Component c in built)
                        if (t.IsInstanceOfType(c) && !ReferenceEquals(c, declaring) && !c.engDestroyed) return c;
                if (t.IsAbstract || IsEngineBase(t)) return null;
                return NewChild(owner, name).AddComponent(t);
            }
            if (t.IsAbstract || t == typeof(Object)) return null;
            Object blank = (Object)Create(t);
            blank.name = name;
            return blank;
        }

        static GameObject NewChild(Component owner, string name)
        {
            GameObject go = new GameObject(name);
            Engine.Reparent(go.transform, owner.transform);
            return go;
        }
    }
}
