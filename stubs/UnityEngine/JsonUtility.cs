// Stand-in for the Unity engine's JsonUtility: Unity's serialization rules, the JSON work handed
// to Newtonsoft.Json.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        private static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
        });

        public static string ToJson(object obj) => ToJson(obj, false);

        /// <summary>
        /// Unity writes public fields and [SerializeField] fields of [Serializable] types (and of
        /// Unity objects), never properties; null strings as "", pretty print with 4 spaces.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj is null)
            {
                return "";
            }

            var type = obj.GetType();
            if (type.IsPrimitive || type == typeof(string) || typeof(IEnumerable).IsAssignableFrom(type))
            {
                throw new ArgumentException("JSON must represent an object type.");
            }

            using var text = new StringWriter();
            using var writer = new JsonTextWriter(text)
            {
                Formatting = prettyPrint ? Formatting.Indented : Formatting.None,
                Indentation = 4,
            };
            Serializer.Serialize(writer, obj);
            return text.ToString();
        }

        private sealed class UnityContractResolver : DefaultContractResolver
        {
            protected override System.Collections.Generic.List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return objectType
                    .GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    .Where(f => IsSerializable(f.FieldType))
                    .Cast<MemberInfo>()
                    .ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = true;
                if (property.PropertyType == typeof(string))
                {
                    property.ValueProvider = new EmptyForNull(property.ValueProvider);
                }
                return property;
            }

            private static bool IsSerializable(Type type)
            {
                if (type.IsArray)
                {
                    // Arrays of arrays and multidimensional arrays pass here, though Unity writes
                    // neither.
                    return IsSerializable(type.GetElementType());
                }
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>))
                {
                    return IsSerializable(type.GetGenericArguments()[0]);
                }
                return type.IsPrimitive || type.IsEnum || type == typeof(string) ||
                       typeof(Object).IsAssignableFrom(type) || type.IsDefined(typeof(SerializableAttribute), false);
            }
        }

        private sealed class EmptyForNull : IValueProvider
        {
            private readonly IValueProvider _inner;
            public EmptyForNull(IValueProvider inner) => _inner = inner;
            public void SetValue(object target, object value) => _inner.SetValue(target, value);
            public object GetValue(object target) => _inner.GetValue(target) ?? "";
        }
    }
}
