// Game server stand-in: the game tables, read from the plain seed files (TSV with a header line) beside the program.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace StandInServer
{
    /// <summary>One row of a seed table: column name -> text.</summary>
    public class Row : Dictionary<string, string>
    {
        public string Str(string column) { string v; return TryGetValue(column, out v) ? v : ""; }

        public int Int(string column)
        {
            double d;
            return double.TryParse(Str(column), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
        }

        public float Float(string column)
        {
            float f;
            return float.TryParse(Str(column), NumberStyles.Float, CultureInfo.InvariantCulture, out f) ? f : 0f;
        }

        /// <summary>The row as a JSON object (rows answers), with only the given columns, or all of them.</summary>
        public JObj ToJObj(params string[] columns)
        {
            var obj = new JObj();
            foreach (string c in columns.Length > 0 ? (IEnumerable<string>)columns : Keys)
                obj.Add(c, Json.Cell(Str(c)));
            return obj;
        }
    }

    public class Table
    {
        public readonly string Name;
        public readonly string[] Columns;
        public readonly List<Row> Rows = new List<Row>();

        public Table(string name, string[] columns) { Name = name; Columns = columns; }

        public static Table Load(string path)
        {
            string[] lines = File.ReadAllLines(path).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).ToArray();
            var table = new Table(Path.GetFileNameWithoutExtension(path), lines[0].Split('\t'));
            foreach (string line in lines.Skip(1))
            {
                string[] cells = line.Split('\t');
                var row = new Row();
                for (int i = 0; i < table.Columns.Length; i++)
                    row[table.Columns[i]] = i < cells.Length ? cells[i] : "";
                table.Rows.Add(row);
            }
            return table;
        }

        public Row Find(string column, string value) { return Rows.FirstOrDefault(r => r.Str(column) == value); }

        /// <summary>The column-major form the client loops over ("tbl-cols"): {"col":[v0,v1,..],...}.</summary>
        public JObj Cols(IEnumerable<Row> rows = null, params string[] columns)
        {
            List<Row> list = (rows ?? Rows).ToList();
            var obj = new JObj();
            foreach (string c in columns.Length > 0 ? columns : Columns)
                obj.Add(c, list.Select(r => Json.Cell(r.Str(c))).ToList());
            return obj;
        }
    }

    /// <summary>Every seed table of the data folder, by file name without ".tsv".</summary>
    public class Tables
    {
        readonly Dictionary<string, Table> tables = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);

        public Tables(string folder)
        {
            foreach (string file in Directory.GetFiles(folder, "*.tsv"))
            {
                Table t = Table.Load(file);
                tables[t.Name] = t;
            }
        }

        public Table this[string name]
        {
            get
            {
                Table t;
                if (!tables.TryGetValue(name, out t)) throw new KeyNotFoundException("no seed table " + name + ".tsv");
                return t;
            }
        }
    }
}
