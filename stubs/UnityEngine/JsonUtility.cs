// Stands in for the Unity engine (UnityEngine.JsonUtility): JSON to and from the fields Unity serializes
// (public or [SerializeField], not [NonSerialized]; nested classes and structs only when [Serializable];
// arrays and List<T>; enums as numbers; properties, dictionaries and interfaces are left alone; a
// reference to another asset, given as its Resources path, is loaded from there).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
			using (JsonDocument doc = Parse(json))
			{
				object o = New(type);
				Fill(o, doc.RootElement);
				return o;
			}
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (objectToOverwrite == null) throw new ArgumentNullException("objectToOverwrite");
			if (string.IsNullOrEmpty(json)) return;
			using (JsonDocument doc = Parse(json)) Fill(objectToOverwrite, doc.RootElement);
		}

		public static string ToJson(object obj) { return ToJson(obj, false); }
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			StringBuilder sb = new StringBuilder();
			WriteObject(sb, obj, prettyPrint, 0);
			return sb.ToString();
		}

		static JsonDocument Parse(string json)
		{
			JsonDocument doc;
			try { doc = JsonDocument.Parse(json); }
			catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
			if (doc.RootElement.ValueKind != JsonValueKind.Object) { doc.Dispose(); throw new ArgumentException("JSON must represent an object type."); }
			return doc;
		}

		static object New(Type t)
		{
			if (t.IsValueType) return Activator.CreateInstance(t);
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		static void Fill(object o, JsonElement e)
		{
			if (e.ValueKind != JsonValueKind.Object) return;
			foreach (FieldInfo f in Player.SerializedFields(o.GetType(), false))
			{
				JsonElement v;
				if (!e.TryGetProperty(f.Name, out v)) continue;
				object value;
				if (Read(v, f.FieldType, f.GetValue(o), out value)) f.SetValue(o, value);
			}
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		static bool Read(JsonElement v, Type t, object existing, out object value)
		{
			value = null;
			if (t == typeof(string))
			{
				if (v.ValueKind == JsonValueKind.String) { value = v.GetString(); return true; }
				if (v.ValueKind == JsonValueKind.Null) { value = ""; return true; }
				return false;
			}
			if (t == typeof(bool))
			{
				if (v.ValueKind != JsonValueKind.True && v.ValueKind != JsonValueKind.False) return false;
				value = v.GetBoolean(); return true;
			}
			if (t.IsEnum || t.IsPrimitive)
			{
				if (v.ValueKind != JsonValueKind.Number) return false;
				if (t == typeof(float)) { value = (float)v.GetDouble(); return true; }
				if (t == typeof(double)) { value = v.GetDouble(); return true; }
				decimal d;
				if (!v.TryGetDecimal(out d)) return false;
				d = decimal.Truncate(d);
				Type it = t.IsEnum ? Enum.GetUnderlyingType(t) : t;
				try { value = Convert.ChangeType(d, it, CultureInfo.InvariantCulture); } catch (OverflowException) { return false; }
				if (t.IsEnum) value = Enum.ToObject(t, value);
				return true;
			}
			if (typeof(Object).IsAssignableFrom(t))
			{
				// In the settings files the project ships, a reference to another asset is its Resources path.
				if (v.ValueKind != JsonValueKind.String) return false;
				// This stub reads a string here as a Resources path and loads the asset from
				// there. Unity stores object references as {"instanceID": n}, as the writer below
				// does, and does not look them up in Resources.
				value = Resources.Load(v.GetString(), t);
				return true;
			}
			if (t.IsArray || IsList(t))
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				List<object> items = new List<object>();
				if (v.ValueKind == JsonValueKind.Array)
					foreach (JsonElement item in v.EnumerateArray())
					{
						object iv;
						items.Add(Read(item, et, null, out iv) ? iv : (et.IsValueType ? Activator.CreateInstance(et) : null));
					}
				else if (v.ValueKind != JsonValueKind.Null) return false;
				if (t.IsArray)
				{
					Array a = Array.CreateInstance(et, items.Count);
					for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
					value = a;
				}
				else
				{
					IList l = (IList)Activator.CreateInstance(t);
					foreach (object i in items) l.Add(i);
					value = l;
				}
				return true;
			}
			if (v.ValueKind != JsonValueKind.Object && v.ValueKind != JsonValueKind.Null) return false;
			object o = existing ?? New(t);
			Fill(o, v);
			value = o;
			return true;
		}

		static void Indent(StringBuilder sb, bool pretty, int level) { if (pretty) { sb.Append('\n'); sb.Append(' ', 4 * level); } }

		static void WriteObject(StringBuilder sb, object o, bool pretty, int level)
		{
			sb.Append('{');
			bool first = true;
			foreach (FieldInfo f in Player.SerializedFields(o.GetType(), false))
			{
				if (!first) sb.Append(',');
				first = false;
				Indent(sb, pretty, level + 1);
				WriteString(sb, f.Name);
				sb.Append(pretty ? ": " : ":");
				WriteValue(sb, f.GetValue(o), f.FieldType, pretty, level + 1);
			}
			if (!first) Indent(sb, pretty, level);
			sb.Append('}');
		}

		static void WriteValue(StringBuilder sb, object v, Type t, bool pretty, int level)
		{
			if (t == typeof(string)) { WriteString(sb, (string)v ?? ""); return; }
			if (t == typeof(bool)) { sb.Append((bool)v ? "true" : "false"); return; }
			if (t == typeof(float)) { sb.Append(((float)v).ToString("R", CultureInfo.InvariantCulture)); return; }
			if (t == typeof(double)) { sb.Append(((double)v).ToString("R", CultureInfo.InvariantCulture)); return; }
			if (t.IsEnum) { sb.Append(Convert.ToInt64(v, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)); return; }
			if (t.IsPrimitive) { sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture)); return; }
			if (typeof(Object).IsAssignableFrom(t))
			{
				Object uo = v as Object;
				sb.Append("{\"instanceID\":").Append(uo ? uo.GetInstanceID() : 0).Append('}');
				return;
			}
			if (t.IsArray || IsList(t))
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				sb.Append('[');
				bool first = true;
				if (v != null)
					foreach (object item in (IEnumerable)v)
					{
						if (!first) sb.Append(',');
						first = false;
						Indent(sb, pretty, level + 1);
						WriteValue(sb, item, et, pretty, level + 1);
					}
				if (!first) Indent(sb, pretty, level);
				sb.Append(']');
				return;
			}
			WriteObject(sb, v ?? New(t), pretty, level);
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
						if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4"));
						else sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}
	}
}
