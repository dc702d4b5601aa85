// Stand-in for UnityEngine.JsonUtility, real: the fields Unity serializes (public or [SerializeField], not [NonSerialized]), recursively for [Serializable] types, arrays and List<T>; enums as numbers; Unity value types as their fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly engine = typeof(Object).Assembly;

        // Unity's value types are written as the fields Unity names.
        static readonly Dictionary<Type, string[]> unityStructs = new Dictionary<Type, string[]>
        {
            [typeof(Vector2)] = new[] { "x", "y" }, [typeof(Vector3)] = new[] { "x", "y", "z" }, [typeof(Vector4)] = new[] { "x", "y", "z", "w" },
            [typeof(Quaternion)] = new[] { "x", "y", "z", "w" }, [typeof(Color)] = new[] { "r", "g", "b", "a" }, [typeof(Color32)] = new[] { "r", "g", "b", "a" },
            [typeof(Vector2Int)] = new[] { "x", "y" }, [typeof(Vector3Int)] = new[] { "x", "y", "z" }, [typeof(Rect)] = new[] { "x", "y", "width", "height" },
        };

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var t = obj.GetType();
            if (IsLeaf(t) || t.IsArray || IsList(t)) return "{}";
            var sb = new StringBuilder();
            WriteObject(sb, obj, t, prettyPrint, 0);
            return sb.ToString();
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type) && (typeof(MonoBehaviour).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type)))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            var node = Parse(json);
            if (IsLeaf(type) || type.IsArray || IsList(type)) return type.IsValueType ? Activator.CreateInstance(type) : null;
            object target = New(type);
            return ReadInto(node as JsonObject, target, type);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            if (string.IsNullOrEmpty(json)) return;
            ReadInto(Parse(json) as JsonObject, objectToOverwrite, objectToOverwrite.GetType());
        }

        static JsonNode Parse(string json)
        {
            try { return JsonNode.Parse(json); }
            catch (Exception e) { throw new ArgumentException("JSON parse error: " + e.Message); }
        }

        // ---- which fields and types are serialized ----

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                if (t.Assembly == engine && (t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject))) break;
                chain.Insert(0, t);
            }
            foreach (var t in chain)
                foreach (var f in t.GetFields(InstanceFields))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                    if (!Supported(f.FieldType)) continue;
                    yield return f;
                }
        }

        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static bool IsLeaf(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal);

        static bool SupportedElement(Type t) => IsLeaf(t) || unityStructs.ContainsKey(t) || t == typeof(Bounds) || typeof(Object).IsAssignableFrom(t) || Composite(t);
        static bool Supported(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && SupportedElement(t.GetElementType()) && !t.GetElementType().IsArray && !IsList(t.GetElementType());
            if (IsList(t)) { var e = t.GetGenericArguments()[0]; return SupportedElement(e) && !e.IsArray && !IsList(e); }
            return SupportedElement(t);
        }
        static bool Composite(Type t) =>
            !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
            && t.IsDefined(typeof(SerializableAttribute), false) && !(t.IsGenericType && t.GetGenericTypeDefinition().Namespace?.StartsWith("System") == true) && t.Namespace?.StartsWith("System") != true;

        static object New(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        // ---- writing ----

        static void Indent(StringBuilder sb, bool pretty, int depth) { if (pretty) sb.Append('\n').Append(' ', depth * 4); }

        static void WriteObject(StringBuilder sb, object obj, Type type, bool pretty, int depth)
        {
            if (obj == null) obj = New(type);
            sb.Append('{');
            bool first = true;
            if (depth > 10) { sb.Append('}'); return; } // Unity's depth limit, which also ends self-referencing types
            if (unityStructs.TryGetValue(type, out var names))
                foreach (var n in names)
                {
                    var p = type.GetProperty(n) as MemberInfo ?? type.GetField(n);
                    var v = p is PropertyInfo pi ? pi.GetValue(obj) : ((FieldInfo)p).GetValue(obj);
                    Member(sb, ref first, n, v, v.GetType(), pretty, depth);
                }
            else if (type == typeof(Bounds))
            {
                var b = (Bounds)obj;
                Member(sb, ref first, "m_Center", b.center, typeof(Vector3), pretty, depth);
                Member(sb, ref first, "m_Extent", b.extents, typeof(Vector3), pretty, depth);
            }
            else
                foreach (var f in Fields(type)) Member(sb, ref first, f.Name, f.GetValue(obj), f.FieldType, pretty, depth);
            if (!first) Indent(sb, pretty, depth);
            sb.Append('}');
        }

        static void Member(StringBuilder sb, ref bool first, string name, object value, Type type, bool pretty, int depth)
        {
            if (!first) sb.Append(',');
            first = false;
            Indent(sb, pretty, depth + 1);
            WriteString(sb, name);
            sb.Append(pretty ? ": " : ":");
            WriteValue(sb, value, type, pretty, depth + 1);
        }

        static void WriteValue(StringBuilder sb, object v, Type type, bool pretty, int depth)
        {
            if (type == typeof(string)) { WriteString(sb, (string)v ?? ""); return; }
            if (type == typeof(bool)) { sb.Append((bool)v ? "true" : "false"); return; }
            if (type.IsEnum) { sb.Append(Convert.ToInt64(v, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)); return; }
            if (type == typeof(char)) { sb.Append(((int)(char)v).ToString(CultureInfo.InvariantCulture)); return; }
            if (type == typeof(float)) { WriteNumber(sb, (float)v, ((float)v).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (type == typeof(double)) { WriteNumber(sb, (double)v, ((double)v).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (type.IsPrimitive || type == typeof(decimal)) { sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture)); return; }
            if (typeof(Object).IsAssignableFrom(type))
            {
                var o = v as Object;
                sb.Append(pretty ? "{\"instanceID\": " : "{\"instanceID\":").Append(o != null ? o.GetInstanceID() : 0).Append('}');
                return;
            }
            if (type.IsArray || IsList(type))
            {
                var elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = v as IList;
                sb.Append('[');
                if (items != null && items.Count > 0)
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (i > 0) sb.Append(',');
                        Indent(sb, pretty, depth + 1);
                        WriteValue(sb, items[i], elem, pretty, depth + 1);
                    }
                    Indent(sb, pretty, depth);
                }
                sb.Append(']');
                return;
            }
            WriteObject(sb, v, type, pretty, depth);
        }

        static void WriteNumber(StringBuilder sb, double d, string text)
        {
            if (double.IsNaN(d)) sb.Append("\"NaN\"");
            else if (double.IsPositiveInfinity(d)) sb.Append("\"Infinity\"");
            else if (double.IsNegativeInfinity(d)) sb.Append("\"-Infinity\"");
            else sb.Append(text);
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        // ---- reading ----

        static object ReadInto(JsonObject obj, object target, Type type)
        {
            if (obj == null) return target;
            if (unityStructs.TryGetValue(type, out var names))
            {
                foreach (var n in names)
                {
                    if (!obj.TryGetPropertyValue(n, out var node)) continue;
                    var p = type.GetProperty(n);
                    if (p != null && p.CanWrite) p.SetValue(target, Read(node, p.PropertyType, p.GetValue(target)));
                    else { var f = type.GetField(n); if (f != null) f.SetValue(target, Read(node, f.FieldType, f.GetValue(target))); }
                }
                return target;
            }
            if (type == typeof(Bounds))
            {
                var b = (Bounds)target;
                if (obj.TryGetPropertyValue("m_Center", out var c)) b.center = (Vector3)Read(c, typeof(Vector3), b.center);
                if (obj.TryGetPropertyValue("m_Extent", out var e)) b.extents = (Vector3)Read(e, typeof(Vector3), b.extents);
                return b;
            }
            foreach (var f in Fields(type))
                if (obj.TryGetPropertyValue(f.Name, out var node))
                    f.SetValue(target, Read(node, f.FieldType, f.GetValue(target)));
            return target;
        }

        static object Read(JsonNode node, Type type, object current)
        {
            if (type == typeof(string)) return node is JsonValue sv && sv.TryGetValue<string>(out var s) ? s : (node == null ? "" : node.ToJsonString());
            if (type == typeof(bool)) return node is JsonValue bv && bv.TryGetValue<bool>(out var b) ? b : Number(node) != 0;
            if (type.IsEnum)
            {
                if (node is JsonValue ev && ev.TryGetValue<string>(out var en) && Enum.GetNames(type).Contains(en)) return Enum.Parse(type, en);
                return Enum.ToObject(type, (long)Number(node));
            }
            if (type == typeof(char)) return (char)(int)Number(node);
            if (type.IsPrimitive || type == typeof(decimal))
            {
                double d = Number(node);
                if (type == typeof(float)) return (float)d;
                if (type == typeof(double)) return d;
                if (type == typeof(decimal)) return (decimal)d;
                return Convert.ChangeType(Math.Truncate(d), type, CultureInfo.InvariantCulture);
            }
            if (typeof(Object).IsAssignableFrom(type)) return current;
            if (type.IsArray || IsList(type))
            {
                var elem = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var items = (node as JsonArray)?.Select(n => Read(n, elem, elem.IsValueType ? Activator.CreateInstance(elem) : null)).ToList() ?? new List<object>();
                if (type.IsArray)
                {
                    var a = Array.CreateInstance(elem, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (var i in items) list.Add(i);
                return list;
            }
            var target = current ?? New(type);
            return ReadInto(node as JsonObject, target, type);
        }

        static double Number(JsonNode node)
        {
            if (node is JsonValue v)
            {
                if (v.TryGetValue<double>(out var d)) return d;
                if (v.TryGetValue<bool>(out var b)) return b ? 1 : 0;
                if (v.TryGetValue<string>(out var s))
                {
                    if (s == "NaN") return double.NaN;
                    if (s == "Infinity") return double.PositiveInfinity;
                    if (s == "-Infinity") return double.NegativeInfinity;
                    if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
                }
            }
            return 0;
        }
    }
}
