// Stand-in for the SmartFox 2X client's data containers (Sfs2X.Entities.Data.SFSObject / SFSArray):
// typed key/value and list containers. Each value keeps the SFS type it was put with, and a getter does a
// hard cast to its own type (a mismatch throws InvalidCastException; a missing key gives the default).
// ToJson/NewFromJsonData are the wire format of this stand-in (shared with stubs/GameServer): every value
// is written as {"t":<type>,"v":<value>}, with types bool, int, long, float, utf, text, obj, arr.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Sfs2X.Entities.Data
{
    public interface ISFSObject
    {
        bool ContainsKey(string key);
        string[] GetKeys();
        bool GetBool(string key);
        int GetInt(string key);
        long GetLong(string key);
        float GetFloat(string key);
        string GetText(string key);
        ISFSArray GetSFSArray(string key);
        ISFSObject GetSFSObject(string key);
        void PutBool(string key, bool value);
        void PutInt(string key, int value);
        void PutLong(string key, long value);
        void PutFloat(string key, float value);
        void PutText(string key, string value);
        void PutUtfString(string key, string value);
        void PutSFSArray(string key, ISFSArray value);
        void PutSFSObject(string key, ISFSObject value);
        string ToJson();
    }

    public interface ISFSArray : IEnumerable
    {
        int Count { get; }
        void AddSFSObject(ISFSObject value);
        void AddUtfString(string value);
    }

    // A value with its SFS type tag.
    internal struct SFSDataWrapper
    {
        public string Type;
        public object Data;

        public SFSDataWrapper(string type, object data)
        {
            Type = type;
            Data = data;
        }

        public JsonNode ToJson()
        {
            JsonNode v = Type switch
            {
                "obj" => ((SFSObject)Data).ToJsonNode(),
                "arr" => new JsonArray(((SFSArray)Data).items.Select(i => i.ToJson()).ToArray()),
                _ => JsonValue.Create(Data),
            };
            return new JsonObject { ["t"] = Type, ["v"] = v };
        }

        public static SFSDataWrapper FromJson(JsonElement e)
        {
            string type = e.GetProperty("t").GetString();
            JsonElement v = e.GetProperty("v");
            object data = type switch
            {
                "bool" => v.GetBoolean(),
                "int" => v.GetInt32(),
                "long" => v.GetInt64(),
                "float" => v.GetSingle(),
                "utf" or "text" => v.GetString(),
                "obj" => SFSObject.FromJson(v),
                "arr" => SFSArray.FromJson(v),
                _ => throw new FormatException("Unknown SFS type " + type),
            };
            return new SFSDataWrapper(type, data);
        }
    }

    public class SFSObject : ISFSObject
    {
        private readonly Dictionary<string, SFSDataWrapper> data = new Dictionary<string, SFSDataWrapper>();

        public bool ContainsKey(string key) { return data.ContainsKey(key); }
        public string[] GetKeys() { return data.Keys.ToArray(); }

        internal T Get<T>(string key)
        {
            // A value read with a getter of another type throws InvalidCastException here, even
            // between numeric types; for example, GetLong on a value stored with PutInt fails,
            // because the boxed int is not unboxed as a long.
            return data.TryGetValue(key, out SFSDataWrapper w) ? (T)w.Data : default(T);
        }

        public bool GetBool(string key) { return Get<bool>(key); }
        public int GetInt(string key) { return Get<int>(key); }
        public long GetLong(string key) { return Get<long>(key); }
        public float GetFloat(string key) { return Get<float>(key); }
        public string GetText(string key) { return Get<string>(key); }
        public ISFSArray GetSFSArray(string key) { return Get<ISFSArray>(key); }
        public ISFSObject GetSFSObject(string key) { return Get<ISFSObject>(key); }

        public void PutBool(string key, bool value) { data[key] = new SFSDataWrapper("bool", value); }
        public void PutInt(string key, int value) { data[key] = new SFSDataWrapper("int", value); }
        public void PutLong(string key, long value) { data[key] = new SFSDataWrapper("long", value); }
        public void PutFloat(string key, float value) { data[key] = new SFSDataWrapper("float", value); }
        public void PutText(string key, string value) { data[key] = new SFSDataWrapper("text", value); }
        public void PutUtfString(string key, string value) { data[key] = new SFSDataWrapper("utf", value); }
        public void PutSFSArray(string key, ISFSArray value) { data[key] = new SFSDataWrapper("arr", value); }
        public void PutSFSObject(string key, ISFSObject value) { data[key] = new SFSDataWrapper("obj", value); }

        // One line of JSON text.
        public string ToJson() { return ToJsonNode().ToJsonString(); }

        /// <summary>
        /// NewFromJsonData here accepts only the tagged {"t","v"} form that ToJson writes: a plain
        /// value such as {"a":1} throws, because "a" holds no "t" member. The SmartFox API parses
        /// plain JSON and infers each value's type.
        /// </summary>
        public static SFSObject NewFromJsonData(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                return FromJson(doc.RootElement);
            }
        }

        internal JsonObject ToJsonNode()
        {
            JsonObject o = new JsonObject();
            foreach (KeyValuePair<string, SFSDataWrapper> kv in data)
            {
                o[kv.Key] = kv.Value.ToJson();
            }
            return o;
        }

        internal static SFSObject FromJson(JsonElement e)
        {
            SFSObject o = new SFSObject();
            foreach (JsonProperty p in e.EnumerateObject())
            {
                o.data[p.Name] = SFSDataWrapper.FromJson(p.Value);
            }
            return o;
        }
    }

    public class SFSArray : ISFSArray
    {
        internal readonly List<SFSDataWrapper> items = new List<SFSDataWrapper>();

        public int Count { get { return items.Count; } }

        public void AddSFSObject(ISFSObject value) { items.Add(new SFSDataWrapper("obj", value)); }
        public void AddUtfString(string value) { items.Add(new SFSDataWrapper("utf", value)); }

        // Enumerates the elements' values (an SFSObject for each object element).
        public IEnumerator GetEnumerator()
        {
            return items.Select(i => i.Data).GetEnumerator();
        }

        internal static SFSArray FromJson(JsonElement e)
        {
            SFSArray a = new SFSArray();
            foreach (JsonElement item in e.EnumerateArray())
            {
                a.items.Add(SFSDataWrapper.FromJson(item));
            }
            return a;
        }
    }
}
