// Stand-in for an Android device's java.util collections and org.json, reached through the
// engine stand-in's Java bridge; Newtonsoft.Json does the JSON work.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace java.util
{
    public sealed class Iterator
    {
        private readonly IEnumerator<object> _items;
        private bool _hasNext;

        public Iterator(IEnumerable<object> items)
        {
            // Copies the items, so later changes go unseen instead of raising Java's
            // ConcurrentModificationException.
            _items = items.ToList().GetEnumerator();
            _hasNext = _items.MoveNext();
        }

        public bool hasNext() => _hasNext;

        /// <summary>
        /// Past the end this returns null, where Java throws NoSuchElementException.
        /// </summary>
        public object next()
        {
            var item = _items.Current;
            _hasNext = _items.MoveNext();
            return item;
        }
    }

    public sealed class ArrayList
    {
        internal readonly List<object> Items = new List<object>();

        public bool add(object item)
        {
            Items.Add(item);
            return true;
        }

        public object get(int index) => Items[index];
        public int size() => Items.Count;
        public void clear() => Items.Clear();
        public Iterator iterator() => new Iterator(Items);
    }

    public sealed class HashSet
    {
        internal readonly List<object> Items = new List<object>();

        public HashSet()
        {
        }

        internal HashSet(IEnumerable<object> items) => Items.AddRange(items.Distinct());

        public bool add(object item)
        {
            if (contains(item)) return false;
            Items.Add(item);
            return true;
        }

        public bool addAll(HashSet other) => other.Items.Select(add).ToList().Any(added => added);
        public bool contains(object item) => Items.Contains(item);
        public int size() => Items.Count;
        public Iterator iterator() => new Iterator(Items);
    }

    public sealed class HashMap
    {
        internal readonly Dictionary<object, object> Entries = new Dictionary<object, object>();

        public object put(object key, object value)
        {
            // A null key throws here, though Java's HashMap accepts one.
            Entries.TryGetValue(key, out var previous);
            Entries[key] = value;
            return previous;
        }
    }

    /// <summary>
    /// Sets made here keep insertion order, not Java's declaration order, and noneOf ignores its
    /// class.
    /// </summary>
    public static class EnumSet
    {
        // Java's overloads: one to five elements, then a first element and an array of the rest.
        public static HashSet of(object e1) => new HashSet(new[] { e1 });
        public static HashSet of(object e1, object e2) => new HashSet(new[] { e1, e2 });
        public static HashSet of(object e1, object e2, object e3) => new HashSet(new[] { e1, e2, e3 });
        public static HashSet of(object e1, object e2, object e3, object e4) => new HashSet(new[] { e1, e2, e3, e4 });
        public static HashSet of(object e1, object e2, object e3, object e4, object e5) => new HashSet(new[] { e1, e2, e3, e4, e5 });
        public static HashSet of(object first, object[] rest) => new HashSet(rest.Prepend(first));
        public static HashSet noneOf(System.Type enumClass) => new HashSet();
    }
}

namespace org.json
{
    public sealed class JSONObject
    {
        internal readonly JObject Json;

        public JSONObject(string text) => Json = JObject.Parse(text);

        /// <summary>Map values may be strings, boxed numbers and JSON objects or arrays.</summary>
        public JSONObject(java.util.HashMap map) =>
            Json = new JObject(map.Entries.Select(e => new JProperty((string)e.Key, ToToken(e.Value))));

        public java.util.Iterator keys() => new java.util.Iterator(Json.Properties().Select(p => (object)p.Name));

        /// <summary>
        /// A missing key gives null, where org.json throws JSONException.
        /// </summary>
        public object get(string key) => FromToken(Json[key]);

        public override string ToString() => Json.ToString(Formatting.None);

        internal static JToken ToToken(object value) => value switch
        {
            JSONObject o => o.Json,
            JSONArray a => a.Json,
            java.lang.Integer or java.lang.Long or java.lang.Short or java.lang.Byte => new JValue(((java.lang.Number)value).longValue()),
            java.lang.Number n => new JValue(n.doubleValue()),
            java.lang.Boolean b => new JValue(b.booleanValue()),
            _ => value == null ? JValue.CreateNull() : JToken.FromObject(value),
        };

        internal static object FromToken(JToken token) => token switch
        {
            null => null,
            JObject o => new JSONObject(o.ToString()),
            JArray a => new JSONArray(a.ToString()),
            JValue { Type: JTokenType.Integer } v => new java.lang.Integer(v.Value<int>()),
            JValue { Type: JTokenType.Float } v => new java.lang.Double(v.Value<double>()),
            JValue { Type: JTokenType.Boolean } v => v.Value<bool>() ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE,
            JValue v => v.Value,
            _ => token.ToString(),
        };
    }

    public sealed class JSONArray
    {
        internal readonly JArray Json;

        public JSONArray(string text) => Json = JArray.Parse(text);

        public override string ToString() => Json.ToString(Formatting.None);
    }
}
