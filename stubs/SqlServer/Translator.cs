// Part of the stand-in for SQL Server (used because SQL Server can't be had here).
// Turns the T-SQL that the site sends into SQLite statements: a tokenizer plus token rewrites.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    enum K { Word, Quoted, Str, Num, Var, Op }

    class Tok
    {
        public K Kind; public string Text; public string Sp = " ";
        public Tok(K kind, string text, string sp = " ") { Kind = kind; Text = text; Sp = sp; }
        public bool Is(string w) { return Kind == K.Word && string.Equals(Text, w, StringComparison.OrdinalIgnoreCase); }
        public bool IsOp(string o) { return Kind == K.Op && Text == o; }
        public bool IsIdent { get { return Kind == K.Word || Kind == K.Quoted; } }
        /// <summary>Identifier without [ ] or " ".</summary>
        public string Name { get { return Kind == K.Quoted ? Text.Substring(1, Text.Length - 2) : Text; } }
        public override string ToString() { return Sp + Text; }
    }

    /// <summary>One translated statement.</summary>
    class Stmt
    {
        public string Kind = "sql";          // sql, noop, nocount-on, nocount-off, begin, commit, rollback, if
        public string Sql;                   // SQLite text
        public string Verb = "";             // select, insert, update, delete, ...
        public List<Tok> Toks;               // translated tokens
        public List<string> Params = new List<string>();                 // @names used (lower case)
        public Dictionary<string, List<Tok>> Exprs = new Dictionary<string, List<Tok>>(StringComparer.OrdinalIgnoreCase); // select-item alias -> expression
        public Stmt Cond, Then;              // IF cond stmt
        public string Original;
    }

    static class Lexer
    {
        public static List<Tok> Lex(string s)
        {
            var list = new List<Tok>();
            int i = 0, n = s.Length;
            var sp = new StringBuilder();
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { sp.Append(c); i++; continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; sp.Append(' '); continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? n : e + 2; sp.Append(' '); continue; }
                int st = i; K kind;
                if ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\'') { st = ++i; c = '\''; }
                if (c == '\'')
                {
                    i++;
                    while (i < n) { if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') i += 2; else break; } else i++; }
                    i = Math.Min(i + 1, n); kind = K.Str;
                }
                else if (c == '[') { i++; while (i < n) { if (s[i] == ']') { if (i + 1 < n && s[i + 1] == ']') i += 2; else break; } else i++; } i = Math.Min(i + 1, n); kind = K.Quoted; }
                else if (c == '"') { i = s.IndexOf('"', i + 1); i = i < 0 ? n : i + 1; kind = K.Quoted; }
                else if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X')) { i += 2; while (i < n && Uri.IsHexDigit(s[i])) i++; }
                    else
                    {
                        while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                        if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || ((s[i + 1] == '+' || s[i + 1] == '-') && i + 2 < n && char.IsDigit(s[i + 2])))) { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                    }
                    kind = K.Num;
                }
                else if (c == '@') { i++; if (i < n && s[i] == '@') i++; while (i < n && IsWordChar(s[i])) i++; kind = K.Var; }
                else if (IsWordChar(c)) { while (i < n && IsWordChar(s[i])) i++; kind = K.Word; }
                else
                {
                    string two = i + 1 < n ? s.Substring(i, 2) : "";
                    i += (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "||") ? 2 : 1;
                    kind = K.Op;
                }
                list.Add(new Tok(kind, s.Substring(st, i - st), sp.ToString()));
                sp.Clear();
            }
            return list;
        }

        static bool IsWordChar(char c) { return char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$'; }

        public static string Render(IEnumerable<Tok> toks) { return string.Concat(toks.Select(t => t.ToString())).Trim(); }
    }

    static class Translator
    {
        static readonly HashSet<string> StmtWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "select", "insert", "update", "delete", "drop", "create", "alter", "truncate", "exec", "execute", "begin", "print", "set", "return", "with" };
        static readonly HashSet<string> TextTypes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "char", "nchar", "varchar", "nvarchar", "text", "ntext", "sysname" };
        static readonly HashSet<string> Hints = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "nolock", "readuncommitted", "rowlock", "updlock", "holdlock", "readpast", "tablock", "tablockx", "paglock", "xlock", "nowait" };
        static readonly HashSet<string> NotAlias = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "end", "null", "from", "distinct", "all", "desc", "asc", "and", "or", "not", "then", "else" };

        /// <summary>Splits a batch at top-level semicolons and translates each statement.</summary>
        public static List<Stmt> Translate(string batch)
        {
            var result = new List<Stmt>();
            var toks = Lexer.Lex(batch);
            int depth = 0, start = 0;
            for (int i = 0; i <= toks.Count; i++)
            {
                if (i < toks.Count)
                {
                    if (toks[i].IsOp("(")) depth++;
                    else if (toks[i].IsOp(")")) depth--;
                    bool go = toks[i].Is("go") && depth <= 0 && (i == 0 || toks[i].Sp.Contains("\n")) && (i + 1 == toks.Count || toks[i + 1].Sp.Contains("\n"));
                    if (!(toks[i].IsOp(";") && depth <= 0) && !go) continue;
                }
                var part = toks.GetRange(start, i - start);
                start = i + 1;
                if (part.Count > 0) result.Add(TranslateOne(part));
            }
            return result;
        }

        static Stmt TranslateOne(List<Tok> t)
        {
            var st = new Stmt { Original = Lexer.Render(t) };
            Tok a = t[0], b = t.Count > 1 ? t[1] : new Tok(K.Op, "");
            // statements with no SQLite counterpart
            if (a.Is("go") || a.Is("use") || a.Is("print") || (a.Is("set") && b.Kind != K.Var))
            {
                st.Kind = a.Is("set") && b.Is("nocount") ? (t.Count > 2 && t[2].Is("on") ? "nocount-on" : "nocount-off") : "noop";
                return st;
            }
            if (a.Is("begin") && (b.Is("tran") || b.Is("transaction"))) { st.Kind = "begin"; return st; }
            if (a.Is("commit")) { st.Kind = "commit"; return st; }
            if (a.Is("rollback")) { st.Kind = "rollback"; return st; }
            if (a.Is("if"))
            {
                // IF <condition> <statement>: the condition ends at the first top-level statement keyword
                int d = 0, k = 1;
                for (; k < t.Count; k++)
                {
                    if (t[k].IsOp("(")) d++; else if (t[k].IsOp(")")) d--;
                    else if (d == 0 && t[k].Kind == K.Word && StmtWords.Contains(t[k].Text)) break;
                }
                if (k >= t.Count) throw new TsqlException(156, "Incorrect syntax near the keyword 'IF'.");
                var cond = new List<Tok> { W("select"), W("case"), W("when") };
                cond.AddRange(t.GetRange(1, k - 1));
                cond.AddRange(new[] { W("then"), new Tok(K.Num, "1"), W("else"), new Tok(K.Num, "0"), W("end") });
                st.Kind = "if"; st.Cond = TranslateOne(cond); st.Then = TranslateOne(t.GetRange(k, t.Count - k));
                return st;
            }
            if (a.Is("truncate") && b.Is("table")) { t = new List<Tok> { W("delete"), W("from") }.Concat(t.Skip(2)).ToList(); }

            Rewrite(t);
            if (t[0].Is("create") && t.Count > 1 && t[1].Is("table")) CreateTable(t);
            else if (t[0].Is("create")) CreateOther(t);
            if (t[0].Is("select")) AliasExpressions(t);
            CollectExprs(t, st.Exprs);
            st.Toks = t;
            st.Verb = t[0].Kind == K.Word ? t[0].Text.ToLowerInvariant() : "";
            if (st.Verb == "with") st.Verb = "select";
            st.Params = t.Where(x => x.Kind == K.Var).Select(x => x.Text).Distinct().ToList();
            st.Sql = Lexer.Render(t);
            return st;
        }

        static Tok W(string w) { return new Tok(K.Word, w); }
        static List<Tok> Toks(string sql) { var l = Lexer.Lex(sql); if (l.Count > 0) l[0].Sp = " "; return l; }

        public static int Match(List<Tok> t, int open)
        {
            int d = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].IsOp("(")) d++;
                else if (t[i].IsOp(")") && --d == 0) return i;
            }
            throw new TsqlException(102, "Incorrect syntax: unbalanced parentheses.");
        }

        static bool At(List<Tok> t, int i, string w) { return i >= 0 && i < t.Count && t[i].Is(w); }
        static bool AtOp(List<Tok> t, int i, string o) { return i >= 0 && i < t.Count && t[i].IsOp(o); }

        static void Replace(List<Tok> t, int from, int toIncl, List<Tok> with)
        {
            if (with.Count > 0) with[0].Sp = t[from].Sp;
            t.RemoveRange(from, toIncl - from + 1);
            t.InsertRange(from, with);
        }

        /// <summary>Splits t[from..to) at top-level commas.</summary>
        static List<List<Tok>> SplitCommas(List<Tok> t, int from, int to)
        {
            var res = new List<List<Tok>>(); var cur = new List<Tok>(); int d = 0;
            for (int i = from; i < to; i++)
            {
                if (t[i].IsOp("(")) d++; else if (t[i].IsOp(")")) d--;
                if (d == 0 && t[i].IsOp(",")) { res.Add(cur); cur = new List<Tok>(); continue; }
                cur.Add(t[i]);
            }
            res.Add(cur);
            return res;
        }

        // ---------------------------------------------------------------- general rewrites

        static void Rewrite(List<Tok> t)
        {
            for (int i = 0; i < t.Count; i++)
            {
                Tok x = t[i];
                // dbo.name -> name
                if (x.IsIdent && x.Name.Equals("dbo", StringComparison.OrdinalIgnoreCase) && AtOp(t, i + 1, ".") && i + 2 < t.Count && t[i + 2].IsIdent)
                { t[i + 2].Sp = x.Sp; t.RemoveRange(i, 2); i--; continue; }
                // table hints: WITH (NOLOCK), (NOLOCK)
                if (x.IsOp("(") && i + 2 < t.Count && t[i + 1].Kind == K.Word && Hints.Contains(t[i + 1].Text) && t[i + 2].IsOp(")"))
                {
                    int from = At(t, i - 1, "with") ? i - 1 : i;
                    t.RemoveRange(from, i + 3 - from); i = from - 1; continue;
                }
                if (x.Kind == K.Var)
                {
                    string v = x.Text.ToLowerInvariant();
                    if (v == "@@identity") { Replace(t, i, i, Toks("last_insert_rowid()")); continue; }
                    if (v == "@@rowcount") { Replace(t, i, i, Toks("changes()")); continue; }
                    if (v == "@@error") { Replace(t, i, i, Toks("0")); continue; }
                    if (v == "@@version") { Replace(t, i, i, Toks("'Microsoft SQL Server stand-in on SQLite'")); continue; }
                    x.Text = v;   // parameters are matched case-insensitively, as in SQL Server
                    continue;
                }
                if (x.IsOp("!<")) { x.Text = ">="; continue; }
                if (x.IsOp("!>")) { x.Text = "<="; continue; }
                if (x.IsOp("+") && ((i > 0 && t[i - 1].Kind == K.Str) || (i + 1 < t.Count && t[i + 1].Kind == K.Str))) { x.Text = "||"; continue; }
                if (x.Kind == K.Str) { x.Text = DateText.NormalizeLiteral(x.Text); continue; }
                if (x.Kind != K.Word) continue;
                bool call = AtOp(t, i + 1, "(");
                string w = x.Text.ToLowerInvariant();
                if (call && w == "isnull") { x.Text = "ifnull"; continue; }
                if (call && (w == "getdate" || w == "sysdatetime" || w == "getutcdate") && AtOp(t, i + 2, ")"))
                { Replace(t, i, i + 2, Toks(w == "getutcdate" ? "datetime('now')" : "datetime('now','localtime')")); continue; }
                if (w == "current_timestamp") { Replace(t, i, i, Toks("datetime('now','localtime')")); continue; }
                if (call && w == "scope_identity" && AtOp(t, i + 2, ")")) { Replace(t, i, i + 2, Toks("last_insert_rowid()")); continue; }
                if (call && w == "ident_current") { int c = Match(t, i + 1); Replace(t, i, c, Toks("(select seq from sqlite_sequence where name=" + ObjName(t, i + 2) + ")")); continue; }
                if (call && w == "object_id") { int c = Match(t, i + 1); Replace(t, i, c, Toks("(select id from sysobjects where name=" + ObjName(t, i + 2) + ")")); continue; }
                if (call && w == "convert") { Convert(t, i); continue; }
                if ((w == "varchar" || w == "nvarchar" || w == "varbinary") && call && At(t, i + 2, "max") && AtOp(t, i + 3, ")")) { t.RemoveRange(i + 1, 3); continue; }
                if (w == "select") { Top(t, i); continue; }
                if (w == "offset") { OffsetFetch(t, i); continue; }
                if (w == "join") { NestedJoin(t, i + 1); continue; }
            }
        }

        /// <summary>'dbo.x' / '[dbo].[x]' / N'x' argument of OBJECT_ID and IDENT_CURRENT as a SQLite string literal.</summary>
        static string ObjName(List<Tok> t, int i)
        {
            string s = t[i].Kind == K.Str ? t[i].Text.Substring(1, t[i].Text.Length - 2) : t[i].Name;
            s = s.Split('.').Last().Trim('[', ']', '"');
            return "'" + s.Replace("'", "''") + "'";
        }

        /// <summary>CONVERT(type, expr [, style]).</summary>
        static void Convert(List<Tok> t, int i)
        {
            int close = Match(t, i + 1);
            var args = SplitCommas(t, i + 2, close);
            if (args.Count < 2 || args[0].Count == 0) return;
            string type = args[0][0].Name.ToLowerInvariant();
            int len = args[0].Count >= 3 && args[0][2].Kind == K.Num ? int.Parse(args[0][2].Text) : 0;
            int style = args.Count > 2 && args[2].Count == 1 && args[2][0].Kind == K.Num ? int.Parse(args[2][0].Text) : 0;
            string e = Lexer.Render(args[1]);
            string r;
            if (TextTypes.Contains(type))
            {
                string b = e;
                switch (style)
                {
                    case 112: b = "replace(substr(" + e + ",1,10),'-','')"; break;
                    case 111: b = "replace(substr(" + e + ",1,10),'-','/')"; break;
                    case 102: b = "replace(substr(" + e + ",1,10),'-','.')"; break;
                    case 108: case 8: b = "substr(" + e + ",12,8)"; break;
                }
                r = len > 0 ? "substr(" + b + ",1," + len + ")" : "cast(" + b + " as text)";
            }
            else if (type == "int" || type == "bigint" || type == "smallint" || type == "tinyint" || type == "bit") r = "cast(" + e + " as integer)";
            else if (type == "float" || type == "real") r = "cast(" + e + " as real)";
            else if (type == "decimal" || type == "numeric" || type == "money") r = "cast(" + e + " as numeric)";
            else if (type == "date") r = "substr(" + e + ",1,10)";
            else if (type.Contains("datetime")) r = "(" + e + ")";
            else r = "cast(" + e + " as " + Lexer.Render(args[0]) + ")";
            Replace(t, i, close, Toks(r));
        }

        /// <summary>SELECT [DISTINCT] TOP n [PERCENT] ... -> SELECT [DISTINCT] ... LIMIT n (at the end of that same SELECT).</summary>
        static void Top(List<Tok> t, int sel)
        {
            int j = sel + 1;
            if (At(t, j, "distinct") || At(t, j, "all")) j++;
            if (!At(t, j, "top")) return;
            int k = j + 1;
            List<Tok> n;
            if (AtOp(t, k, "(")) { int c = Match(t, k); n = t.GetRange(k, c - k + 1); k = c + 1; }
            else { n = t.GetRange(k, 1); k++; }
            bool percent = At(t, k, "percent");
            if (percent) k++;
            if (At(t, k, "with") && At(t, k + 1, "ties")) k += 2;
            if (k < t.Count) t[k].Sp = t[j].Sp;
            t.RemoveRange(j, k - j);
            if (percent) return;   // TOP 100 PERCENT (views): no limit
            int d = 0, p = sel + 1;
            for (; p < t.Count; p++)
            {
                if (t[p].IsOp("(")) d++;
                else if (t[p].IsOp(")")) { if (d == 0) break; d--; }
                else if (d == 0 && (t[p].IsOp(";") || t[p].Is("union") || t[p].Is("except") || t[p].Is("intersect"))) break;
            }
            var lim = new List<Tok> { W("limit") };
            lim.AddRange(n.Select(x => new Tok(x.Kind, x.Text, x == n[0] ? " " : x.Sp)));
            t.InsertRange(p, lim);
        }

        /// <summary>ORDER BY ... OFFSET n ROWS [FETCH NEXT m ROWS ONLY] -> LIMIT m OFFSET n.</summary>
        static void OffsetFetch(List<Tok> t, int i)
        {
            int rows = i + 1, d = 0;
            for (; rows < t.Count; rows++)
            {
                if (t[rows].IsOp("(")) d++; else if (t[rows].IsOp(")")) d--;
                if (d < 0 || (d == 0 && (t[rows].Is("rows") || t[rows].Is("row")))) break;
            }
            if (rows >= t.Count || d < 0) return;
            string n = Lexer.Render(t.GetRange(i + 1, rows - i - 1)), m = "-1";
            int end = rows;
            if (At(t, rows + 1, "fetch") && (At(t, rows + 2, "next") || At(t, rows + 2, "first")))
            {
                int k = rows + 3;
                while (k < t.Count && !t[k].Is("rows") && !t[k].Is("row")) k++;
                m = Lexer.Render(t.GetRange(rows + 3, k - rows - 3));
                end = At(t, k + 1, "only") ? k + 1 : k;
            }
            Replace(t, i, end, Toks("limit " + m + " offset " + n));
        }

        static bool JoinStart(List<Tok> t, int i)
        {
            if (i >= t.Count || t[i].Kind != K.Word) return false;
            string w = t[i].Text.ToLowerInvariant();
            if (w == "join" || w == "inner" || w == "cross" || w == "full") return true;
            return (w == "left" || w == "right") && !AtOp(t, i + 1, "(");
        }

        /// <summary>
        /// T-SQL lets a join's right side be another join whose ON follows later
        /// (A RIGHT JOIN B LEFT JOIN C ON c1 ON c2). SQLite needs that right side in parentheses.
        /// </summary>
        static int NestedJoin(List<Tok> t, int start)
        {
            int i = start;
            if (AtOp(t, i, "(")) i = Match(t, i) + 1;
            else { i++; while (AtOp(t, i, ".") && i + 1 < t.Count) i += 2; }
            if (At(t, i, "as")) i++;
            if (i < t.Count && t[i].IsIdent && !JoinStart(t, i) && !StopWord(t[i])) i++;
            bool nested = false;
            while (JoinStart(t, i))
            {
                nested = true;
                while (i < t.Count && !t[i].Is("join")) i++;
                i = NestedJoin(t, i + 1);
                if (!At(t, i, "on")) return i;
                i = SkipCondition(t, i + 1);
            }
            if (!nested || !At(t, i, "on")) return i;
            t.Insert(i, new Tok(K.Op, ")", ""));
            t.Insert(start, new Tok(K.Op, "(", t[start].Sp));
            t[start + 1].Sp = "";
            return i + 2;
        }

        static bool StopWord(Tok x)
        {
            return x.Is("on") || x.Is("where") || x.Is("group") || x.Is("order") || x.Is("having") || x.Is("union") || x.Is("limit") || x.Is("outer");
        }

        static int SkipCondition(List<Tok> t, int i)
        {
            int d = 0;
            for (; i < t.Count; i++)
            {
                if (t[i].IsOp("(")) d++;
                else if (t[i].IsOp(")")) { if (d == 0) return i; d--; }
                else if (d == 0 && (JoinStart(t, i) || StopWord(t[i]) || t[i].IsOp(",") || t[i].IsOp(";"))) return i;
            }
            return i;
        }

        // ---------------------------------------------------------------- DDL

        /// <summary>CREATE TABLE: identity column -> integer primary key autoincrement; text columns collate nocase; SQL Server storage clauses dropped.</summary>
        static void CreateTable(List<Tok> t)
        {
            int open = t.FindIndex(x => x.IsOp("("));
            if (open < 0) return;
            int close = Match(t, open);
            var elems = SplitCommas(t, open + 1, close);
            string identity = null;
            foreach (var e in elems)
                if (e.Count > 1 && !IsConstraint(e[0]) && e.Any(x => x.Is("identity"))) identity = e[0].Name;

            var outEls = new List<List<Tok>>();
            foreach (var e0 in elems)
            {
                var e = Clean(e0);
                if (e.Count == 0) continue;
                if (IsConstraint(e[0]))
                {
                    int p = 0;
                    if (e[0].Is("constraint")) p = 2;
                    e = e.Skip(p).ToList();
                    if (e.Count > 1 && e[0].Is("primary") && identity != null)
                    {
                        var cols = e.Where(x => x.IsIdent && !x.Is("primary") && !x.Is("key") && !x.Is("asc") && !x.Is("desc")).ToList();
                        if (cols.Count == 1 && cols[0].Name.Equals(identity, StringComparison.OrdinalIgnoreCase)) continue;
                        e[0] = W("unique"); e.RemoveAt(1);
                    }
                    outEls.Add(e);
                    continue;
                }
                var col = new List<Tok> { e[0] };
                int k = 1;
                if (e.Count > 1 && e[1].Kind == K.Quoted) e[1] = new Tok(K.Word, e[1].Name, e[1].Sp);   // [nvarchar](50): SQLite would keep the brackets in the declared type
                string type = e.Count > 1 && e[1].Kind == K.Word ? e[1].Text : "";
                if (e[0].Name.Equals(identity, StringComparison.OrdinalIgnoreCase))
                {
                    col.AddRange(Toks("integer primary key autoincrement"));
                    for (k = 2; k < e.Count; k++)
                    {
                        if (e[k].Is("identity")) { if (AtOp(e, k + 1, "(")) k = Match(e, k + 1); continue; }
                        if (e[k].Is("primary") && At(e, k + 1, "key")) { k++; continue; }
                        col.Add(e[k]);
                    }
                }
                else
                {
                    bool collate = false;
                    for (; k < e.Count; k++)
                    {
                        if (e[k].Is("collate") && k + 1 < e.Count) { col.Add(e[k]); col.Add(new Tok(K.Word, "nocase")); k++; collate = true; continue; }
                        col.Add(e[k]);
                    }
                    if (!collate && TextTypes.Contains(type)) col.AddRange(Toks("collate nocase"));
                }
                outEls.Add(col);
            }
            var body = new List<Tok>();
            for (int i = 0; i < outEls.Count; i++) { if (i > 0) body.Add(new Tok(K.Op, ",", "")); body.AddRange(outEls[i]); }
            var head = t.GetRange(0, open + 1);
            t.Clear(); t.AddRange(head); t.AddRange(body); t.Add(new Tok(K.Op, ")", " "));
        }

        static bool IsConstraint(Tok x) { return x.Is("constraint") || x.Is("primary") || x.Is("unique") || x.Is("foreign") || x.Is("check"); }

        /// <summary>Removes CLUSTERED/NONCLUSTERED, WITH (options), ON [PRIMARY], TEXTIMAGE_ON [PRIMARY].</summary>
        static List<Tok> Clean(List<Tok> e)
        {
            var r = new List<Tok>();
            for (int i = 0; i < e.Count; i++)
            {
                if (e[i].Is("clustered") || e[i].Is("nonclustered")) continue;
                if ((e[i].Is("on") || e[i].Is("textimage_on")) && i + 1 < e.Count && e[i + 1].IsIdent && e[i + 1].Name.Equals("primary", StringComparison.OrdinalIgnoreCase)) { i++; continue; }
                if (e[i].Is("with") && AtOp(e, i + 1, "(")) { int c = Match(e, i + 1); if (e.Skip(i).Take(c - i).Any(x => x.IsOp("="))) { i = c; continue; } }
                r.Add(e[i]);
            }
            return r;
        }

        static void CreateOther(List<Tok> t)
        {
            if (t.Any(x => x.Is("index"))) { var c = Clean(t); t.Clear(); t.AddRange(c); }
        }

        // ---------------------------------------------------------------- select lists (for result typing)

        static bool IsColumnRef(List<Tok> e)
        {
            if (e.Count == 0 || e.Count % 2 == 0) return false;
            for (int i = 0; i < e.Count; i++)
                if (i % 2 == 0 ? !(e[i].IsIdent || e[i].IsOp("*")) : !e[i].IsOp(".")) return false;
            return true;
        }

        /// <summary>Splits a select item into expression and alias.</summary>
        static List<Tok> ItemExpr(List<Tok> item, out string alias)
        {
            alias = null;
            int n = item.Count;
            if (n >= 2 && item[n - 1].IsIdent && !NotAlias.Contains(item[n - 1].Text))
            {
                Tok prev = item[n - 2];
                if (prev.Is("as")) { alias = item[n - 1].Name; return item.GetRange(0, n - 2); }
                if (!prev.IsOp(".") && (prev.IsIdent || prev.Kind == K.Num || prev.Kind == K.Str || prev.IsOp(")")) && !(prev.Kind == K.Word && NotAlias.Contains(prev.Text) && !prev.Is("end")))
                { alias = item[n - 1].Name; return item.GetRange(0, n - 1); }
            }
            return item;
        }

        /// <summary>Finds the select list of the SELECT at t[sel]: returns [from, to).</summary>
        static bool SelectList(List<Tok> t, int sel, out int from, out int to)
        {
            from = sel + 1;
            if (At(t, from, "distinct") || At(t, from, "all")) from++;
            int d = 0;
            for (to = from; to < t.Count; to++)
            {
                if (t[to].IsOp("(")) d++;
                else if (t[to].IsOp(")")) { if (d == 0) break; d--; }
                else if (d == 0 && (t[to].Is("from") || t[to].Is("where") || t[to].Is("group") || t[to].Is("order") || t[to].Is("union") || t[to].Is("limit") || t[to].Is("into"))) break;
            }
            return to > from;
        }

        /// <summary>Gives each unnamed expression of the outer select list the alias __eN, so its result column can be typed (and sent without a name, as SQL Server does).</summary>
        static void AliasExpressions(List<Tok> t)
        {
            int from, to;
            if (!SelectList(t, 0, out from, out to)) return;
            var items = SplitCommas(t, from, to);
            var outList = new List<Tok>();
            for (int i = 0; i < items.Count; i++)
            {
                string alias;
                var e = ItemExpr(items[i], out alias);
                if (i > 0) outList.Add(new Tok(K.Op, ",", ""));
                outList.AddRange(items[i]);
                if (alias == null && !IsColumnRef(e)) outList.AddRange(new[] { W("as"), W("__e" + i) });
            }
            t.RemoveRange(from, to - from);
            t.InsertRange(from, outList);
        }

        static void CollectExprs(List<Tok> t, Dictionary<string, List<Tok>> exprs)
        {
            for (int i = 0; i < t.Count; i++)
            {
                if (!t[i].Is("select")) continue;
                int from, to;
                if (!SelectList(t, i, out from, out to)) continue;
                foreach (var item in SplitCommas(t, from, to))
                {
                    string alias;
                    var e = ItemExpr(item, out alias);
                    if (alias != null && !IsColumnRef(e) && !exprs.ContainsKey(alias)) exprs[alias] = e;
                }
            }
        }
    }

    /// <summary>A T-SQL error raised by the stand-in itself (number and message as SQL Server would give).</summary>
    class TsqlException : Exception
    {
        public int Number;
        public TsqlException(int number, string message) : base(message) { Number = number; }
    }

    /// <summary>Dates are stored as text 'yyyy-MM-dd HH:mm:ss'; date-looking strings are brought to that form.</summary>
    static class DateText
    {
        const string Time = @"(?:(?<ap1>AM|PM|上午|下午)\s*)?(?<h>\d{1,2}):(?<mi>\d{1,2})(?::(?<s>\d{1,2})(?:\.(?<f>\d{1,7}))?)?(?:\s*(?<ap2>AM|PM|上午|下午))?";
        static readonly Regex Ymd = new Regex(@"^\s*(?<y>\d{4})[-/.](?<mo>\d{1,2})[-/.](?<d>\d{1,2})(?:(?:\s+|T)" + Time + @")?\s*$", RegexOptions.IgnoreCase);
        static readonly Regex Mdy = new Regex(@"^\s*(?<mo>\d{1,2})/(?<d>\d{1,2})/(?<y>\d{4})(?:\s+" + Time + @")?\s*$", RegexOptions.IgnoreCase);

        public static string Format(DateTime d) { return d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }

        /// <summary>Returns the normalised text, or null when s is not a date.</summary>
        public static string Normalize(string s)
        {
            if (s.Length < 8 || s.Length > 40) return null;
            var m = Ymd.Match(s);
            if (!m.Success) m = Mdy.Match(s);
            if (!m.Success) return null;
            int y = int.Parse(m.Groups["y"].Value), mo = int.Parse(m.Groups["mo"].Value), d = int.Parse(m.Groups["d"].Value);
            if (mo < 1 || mo > 12 || d < 1 || d > DateTime.DaysInMonth(y == 0 ? 2000 : y, mo)) return null;
            string date = string.Format("{0:0000}-{1:00}-{2:00}", y, mo, d);
            if (!m.Groups["h"].Success) return date;
            int h = int.Parse(m.Groups["h"].Value), mi = int.Parse(m.Groups["mi"].Value), sec = m.Groups["s"].Success ? int.Parse(m.Groups["s"].Value) : 0;
            string ap = (m.Groups["ap1"].Value + m.Groups["ap2"].Value).ToUpperInvariant();
            if ((ap == "PM" || ap == "下午") && h < 12) h += 12;
            if ((ap == "AM" || ap == "上午") && h == 12) h = 0;
            if (h > 23 || mi > 59 || sec > 59) return null;
            string r = string.Format("{0} {1:00}:{2:00}:{3:00}", date, h, mi, sec);
            if (m.Groups["f"].Success && int.Parse(m.Groups["f"].Value) != 0) r += "." + (m.Groups["f"].Value + "00").Substring(0, 3);
            return r;
        }

        /// <summary>Normalises a quoted literal ('...').</summary>
        public static string NormalizeLiteral(string lit)
        {
            if (lit.Length < 10 || lit.IndexOf("''", StringComparison.Ordinal) >= 0) return lit;
            string n = Normalize(lit.Substring(1, lit.Length - 2));
            return n == null ? lit : "'" + n + "'";
        }

        static readonly string[] Formats = { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm" };

        public static bool TryParse(string s, out DateTime d)
        {
            string n = Normalize(s) ?? s;
            return DateTime.TryParseExact(n.Trim(), Formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out d);
        }
    }
}
