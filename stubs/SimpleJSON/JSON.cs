// Stand-in for SimpleJSON's JSON and JSONNode (the library isn't here): reads with System.Text.Json; its enums are in src/Scripts/SimpleJSON.cs.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>The document's root; throws (JsonException) on text that isn't JSON.</summary>
        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument document = JsonDocument.Parse(aJSON))
            {
                return new JSONNode(document.RootElement.Clone());
            }
        }
    }

    public class JSONNode
    {
        private readonly JsonElement element;

        internal JSONNode(JsonElement element)
        {
            this.element = element;
        }

        /// <summary>The member of that name of an object; null when there is none.</summary>
        public JSONNode this[string aKey]
        {
            get
            {
                return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out JsonElement value) ? new JSONNode(value) : null;
            }
        }

        /// <summary>A string's text, null for JSON null or a missing node, else the JSON text (numbers, true, false, objects, arrays).</summary>
        public static implicit operator string(JSONNode d)
        {
            if (d == null)
            {
                return null;
            }
            switch (d.element.ValueKind)
            {
                case JsonValueKind.String:
                    return d.element.GetString();
                case JsonValueKind.Null:
                    return null;
                default:
                    return d.element.GetRawText();
            }
        }
    }
}
