// Stand-in for Facebook.MiniJSON.Json (the Facebook SDK for Unity's copy of MiniJSON): Serialize and
// Deserialize with MiniJSON's shapes (objects are Dictionary<string, object>, arrays List<object>,
// numbers long or double, then string, bool and null), the JSON work handed on to Newtonsoft.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        /// <summary>Parses json; null if it is not valid JSON.</summary>
        public static object Deserialize(string json)
        {
            if (json == null)
                return null;
            try
            {
                using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double })
                    return FromToken(JToken.ReadFrom(reader));
            }
            catch (JsonException)
            {
                return null;
            }
        }

        static object FromToken(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var table = new Dictionary<string, object>();
                    foreach (var property in (JObject)token)
                        table[property.Key] = FromToken(property.Value);
                    return table;
                case JTokenType.Array:
                    var list = new List<object>();
                    foreach (var item in (JArray)token)
                        list.Add(FromToken(item));
                    return list;
                case JTokenType.Integer:
                    var value = ((JValue)token).Value;
                    return value is long ? value : Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case JTokenType.Float:
                    return Convert.ToDouble(((JValue)token).Value, CultureInfo.InvariantCulture);
                case JTokenType.Boolean:
                    return (bool)token;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return token.ToString();
            }
        }

        /// <summary>Writes obj as JSON: dictionaries as objects, lists as arrays, numbers, strings,
        /// bools and null as themselves, anything else as the string of its ToString().</summary>
        public static string Serialize(object obj)
        {
            return ToToken(obj).ToString(Formatting.None);
        }

        static JToken ToToken(object value)
        {
            if (value == null)
                return JValue.CreateNull();
            if (value is string || value is bool || value is char)
                return new JValue(value);
            var dictionary = value as IDictionary;
            if (dictionary != null)
            {
                var table = new JObject();
                foreach (DictionaryEntry entry in dictionary)
                    table[entry.Key.ToString()] = ToToken(entry.Value);
                return table;
            }
            var list = value as IList;
            if (list != null)
            {
                var array = new JArray();
                foreach (var item in list)
                    array.Add(ToToken(item));
                return array;
            }
            if (value is float)
                return new JValue(double.Parse(((float)value).ToString("R", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture));
            if (value is int || value is uint || value is long || value is sbyte || value is byte || value is short || value is ushort || value is ulong
                || value is double || value is decimal)
                return new JValue(value);
            return new JValue(value.ToString());
        }
    }
}
