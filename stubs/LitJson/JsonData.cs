// Stand-in for LitJson (LitJson.JsonMapper, LitJson.JsonData) and for the copy of it that ships with the
// SmartFox 2X client (SFSLitJson): parses JSON text into a JsonData tree read through indexers, Count and
// explicit casts. The parsing itself is done by System.Text.Json. SFSLitJson's types derive from LitJson's.
using System.Linq;
using System.Text.Json;

namespace LitJson
{
    public class JsonData
    {
        private readonly JsonElement element;

        public JsonData(JsonElement element)
        {
            this.element = element;
        }

        // Number of elements of an array, or of members of an object.
        public int Count
        {
            get { return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : element.EnumerateObject().Count(); }
        }

        public JsonData this[int index]
        {
            get { return new JsonData(element[index]); }
        }

        // A missing member throws KeyNotFoundException, as in LitJson.
        public JsonData this[string name]
        {
            get { return new JsonData(element.GetProperty(name)); }
        }

        public static explicit operator int(JsonData data) { return data.element.GetInt32(); }
        public static explicit operator double(JsonData data) { return data.element.GetDouble(); }
        public static explicit operator bool(JsonData data) { return data.element.GetBoolean(); }
        public static explicit operator string(JsonData data) { return data.element.GetString(); }
    }

    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            return new JsonData(JsonDocument.Parse(json).RootElement);
        }
    }
}

namespace SFSLitJson
{
    public class JsonData : LitJson.JsonData
    {
        public JsonData(JsonElement element) : base(element) { }
    }

    public static class JsonMapper
    {
        public static JsonData ToObject(string json)
        {
            return new JsonData(JsonDocument.Parse(json).RootElement);
        }
    }
}
