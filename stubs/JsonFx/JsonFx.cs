// Stand-in for JsonFx as bundled in Pathfinding.Serialization: JsonWriter/JsonReader hand on to Newtonsoft.Json, writing
// public fields and read/write properties as JsonFx does, renamed by JsonName and skipped by JsonIgnore.
using System;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Pathfinding.Serialization.JsonFx
{
    public class JsonNameAttribute : Attribute
    {
        public JsonNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class JsonIgnoreAttribute : Attribute
    {
    }

    internal class JsonFxContractResolver : DefaultContractResolver
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new JsonFxContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace
        };

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            property.PropertyName = member.GetCustomAttribute<JsonNameAttribute>()?.Name ?? property.PropertyName;
            property.Ignored |= member.IsDefined(typeof(JsonIgnoreAttribute)) || member is PropertyInfo p && p.GetSetMethod() == null;
            return property;
        }
    }

    public static class JsonWriter
    {
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, JsonFxContractResolver.Settings);
        }
    }

    public static class JsonReader
    {
        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, JsonFxContractResolver.Settings);
        }

        public static object Deserialize(string json, Type type)
        {
            return JsonConvert.DeserializeObject(json, type, JsonFxContractResolver.Settings);
        }
    }
}
