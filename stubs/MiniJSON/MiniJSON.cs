// Stand-in for the MiniJSON helper: JSON to and from Hashtable/ArrayList/double/string/bool/null, done by System.Text.Json.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.Json;

public class MiniJSON
{
    public static string jsonEncode(object json)
    {
        var stream = new MemoryStream();
        using (var writer = new Utf8JsonWriter(stream)) Write(writer, json);
        return Encoding.UTF8.GetString(stream.ToArray());
    }

    public static object jsonDecode(string json)
    {
        // Null or malformed text throws here, from System.Text.Json. The MiniJSON helper's
        // jsonDecode returns null for null text instead of throwing.
        using (JsonDocument document = JsonDocument.Parse(json)) return Read(document.RootElement);
    }

    static void Write(Utf8JsonWriter writer, object value)
    {
        if (value == null) writer.WriteNullValue();
        else if (value is string || value is char) writer.WriteStringValue(value.ToString());
        else if (value is bool) writer.WriteBooleanValue((bool)value);
        else if (value is IDictionary)
        {
            writer.WriteStartObject();
            foreach (DictionaryEntry entry in (IDictionary)value)
            {
                writer.WritePropertyName(entry.Key.ToString());
                Write(writer, entry.Value);
            }
            writer.WriteEndObject();
        }
        else if (value is IEnumerable)
        {
            writer.WriteStartArray();
            foreach (object item in (IEnumerable)value) Write(writer, item);
            writer.WriteEndArray();
        }
        else writer.WriteNumberValue(Convert.ToDouble(value));
    }

    static object Read(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                var table = new Hashtable();
                foreach (JsonProperty property in element.EnumerateObject()) table[property.Name] = Read(property.Value);
                return table;
            case JsonValueKind.Array:
                var list = new ArrayList();
                foreach (JsonElement item in element.EnumerateArray()) list.Add(Read(item));
                return list;
            case JsonValueKind.String: return element.GetString();
            case JsonValueKind.Number: return element.GetDouble();
            case JsonValueKind.True: return true;
            case JsonValueKind.False: return false;
            default: return null;
        }
    }
}
