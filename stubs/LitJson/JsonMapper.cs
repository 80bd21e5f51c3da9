// Stand-in for LitJson (not served here): JsonMapper and JsonData handing on to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace LitJson
{
    public static class JsonMapper
    {
        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(Plain(obj));
        }

        // A JSON null gives a null JsonData, as LitJson does.
        public static JsonData ToObject(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return JsonData.Wrap(document.RootElement.Clone());
            }
        }

        // Hashtables and other non-generic collections made into what System.Text.Json writes as they are.
        private static object Plain(object obj)
        {
            if (obj == null || obj is string) return obj;
            IDictionary dictionary = obj as IDictionary;
            if (dictionary != null)
            {
                Dictionary<string, object> plain = new Dictionary<string, object>();
                foreach (DictionaryEntry entry in dictionary) plain[Convert.ToString(entry.Key)] = Plain(entry.Value);
                return plain;
            }
            IEnumerable list = obj as IEnumerable;
            if (list != null)
            {
                List<object> plain = new List<object>();
                foreach (object item in list) plain.Add(Plain(item));
                return plain;
            }
            return obj;
        }
    }

    /// <summary>
    /// Read-only here: only a string-key indexer and ToString, whereas LitJson's JsonData can also
    /// be built, changed, indexed by position and cast to numbers.
    /// </summary>
    public class JsonData
    {
        private readonly JsonElement element;

        private JsonData(JsonElement element)
        {
            this.element = element;
        }

        internal static JsonData Wrap(JsonElement element)
        {
            return element.ValueKind == JsonValueKind.Null ? null : new JsonData(element);
        }

        public JsonData this[string key]
        {
            get
            {
                if (element.ValueKind != JsonValueKind.Object) throw new InvalidOperationException("JsonData is not an object");
                JsonElement child;
                if (!element.TryGetProperty(key, out child)) throw new KeyNotFoundException(key);
                return Wrap(child);
            }
        }

        public override string ToString()
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.String: return element.GetString();
                case JsonValueKind.True: return "True";
                case JsonValueKind.False: return "False";
                // Objects and arrays give their raw JSON text in this stub, whereas LitJson's
                // JsonData.ToString gives a fixed label for them.
                default: return element.GetRawText();
            }
        }
    }
}
