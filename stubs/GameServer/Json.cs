// Game server stand-in: the JSON answers ({"result_code":..,"result_data":..}) in the shapes the client parses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace StandInServer
{
    /// <summary>A JSON object that keeps its keys in the order they were added: new JObj { { "gold", 10 } }.</summary>
    public class JObj : IEnumerable<KeyValuePair<string, object>>
    {
        readonly List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();

        public void Add(string key, object value)
        {
            int i = items.FindIndex(p => p.Key == key);
            if (i >= 0) items[i] = new KeyValuePair<string, object>(key, value);
            else items.Add(new KeyValuePair<string, object>(key, value));
        }

        public object this[string key]
        {
            get { int i = items.FindIndex(p => p.Key == key); return i >= 0 ? items[i].Value : null; }
            set { Add(key, value); }
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>What an endpoint answers: the result_code and, unless left out, the result_data.</summary>
    public class Reply
    {
        public string Code;
        public object Data;
        public bool HasData;
        /// <summary>A body sent as it is instead of the JSON envelope.</summary>
        public string RawBody;

        public Reply(string code) { Code = code; }
        public Reply(string code, object data) { Code = code; Data = data; HasData = true; }

        public string Body()
        {
            if (RawBody != null) return RawBody;
            var envelope = new JObj { { "result_code", Code } };
            if (HasData) envelope.Add("result_data", Data);
            return Json.Write(envelope);
        }
    }

    public static class Json
    {
        static readonly Regex number = new Regex(@"^-?(0|[1-9][0-9]*)(\.[0-9]+)?$");

        /// <summary>A table cell: numeric text goes out as a JSON number, anything else as a string.</summary>
        public static object Cell(string text)
        {
            if (text != null && number.IsMatch(text))
                return new RawNumber(text);
            return text;
        }

        public class RawNumber
        {
            public readonly string Text;
            public RawNumber(string text) { Text = text; }
        }

        /// <summary>Rows turned into the column-major form ("tbl-cols"); every named column is present, also with no rows.</summary>
        public static JObj Columns(IEnumerable<JObj> rows, params string[] columns)
        {
            var obj = new JObj();
            foreach (string c in columns) obj.Add(c, new List<object>());
            foreach (JObj row in rows)
                foreach (string c in columns)
                    ((List<object>)obj[c]).Add(row[c]);
            return obj;
        }

        public static string Write(object value)
        {
            var sb = new StringBuilder();
            Write(sb, value);
            return sb.ToString();
        }

        static void Write(StringBuilder sb, object value)
        {
            if (value == null) { sb.Append("null"); return; }
            if (value is string s) { WriteString(sb, s); return; }
            if (value is bool b) { sb.Append(b ? "true" : "false"); return; }
            if (value is RawNumber raw) { sb.Append(raw.Text); return; }
            if (value is float f) { sb.Append(f.ToString("R", CultureInfo.InvariantCulture)); return; }
            if (value is double d) { sb.Append(d.ToString("R", CultureInfo.InvariantCulture)); return; }
            if (value is int || value is long || value is short || value is decimal)
            { sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture)); return; }
            if (value is JObj obj)
            {
                sb.Append('{');
                bool first = true;
                foreach (var pair in obj)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    WriteString(sb, pair.Key);
                    sb.Append(':');
                    Write(sb, pair.Value);
                }
                sb.Append('}');
                return;
            }
            if (value is IEnumerable list)
            {
                sb.Append('[');
                bool first = true;
                foreach (object item in list)
                {
                    if (!first) sb.Append(',');
                    first = false;
                    Write(sb, item);
                }
                sb.Append(']');
                return;
            }
            WriteString(sb, value.ToString());
        }

        /// <summary>A JSON string, escaped as the SimpleJSON stand-in writes it.</summary>
        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append(((SimpleJSON.JSONNode)s).ToString());
        }
    }
}
