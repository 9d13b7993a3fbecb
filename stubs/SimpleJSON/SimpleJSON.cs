// Stand-in for the SimpleJSON library: a small tree of JSON nodes (objects keep their keys in
// insertion order, numbers keep their text) with the members the game calls, parsing and writing
// handed on to System.Text.Json (JsonDocument reads, Utf8JsonWriter writes compact text).
// A missing key reads as a "lazy" node that equals null; setting through it creates the key.
using System;
using System.Buffers;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace utils.SimpleJSON
{
    public static class JSON
    {
        private static readonly JsonDocumentOptions Options = new JsonDocumentOptions { MaxDepth = 256 };

        /// <summary>
        /// Parses JSON text into a node tree; throws (JsonException, ArgumentNullException) when it is not valid JSON.
        /// </summary>
        public static JSONNode Parse(string text)
        {
            using (var document = JsonDocument.Parse(text, Options))
            {
                return FromElement(document.RootElement);
            }
        }

        private static JSONNode FromElement(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new JSONObject();
                    foreach (var property in element.EnumerateObject())
                    {
                        obj[property.Name] = FromElement(property.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    var array = new JSONArray();
                    foreach (var item in element.EnumerateArray())
                    {
                        array.Add(FromElement(item));
                    }
                    return array;
                case JsonValueKind.String:
                    return new JSONString(element.GetString());
                case JsonValueKind.Number:
                    return new JSONNumber(element.GetRawText());
                case JsonValueKind.True:
                    return new JSONBool(true);
                case JsonValueKind.False:
                    return new JSONBool(false);
                default:
                    return new JSONNull();
            }
        }
    }

    public abstract class JSONNode : IEnumerable
    {
        internal static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

        private static readonly JsonWriterOptions WriterOptions = new JsonWriterOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        /// <summary>
        /// The child at key; a lazy node (equal to null) when this is not an object or has no such key.
        /// Setting adds or replaces the key on an object and is ignored on strings, numbers and bools.
        /// </summary>
        public virtual JSONNode this[string key]
        {
            get { return new JSONLazy(this, key); }
            set { }
        }

        /// <summary>
        /// The element at index; a lazy node (equal to null) when this is not an array or index is out of range.
        /// </summary>
        public virtual JSONNode this[int index]
        {
            get { return new JSONLazy(null, null); }
            set { }
        }

        /// <summary>
        /// A string's text, a number's or bool's JSON text; "" for null, objects and arrays.
        /// </summary>
        public virtual string Value
        {
            get { return ""; }
            set { }
        }

        public virtual int Count => 0;

        public virtual IEnumerable<string> Keys => Enumerable.Empty<string>();

        public virtual IEnumerable<JSONNode> Children => Enumerable.Empty<JSONNode>();

        public virtual bool IsNull => false;

        public virtual bool IsArray => false;

        public virtual bool IsObject => false;

        public JSONArray AsArray => this as JSONArray;

        public JSONObject AsObject => this as JSONObject;

        public virtual bool HasKey(string key) => false;

        public int AsInt
        {
            get { return int.TryParse(Value, NumberStyles.Integer, Invariant, out var number) ? number : (int)AsDouble; }
            set { SetScalar(new JSONNumber(value)); }
        }

        public long AsLong
        {
            get { return long.TryParse(Value, NumberStyles.Integer, Invariant, out var number) ? number : (long)AsDouble; }
            set { SetScalar(new JSONNumber(value)); }
        }

        public double AsDouble
        {
            get { return double.TryParse(Value, NumberStyles.Float, Invariant, out var number) ? number : 0; }
            set { SetScalar(new JSONNumber(value)); }
        }

        public float AsFloat
        {
            get { return float.TryParse(Value, NumberStyles.Float, Invariant, out var number) ? number : 0; }
            set { SetScalar(JSONNumber.FromFloat(value)); }
        }

        /// <summary>
        /// True for "true" (any case) and for a non-zero number; false otherwise.
        /// </summary>
        public bool AsBool
        {
            get { return bool.TryParse(Value, out var flag) ? flag : AsDouble != 0; }
            set { SetScalar(new JSONBool(value)); }
        }

        /// <summary>
        /// Takes the leaf's value; a lazy node puts the leaf itself into its parent.
        /// </summary>
        internal virtual void SetScalar(JSONNode leaf)
        {
            Value = leaf.Value;
        }

        internal abstract void Write(Utf8JsonWriter writer);

        /// <summary>
        /// Compact JSON text.
        /// </summary>
        public override string ToString()
        {
            var buffer = new ArrayBufferWriter<byte>();
            using (var writer = new Utf8JsonWriter(buffer, WriterOptions))
            {
                Write(writer);
            }
            return Encoding.UTF8.GetString(buffer.WrittenSpan);
        }

        public IEnumerator GetEnumerator() => Children.GetEnumerator();

        internal static bool IsNullLike(object node) => node is null || node is JSONNull || node is JSONLazy;

        internal static JSONNode OrNull(JSONNode node) => IsNullLike(node) ? new JSONNull() : node;

        // A real node equals only itself; a JSON null and a lazy missing node equal null (and each other).
        public static bool operator ==(JSONNode a, object b)
        {
            return ReferenceEquals(a, b) || (IsNullLike(a) && IsNullLike(b));
        }

        public static bool operator !=(JSONNode a, object b) => !(a == b);

        public override bool Equals(object obj) => this == obj;

        public override int GetHashCode() => base.GetHashCode();

        public static implicit operator JSONNode(string value) => value is null ? new JSONNull() : new JSONString(value);
        public static implicit operator JSONNode(int value) => new JSONNumber(value);
        public static implicit operator JSONNode(long value) => new JSONNumber(value);
        public static implicit operator JSONNode(double value) => new JSONNumber(value);
        public static implicit operator JSONNode(float value) => JSONNumber.FromFloat(value);
        public static implicit operator JSONNode(bool value) => new JSONBool(value);

        public static implicit operator string(JSONNode node) => IsNullLike(node) ? null : node.Value;
        public static implicit operator int(JSONNode node) => node is null ? 0 : node.AsInt;
        public static implicit operator long(JSONNode node) => node is null ? 0 : node.AsLong;
        public static implicit operator double(JSONNode node) => node is null ? 0 : node.AsDouble;
        public static implicit operator float(JSONNode node) => node is null ? 0 : node.AsFloat;
        public static implicit operator bool(JSONNode node) => node is null ? false : node.AsBool;
    }

    public class JSONObject : JSONNode
    {
        private readonly OrderedDictionary<string, JSONNode> _items = new OrderedDictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get { return _items.TryGetValue(key, out var node) ? node : new JSONLazy(this, key); }
            set { _items[key] = OrNull(value); }
        }

        public override int Count => _items.Count;

        public override IEnumerable<string> Keys => _items.Keys;

        public override IEnumerable<JSONNode> Children => _items.Values;

        public override bool IsObject => true;

        public override bool HasKey(string key) => _items.ContainsKey(key);

        /// <summary>
        /// Adds the key, or replaces its value where it stands.
        /// </summary>
        public void Add(string key, JSONNode value)
        {
            this[key] = value;
        }

        /// <summary>
        /// Removes the key; answers its value, or null when there was none.
        /// </summary>
        public JSONNode Remove(string key)
        {
            return _items.Remove(key, out var node) ? node : null;
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteStartObject();
            foreach (var item in _items)
            {
                writer.WritePropertyName(item.Key);
                item.Value.Write(writer);
            }
            writer.WriteEndObject();
        }
    }

    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> _items = new List<JSONNode>();

        /// <summary>
        /// Setting an index outside the array appends.
        /// </summary>
        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < _items.Count ? _items[index] : new JSONLazy(null, null); }
            set
            {
                if (index >= 0 && index < _items.Count)
                {
                    _items[index] = OrNull(value);
                }
                else
                {
                    Add(value);
                }
            }
        }

        public override int Count => _items.Count;

        public override IEnumerable<JSONNode> Children => _items;

        public override bool IsArray => true;

        public void Add(JSONNode value)
        {
            _items.Add(OrNull(value));
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteStartArray();
            foreach (var item in _items)
            {
                item.Write(writer);
            }
            writer.WriteEndArray();
        }
    }

    public class JSONString : JSONNode
    {
        private string _text;

        public JSONString(string text)
        {
            _text = text ?? "";
        }

        public override string Value
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }

        internal override void Write(Utf8JsonWriter writer) => writer.WriteStringValue(_text);
    }

    /// <summary>
    /// A number kept as its JSON text, so large integers survive unchanged.
    /// </summary>
    public class JSONNumber : JSONNode
    {
        private string _text;

        public JSONNumber(long value)
        {
            _text = value.ToString(Invariant);
        }

        public JSONNumber(double value)
        {
            _text = value.ToString("R", Invariant);
        }

        internal JSONNumber(string text)
        {
            _text = text;
        }

        internal static JSONNumber FromFloat(float value) => new JSONNumber(value.ToString("R", Invariant));

        /// <summary>
        /// Setting takes the text when it is a number (invariant culture) and is ignored otherwise.
        /// </summary>
        public override string Value
        {
            get { return _text; }
            set
            {
                if (double.TryParse(value, NumberStyles.Float, Invariant, out var number)
                    && double.IsFinite(number))
                {
                    _text = value.Trim();
                }
            }
        }

        internal override void Write(Utf8JsonWriter writer) => writer.WriteRawValue(_text);
    }

    public class JSONBool : JSONNode
    {
        private bool _value;

        public JSONBool(bool value)
        {
            _value = value;
        }

        public override string Value
        {
            get { return _value ? "true" : "false"; }
            set
            {
                if (bool.TryParse(value, out var flag))
                {
                    _value = flag;
                }
            }
        }

        internal override void Write(Utf8JsonWriter writer) => writer.WriteBooleanValue(_value);
    }

    public class JSONNull : JSONNode
    {
        public override bool IsNull => true;

        internal override void Write(Utf8JsonWriter writer) => writer.WriteNullValue();
    }

    /// <summary>
    /// What a missing key or index reads as: equal to null, Value "", no children. Setting a key,
    /// an index or a value through one read from an object's key creates that key in the object
    /// (and missing objects on the way), so node["a"]["b"] = 1 works when "a" is missing.
    /// </summary>
    internal sealed class JSONLazy : JSONNode
    {
        private readonly JSONNode _parent;
        private readonly string _key;

        public JSONLazy(JSONNode parent, string key)
        {
            _parent = parent;
            _key = key;
        }

        public override JSONNode this[string key]
        {
            get { return new JSONLazy(this, key); }
            set { Ensure(() => new JSONObject())[key] = value; }
        }

        public override JSONNode this[int index]
        {
            get { return new JSONLazy(null, null); }
            set { Ensure(() => new JSONArray())[index] = value; }
        }

        public override string Value
        {
            get { return ""; }
            set { SetScalar(new JSONString(value)); }
        }

        public override bool IsNull => true;

        internal override void SetScalar(JSONNode leaf)
        {
            Container()[_key] = leaf;
        }

        private JSONNode Container()
        {
            if (_parent is null)
            {
                throw new InvalidOperationException("A missing array element cannot be set through the node read from it.");
            }
            return _parent is JSONLazy lazy ? lazy.Ensure(() => new JSONObject()) : _parent;
        }

        // The node now standing at the parent's key, made when it is still missing.
        private JSONNode Ensure(Func<JSONNode> make)
        {
            var container = Container();
            var existing = container[_key];
            if (IsNullLike(existing))
            {
                existing = make();
                container[_key] = existing;
            }
            return existing;
        }

        internal override void Write(Utf8JsonWriter writer) => writer.WriteNullValue();
    }
}
