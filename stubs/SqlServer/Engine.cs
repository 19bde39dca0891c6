// Part of the stand-in for SQL Server (used because SQL Server can't be had here).
// Runs translated statements on SQLite (Mono.Data.Sqlite) and types the result columns the way SQL Server would.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    enum CT { Int, BigInt, Bit, Decimal, Float, DateTime, NVarChar }

    /// <summary>A result column as it goes out in COLMETADATA.</summary>
    class ColInfo
    {
        public string Name = ""; public CT Type; public int Prec = 18, Scale; public bool Plp;
        public ColInfo(CT type, int prec = 18, int scale = 0) { Type = type; Prec = prec; Scale = scale; }

        static readonly Regex Decl = new Regex(@"^\s*\[?(?<n>[a-z_ ]+?)\]?\s*(?:\(\s*(?<p>\d+)\s*(?:,\s*(?<s>\d+)\s*)?\))?\s*$", RegexOptions.IgnoreCase);

        /// <summary>Type from a declared column type (the T-SQL type names kept in the SQLite schema).</summary>
        public static ColInfo FromDecl(string decl)
        {
            if (string.IsNullOrEmpty(decl)) return null;
            var m = Decl.Match(decl);
            string n = (m.Success ? m.Groups["n"].Value : decl).Trim().ToLowerInvariant();
            int p = m.Success && m.Groups["p"].Success ? int.Parse(m.Groups["p"].Value) : -1;
            int s = m.Success && m.Groups["s"].Success ? int.Parse(m.Groups["s"].Value) : 0;
            switch (n)
            {
                case "int": case "integer": case "smallint": case "tinyint": return new ColInfo(CT.Int);
                case "bigint": return new ColInfo(CT.BigInt);
                case "bit": case "bool": case "boolean": return new ColInfo(CT.Bit);
                case "money": return new ColInfo(CT.Decimal, 19, 4);
                case "smallmoney": return new ColInfo(CT.Decimal, 10, 4);
                case "decimal": case "numeric": return new ColInfo(CT.Decimal, p > 0 ? Math.Min(p, 38) : 18, s);
                case "float": case "real": case "double": return new ColInfo(CT.Float);
                case "datetime": case "datetime2": case "smalldatetime": case "date": return new ColInfo(CT.DateTime);
                default: return new ColInfo(CT.NVarChar);
            }
        }

        /// <summary>Type from the values themselves (expressions with no declared type).</summary>
        public static ColInfo FromValues(IEnumerable<object> values)
        {
            bool i = false, r = false, t = false, d = false, b = false;
            foreach (var v in values)
            {
                if (v == null || v is DBNull) continue;
                if (v is long || v is int) i = true;
                else if (v is double || v is float || v is decimal) r = true;
                else if (v is DateTime) d = true;
                else if (v is bool) b = true;
                else t = true;
            }
            if (t || (d && (i || r))) return new ColInfo(CT.NVarChar);
            if (r) return new ColInfo(CT.Float);
            if (i) return new ColInfo(CT.Int);
            if (d) return new ColInfo(CT.DateTime);
            if (b) return new ColInfo(CT.Bit);
            return null;
        }

        public bool IsText { get { return Type == CT.NVarChar; } }
    }

    class Engine : IDisposable
    {
        readonly SqliteConnection db;
        public bool InTransaction, NoCount;
        Dictionary<string, Dictionary<string, string>> tables;   // per batch: table/view -> column -> declared type

        static Engine()
        {
            SqliteFunction.RegisterFunction(typeof(LenFunction));
            SqliteFunction.RegisterFunction(typeof(NewIdFunction));
            SqliteFunction.RegisterFunction(typeof(CharIndexFunction));
        }

        public Engine(string file)
        {
            // Mono.Data.Sqlite runs "PRAGMA journal_mode=<Journal Mode>" on Open (default Delete), which would fight the other connections over WAL
            db = new SqliteConnection("Data Source=" + file + ";Version=3;Journal Mode=WAL;Synchronous=Normal;Default Timeout=30");
            db.Open();
            Run("PRAGMA busy_timeout=30000");
            if (Run("SELECT 1 FROM sqlite_master WHERE name='sysobjects'") == null)
                Run("CREATE VIEW IF NOT EXISTS sysobjects AS SELECT rowid AS id, name COLLATE NOCASE AS name, " +
                "CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS xtype, CASE type WHEN 'table' THEN 'U' ELSE 'V' END AS type " +
                "FROM sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite_%' AND name <> 'sysobjects'");
        }

        public void Dispose()
        {
            if (InTransaction) try { Run("ROLLBACK"); } catch { }
            db.Dispose();
        }

        object Run(string sql)
        {
            using (var c = new SqliteCommand(sql, db)) return c.ExecuteScalar();
        }

        public void Begin() { if (!InTransaction) { Run("BEGIN IMMEDIATE"); InTransaction = true; } }
        public void Commit() { if (InTransaction) { InTransaction = false; Run("COMMIT"); } }
        public void Rollback() { if (InTransaction) { InTransaction = false; Run("ROLLBACK"); } }

        /// <summary>Runs a T-SQL batch and writes its results (or the first error) to w.</summary>
        public void Execute(string batch, Dictionary<string, object> prms, TdsWriter w)
        {
            if (Program.Trace) Console.WriteLine("batch: " + batch.Replace("\n", " "));
            tables = null;
            Stmt current = null;
            try
            {
                foreach (var st in Translator.Translate(batch)) { current = st; Exec(st, prms, w); }
                w.Done(0, 0, 0, false);
            }
            catch (Exception e)
            {
                int number = e is TsqlException ? ((TsqlException)e).Number : ErrorNumber(e.Message);
                string msg = (e.Message.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault() ?? e.GetType().Name).Trim();   // SQLite's own line
                Console.Error.WriteLine("error {0}: {1}\n  T-SQL : {2}\n  SQLite: {3}", number, msg,
                    current == null ? batch : current.Original, current == null ? "" : current.Sql);
                w.Error(number, msg);
                w.Done(TdsWriter.DoneError, 0, 0, false);
            }
        }

        static int ErrorNumber(string m)
        {
            if (m.Contains("no such table")) return 208;
            if (m.Contains("no such column")) return 207;
            if (m.Contains("UNIQUE constraint")) return 2627;
            if (m.Contains("NOT NULL constraint")) return 515;
            if (m.Contains("syntax error")) return 102;
            return 50000;
        }

        void Exec(Stmt st, Dictionary<string, object> prms, TdsWriter w)
        {
            switch (st.Kind)
            {
                case "noop": return;
                case "nocount-on": NoCount = true; return;
                case "nocount-off": NoCount = false; return;
                case "begin": Begin(); w.Done(TdsWriter.DoneMore, 0, 0, false); return;
                case "commit": Commit(); w.Done(TdsWriter.DoneMore, 0, 0, false); return;
                case "rollback": Rollback(); w.Done(TdsWriter.DoneMore, 0, 0, false); return;
                case "if":
                    using (var c = Command(st.Cond, prms))
                        if (Convert.ToInt64(c.ExecuteScalar()) == 1) Exec(st.Then, prms, w);
                    return;
            }
            using (var cmd = Command(st, prms))
            using (var r = cmd.ExecuteReader())
            {
                if (r.FieldCount == 0)
                {
                    ushort cur = st.Verb == "insert" ? (ushort)0xC3 : st.Verb == "delete" ? (ushort)0xC4 : st.Verb == "update" ? (ushort)0xC5 : (ushort)0;
                    w.Done(TdsWriter.DoneMore, cur, Math.Max(0, r.RecordsAffected), cur != 0 && !NoCount);
                    if (st.Verb == "create" || st.Verb == "drop" || st.Verb == "alter") tables = null;
                    return;
                }
                var rows = new List<object[]>();
                while (r.Read())
                {
                    var row = new object[r.FieldCount];
                    for (int i = 0; i < row.Length; i++)
                    {
                        try { row[i] = r.GetValue(i); }
                        catch (Exception) { row[i] = DBNull.Value; }   // e.g. a datetime column holding text that is no date
                    }
                    rows.Add(row);
                }
                var cols = new List<ColInfo>();
                for (int i = 0; i < r.FieldCount; i++) cols.Add(Column(st, r.GetName(i), r.GetDataTypeName(i), rows, i));
                foreach (var row in rows)
                    for (int i = 0; i < row.Length; i++) row[i] = Coerce(row[i], cols[i]);
                Finish(cols, rows);
                w.ColMetadata(cols);
                foreach (var row in rows) w.Row(cols, row);
                w.Done(TdsWriter.DoneMore, 0xC1, rows.Count, !NoCount);
            }
        }

        SqliteCommand Command(Stmt st, Dictionary<string, object> prms)
        {
            var cmd = new SqliteCommand(st.Sql, db);
            foreach (var p in st.Params)
            {
                object v;
                if (prms == null || !prms.TryGetValue(p, out v)) throw new TsqlException(137, "Must declare the scalar variable \"" + p + "\".");
                cmd.Parameters.Add(new SqliteParameter(p, v));
            }
            return cmd;
        }

        // ------------------------------------------------------------------ result typing

        ColInfo Column(Stmt st, string name, string decl, List<object[]> rows, int i)
        {
            List<Tok> expr = null;
            bool unnamed = Regex.IsMatch(name, @"^__e\d+$");
            ColInfo c = unnamed ? null : ColInfo.FromDecl(decl);
            if (c == null) st.Exprs.TryGetValue(name, out expr);
            if (c == null && expr != null) c = FromExpr(st, expr, rows.Select(x => x[i]));
            if (c == null) c = ColInfo.FromValues(rows.Select(x => x[i])) ?? new ColInfo(CT.NVarChar);
            c.Name = unnamed ? "" : name;
            return c;
        }

        ColInfo FromExpr(Stmt st, List<Tok> e, IEnumerable<object> values)
        {
            Tok f = e[0];
            bool whole = e.Count > 2 && e[1].IsOp("(") && Translator.Match(e, 1) == e.Count - 1;   // f(...) and nothing else
            if (whole && (f.Is("count") || f.Is("count_big"))) return new ColInfo(f.Is("count") ? CT.Int : CT.BigInt);
            if (whole && f.Is("last_insert_rowid")) return new ColInfo(CT.Decimal, 38, 0);    // @@IDENTITY is numeric(38,0)
            if (whole && f.Is("datetime")) return new ColInfo(CT.DateTime);                   // getdate()
            if ((f.Is("row_number") || f.Is("rank") || f.Is("dense_rank")) && e.Count > 1 && e[1].IsOp("(")) return new ColInfo(CT.BigInt);
            var refs = References(st, e);
            if (whole && (f.Is("min") || f.Is("max")) && refs.Count == 1) return ColInfo.FromDecl(refs[0]);
            var dec = refs.Select(ColInfo.FromDecl).Where(x => x.Type == CT.Decimal).ToList();
            if (dec.Count > 0 && values.All(v => v is DBNull || v is long || v is double || v is decimal))
                return new ColInfo(CT.Decimal, 18, dec.Max(x => x.Scale));
            return ColInfo.FromValues(values) ?? (refs.Count > 0 ? ColInfo.FromDecl(refs[0]) : null);
        }

        /// <summary>Declared types of the table columns that an expression names (looked up in the tables the statement names).</summary>
        List<string> References(Stmt st, List<Tok> e)
        {
            LoadTables();
            var named = st.Toks.Where(x => x.IsIdent && tables.ContainsKey(x.Name)).Select(x => x.Name).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            var res = new List<string>();
            for (int i = 0; i < e.Count; i++)
            {
                if (!e[i].IsIdent || (i + 1 < e.Count && e[i + 1].IsOp("(")) || (i + 1 < e.Count && e[i + 1].IsOp("."))) continue;
                foreach (var tn in named)
                {
                    string decl;
                    if (Columns(tn).TryGetValue(e[i].Name, out decl) && !string.IsNullOrEmpty(decl)) { res.Add(decl); break; }
                }
            }
            return res;
        }

        void LoadTables()
        {
            if (tables != null) return;
            tables = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            using (var c = new SqliteCommand("SELECT name FROM sqlite_master WHERE type IN ('table','view')", db))
            using (var r = c.ExecuteReader())
                while (r.Read()) tables[r.GetString(0)] = null;
        }

        Dictionary<string, string> Columns(string table)
        {
            var cols = tables[table];
            if (cols != null) return cols;
            cols = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            using (var c = new SqliteCommand("PRAGMA table_info(\"" + table.Replace("\"", "\"\"") + "\")", db))
            using (var r = c.ExecuteReader())
                while (r.Read()) cols[Convert.ToString(r["name"])] = Convert.ToString(r["type"]);
            return tables[table] = cols;
        }

        /// <summary>Converts a SQLite value to the .NET type of its TDS column (DBNull when it can't).</summary>
        static object Coerce(object v, ColInfo c)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            var inv = CultureInfo.InvariantCulture;
            try
            {
                switch (c.Type)
                {
                    case CT.Int:
                    case CT.BigInt:
                        if (v is string) { long l; double d; return long.TryParse((string)v, NumberStyles.Integer, inv, out l) ? l : double.TryParse((string)v, NumberStyles.Float, inv, out d) ? (object)(long)d : DBNull.Value; }
                        if (v is DateTime) return DBNull.Value;
                        return Convert.ToInt64(v, inv);
                    case CT.Bit:
                        if (v is string) { var s = ((string)v).Trim(); return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase); }
                        return Convert.ToDouble(v, inv) != 0;
                    case CT.Decimal:
                        decimal m = v is string ? decimal.Parse((string)v, NumberStyles.Float, inv) : Convert.ToDecimal(v, inv);
                        return Math.Round(m, c.Scale, MidpointRounding.AwayFromZero);
                    case CT.Float:
                        return v is string ? double.Parse((string)v, NumberStyles.Float, inv) : Convert.ToDouble(v, inv);
                    case CT.DateTime:
                        DateTime dt;
                        if (v is DateTime) return v;
                        return v is string && DateText.TryParse((string)v, out dt) ? (object)dt : DBNull.Value;
                    default:
                        if (v is string) return v;
                        if (v is DateTime) return DateText.Format((DateTime)v);
                        if (v is double) return ((double)v).ToString("R", inv);
                        if (v is bool) return (bool)v ? "1" : "0";
                        if (v is byte[]) return "0x" + BitConverter.ToString((byte[])v).Replace("-", "");
                        return Convert.ToString(v, inv);
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { return DBNull.Value; }
        }

        /// <summary>Widens columns whose values don't fit: int -> bigint, long text -> nvarchar(max), big decimals -> precision 38.</summary>
        static void Finish(List<ColInfo> cols, List<object[]> rows)
        {
            for (int i = 0; i < cols.Count; i++)
            {
                var c = cols[i];
                foreach (var row in rows)
                {
                    object v = row[i];
                    if (v is DBNull) continue;
                    if (c.Type == CT.Int && ((long)v > int.MaxValue || (long)v < int.MinValue)) c.Type = CT.BigInt;
                    if (c.Type == CT.NVarChar && ((string)v).Length > 4000) c.Plp = true;
                    if (c.Type == CT.Decimal && Math.Abs((decimal)v) >= Pow10(c.Prec - c.Scale)) c.Prec = 38;
                }
            }
        }

        static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n && i < 28; i++) r *= 10; return r; }
    }

    // ---------------------------------------------------------------------- T-SQL functions SQLite lacks

    [SqliteFunction(Name = "len", Arguments = 1, FuncType = FunctionType.Scalar)]
    class LenFunction : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (a[0] == null || a[0] is DBNull) return DBNull.Value;
            return (long)Convert.ToString(a[0], CultureInfo.InvariantCulture).TrimEnd(' ').Length;
        }
    }

    [SqliteFunction(Name = "newid", Arguments = 0, FuncType = FunctionType.Scalar)]
    class NewIdFunction : SqliteFunction
    {
        public override object Invoke(object[] a) { return Guid.NewGuid().ToString().ToUpperInvariant(); }
    }

    [SqliteFunction(Name = "charindex", Arguments = -1, FuncType = FunctionType.Scalar)]
    class CharIndexFunction : SqliteFunction
    {
        public override object Invoke(object[] a)
        {
            if (a.Length < 2 || a[0] is DBNull || a[1] is DBNull || a[0] == null || a[1] == null) return DBNull.Value;
            string find = Convert.ToString(a[0], CultureInfo.InvariantCulture), s = Convert.ToString(a[1], CultureInfo.InvariantCulture);
            int start = a.Length > 2 && !(a[2] is DBNull) ? Math.Max(1, Convert.ToInt32(a[2])) : 1;
            if (start > s.Length) return 0L;
            return (long)(s.IndexOf(find, start - 1, StringComparison.OrdinalIgnoreCase) + 1);
        }
    }
}
