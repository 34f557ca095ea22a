// Stand-in for UnitySerializer: saves an object's fields as JSON bytes (through Newtonsoft.Json) and loads them back into an existing object.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

public static class UnitySerializer
{
    private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
    {
        ContractResolver = new Resolver(),
        ObjectCreationHandling = ObjectCreationHandling.Replace,
        ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor
    };

    public static byte[] Serialize(object item)
    {
        return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(item, settings));
    }

    public static void DeserializeInto(byte[] data, object instance)
    {
        JsonConvert.PopulateObject(Encoding.UTF8.GetString(data), instance, settings);
    }

    /// <summary>
    /// Public, [SerializeField] and [SerializeThis] fields, or every field of a [SerializeAll]
    /// class; nothing declared by the engine's own types.
    /// </summary>
    private class Resolver : DefaultContractResolver
    {
        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            List<JsonProperty> properties = new List<JsonProperty>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != typeof(object) && t.Namespace != "UnityEngine"; t = t.BaseType)
            {
                bool all = t.IsDefined(typeof(SerializeAllAttribute), false);
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (all || f.IsPublic || f.IsDefined(typeof(UnityEngine.SerializeField), false) || f.IsDefined(typeof(SerializeThisAttribute), false))
                    {
                        JsonProperty property = CreateProperty(f, memberSerialization);
                        property.Readable = true;
                        property.Writable = true;
                        property.Ignored = false;
                        properties.Add(property);
                    }
                }
            }
            return properties;
        }
    }
}
