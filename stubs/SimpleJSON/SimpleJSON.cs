// Stand-in for SimpleJSON (the old API with JSONClass): a JSON parser and writer whose scalars are kept as strings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
    /// <summary>A JSON value. Reading a missing key or index gives a placeholder node that equals null.</summary>
    public class JSONNode
    {
        public virtual JSONNode this[int index] { get { return new JSONLazy(this, null); } set { } }
        public virtual JSONNode this[string key] { get { return new JSONLazy(this, key); } set { } }
        public virtual string Value { get { return ""; } set { } }
        public virtual int Count { get { return 0; } }

        /// <summary>Adds under the key; a class given no key makes one up, an array ignores the key.</summary>
        public virtual void Add(string key, JSONNode item) { }
        public void Add(JSONNode item) { Add(null, item); }

        public int AsInt { get { int v; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0; } }
        public float AsFloat { get { float v; return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f; } }
        /// <summary>"true"/"false" as written; any other non-empty text counts as true.</summary>
        public bool AsBool { get { bool v; return bool.TryParse(Value, out v) ? v : !string.IsNullOrEmpty(Value); } }

        public static implicit operator JSONNode(string s) { return new JSONData(s); }
        public static implicit operator string(JSONNode d) { return d == null ? null : d.Value; }

        static bool IsNull(object o) { return ReferenceEquals(o, null) || o is JSONLazy; }
        public static bool operator ==(JSONNode a, object b) { return IsNull(a) && IsNull(b) || ReferenceEquals(a, b); }
        public static bool operator !=(JSONNode a, object b) { return !(a == b); }
        public override bool Equals(object obj) { return this == obj; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            Write(sb);
            return sb.ToString();
        }

        internal virtual void Write(StringBuilder sb) { sb.Append("null"); }

        internal static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }
    }

    /// <summary>An object: keys in the order they were added.</summary>
    public class JSONClass : JSONNode
    {
        readonly List<KeyValuePair<string, JSONNode>> items = new List<KeyValuePair<string, JSONNode>>();

        int IndexOf(string key)
        {
            for (int i = 0; i < items.Count; i++)
                if (items[i].Key == key) return i;
            return -1;
        }

        public override JSONNode this[string key]
        {
            get { int i = IndexOf(key); return i < 0 ? new JSONLazy(this, key) : items[i].Value; }
            set { Add(key, value); }
        }

        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < items.Count ? items[index].Value : new JSONLazy(this, null); }
            set { if (index >= 0 && index < items.Count) items[index] = new KeyValuePair<string, JSONNode>(items[index].Key, value); else Add(null, value); }
        }

        public override int Count { get { return items.Count; } }

        public override void Add(string key, JSONNode item)
        {
            if (string.IsNullOrEmpty(key)) key = Guid.NewGuid().ToString();
            int i = IndexOf(key);
            if (i < 0) items.Add(new KeyValuePair<string, JSONNode>(key, item));
            else items[i] = new KeyValuePair<string, JSONNode>(key, item);
        }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('{');
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) sb.Append(',');
                WriteString(sb, items[i].Key);
                sb.Append(':');
                Written(items[i].Value).Write(sb);
            }
            sb.Append('}');
        }

        internal static JSONNode Written(JSONNode n) { return ReferenceEquals(n, null) ? new JSONNode() : n; }
    }

    public class JSONArray : JSONNode
    {
        readonly List<JSONNode> items = new List<JSONNode>();

        public override JSONNode this[int index]
        {
            get { return index >= 0 && index < items.Count ? items[index] : new JSONLazy(this, null); }
            set { if (index >= 0 && index < items.Count) items[index] = value; else items.Add(value); }
        }

        public override JSONNode this[string key]
        {
            get { return new JSONLazy(this, null); }
            set { items.Add(value); }
        }

        public override int Count { get { return items.Count; } }

        public override void Add(string key, JSONNode item) { items.Add(item); }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('[');
            for (int i = 0; i < items.Count; i++)
            {
                if (i > 0) sb.Append(',');
                JSONClass.Written(items[i]).Write(sb);
            }
            sb.Append(']');
        }
    }

    /// <summary>A scalar, kept as its text. Numbers, true, false and null parsed bare are written back bare.</summary>
    public class JSONData : JSONNode
    {
        string data;
        readonly bool bare;

        public JSONData(string value) { data = value; }
        internal JSONData(string value, bool bare) { data = value; this.bare = bare; }

        public override string Value { get { return data; } set { data = value; } }

        /// <summary>
        /// Bare tokens are written back unquoted, while the old SimpleJSON writes every scalar in
        /// quotes.
        /// </summary>
        internal override void Write(StringBuilder sb)
        {
            if (data == null) sb.Append("null");
            else if (bare) sb.Append(data);
            else WriteString(sb, data);
        }
    }

    /// <summary>What a missing key or index gives: equal to null, empty, and added to its parent once something is stored in it.</summary>
    class JSONLazy : JSONNode
    {
        JSONNode parent;
        readonly string key;
        JSONNode made;

        public JSONLazy(JSONNode parent, string key) { this.parent = parent; this.key = key; }

        JSONNode Make(JSONNode node)
        {
            made = node;
            parent.Add(key, node);
            return node;
        }

        public override JSONNode this[string k]
        {
            get { return made != null ? made[k] : new JSONLazy(this, k); }
            set { (made ?? Make(new JSONClass()))[k] = value; }
        }

        public override JSONNode this[int index]
        {
            get { return made != null ? made[index] : new JSONLazy(this, null); }
            set { (made ?? Make(new JSONArray()))[index] = value; }
        }

        public override string Value
        {
            get { return made != null ? made.Value : ""; }
            set { if (made != null) made.Value = value; else Make(new JSONData(value)); }
        }

        public override int Count { get { return made != null ? made.Count : 0; } }

        public override void Add(string k, JSONNode item)
        {
            if (made == null) Make(k == null ? (JSONNode)new JSONArray() : new JSONClass());
            made.Add(k, item);
        }

        internal override void Write(StringBuilder sb) { if (made != null) made.Write(sb); else sb.Append("null"); }
    }

    public static class JSON
    {
        /// <summary>Parses JSON text; gives null for empty text and throws FormatException on bad text.</summary>
        public static JSONNode Parse(string text)
        {
            if (text == null) return null;
            Parser p = new Parser(text);
            p.SkipSpace();
            if (p.AtEnd) return null;
            JSONNode node = p.ReadValue();
            p.SkipSpace();
            if (!p.AtEnd) throw p.Error("unexpected text after the value");
            return node;
        }

        class Parser
        {
            readonly string s;
            int pos;

            public Parser(string text) { s = text; }

            public bool AtEnd { get { return pos >= s.Length; } }

            public FormatException Error(string what) { return new FormatException("JSON: " + what + " at " + pos); }

            public void SkipSpace() { while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++; }

            char Next()
            {
                SkipSpace();
                if (AtEnd) throw Error("unexpected end");
                return s[pos];
            }

            void Expect(char c)
            {
                if (Next() != c) throw Error("expected '" + c + "'");
                pos++;
            }

            public JSONNode ReadValue()
            {
                char c = Next();
                if (c == '{') return ReadObject();
                if (c == '[') return ReadArray();
                if (c == '"') return new JSONData(ReadString());
                return ReadBare();
            }

            JSONNode ReadObject()
            {
                JSONClass obj = new JSONClass();
                pos++;
                if (Next() == '}') { pos++; return obj; }
                while (true)
                {
                    if (Next() != '"') throw Error("expected a key");
                    string key = ReadString();
                    Expect(':');
                    obj.Add(key, ReadValue());
                    char c = Next();
                    pos++;
                    if (c == '}') return obj;
                    if (c != ',') throw Error("expected ',' or '}'");
                }
            }

            JSONNode ReadArray()
            {
                JSONArray arr = new JSONArray();
                pos++;
                if (Next() == ']') { pos++; return arr; }
                while (true)
                {
                    arr.Add(ReadValue());
                    char c = Next();
                    pos++;
                    if (c == ']') return arr;
                    if (c != ',') throw Error("expected ',' or ']'");
                }
            }

            string ReadString()
            {
                StringBuilder sb = new StringBuilder();
                pos++;
                while (true)
                {
                    if (AtEnd) throw Error("unterminated string");
                    char c = s[pos++];
                    if (c == '"') return sb.ToString();
                    if (c != '\\') { sb.Append(c); continue; }
                    if (AtEnd) throw Error("unterminated string");
                    char e = s[pos++];
                    switch (e)
                    {
                        case 'n': sb.Append('\n'); break;
                        case 'r': sb.Append('\r'); break;
                        case 't': sb.Append('\t'); break;
                        case 'b': sb.Append('\b'); break;
                        case 'f': sb.Append('\f'); break;
                        case 'u':
                            int code;
                            if (pos + 4 > s.Length || !int.TryParse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                                throw Error("bad \\u escape");
                            sb.Append((char)code);
                            pos += 4;
                            break;
                        default: sb.Append(e); break; // \" \\ \/
                    }
                }
            }

            JSONNode ReadBare()
            {
                int start = pos;
                while (pos < s.Length && ",:]}".IndexOf(s[pos]) < 0 && !char.IsWhiteSpace(s[pos])) pos++;
                string token = s.Substring(start, pos - start);
                double number;
                if (token == "true" || token == "false" || token == "null"
                    || double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    return new JSONData(token, true);
                throw Error("unexpected '" + (token.Length > 0 ? token : s[pos].ToString()) + "'");
            }
        }
    }
}
