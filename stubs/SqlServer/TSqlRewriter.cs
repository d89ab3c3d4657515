// Stand-in for Microsoft SQL Server (not available here): speaks TDS to System.Data.SqlClient and hands every statement on to MariaDB.
// This file: rewrites the T-SQL that the application writes into MariaDB's dialect (only the constructs that the code uses).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    public static class TSqlRewriter
    {
        // A token; a parenthesised group holds its tokens in Kids. K: w word/name, n number, s string, ' ' space, o operator, ( group, r rewritten text.
        class T
        {
            public char K; public string S; public List<T> Kids;
            public string U => S?.ToUpperInvariant();
            public bool Is(string word) => K == 'w' && U == word;
            public bool Op(string op) => K == 'o' && S == op;
        }

        static readonly HashSet<string> Keywords = new HashSet<string>(("SELECT FROM WHERE AND OR NOT IN EXISTS VALUES LIKE ON AS SET WHEN THEN ELSE END IS BETWEEN JOIN " +
            "INTO UNION ALL DISTINCT ORDER BY GROUP HAVING TOP LIMIT INSERT UPDATE DELETE ASC DESC RETURN ESCAPE DIV MOD INNER OUTER CROSS").Split(' '));
        static readonly HashSet<string> SelectEnd = new HashSet<string>("FROM INTO WHERE UNION GROUP ORDER HAVING LIMIT".Split(' '));

        // The batch as MariaDB statements, one string each.
        public static List<string> Statements(string tsql)
        {
            int i = 0;
            var res = new List<string>();
            foreach (var st in Split(Parse(tsql, ref i, false)))
            {
                string s = Render(Level(st)).Trim();
                if (s.Length > 0) res.Add(s);
            }
            return res;
        }

        // ---- tokens ----
        static bool IdChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '@' || c > 127;

        static List<T> Parse(string s, ref int i, bool inGroup)
        {
            var xs = new List<T>();
            while (i < s.Length)
            {
                char c = s[i];
                int st = i;
                if (c == ')' && inGroup) { i++; return xs; }
                if (c == '(') { i++; xs.Add(new T { K = '(', Kids = Parse(s, ref i, true) }); continue; }
                if (char.IsWhiteSpace(c)) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; xs.Add(new T { K = ' ', S = s.Substring(st, i - st) }); continue; }
                if ((c == 'N' || c == 'n') && i + 1 < s.Length && s[i + 1] == '\'') { i++; st++; c = '\''; }
                if (c == '\'')
                {
                    for (i++; i < s.Length; i++) if (s[i] == '\'') { if (i + 1 < s.Length && s[i + 1] == '\'') i++; else break; }
                    i = Math.Min(i + 1, s.Length);
                    xs.Add(new T { K = 's', S = s.Substring(st, i - st) }); continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < s.Length && char.IsDigit(s[i + 1])))
                {
                    if (c == '0' && i + 1 < s.Length && (s[i + 1] == 'x' || s[i + 1] == 'X')) for (i += 2; i < s.Length && Uri.IsHexDigit(s[i]); i++) { }
                    else while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                    xs.Add(new T { K = 'n', S = s.Substring(st, i - st) }); continue;
                }
                if (IdChar(c) || c == '[') { xs.Add(new T { K = 'w', S = Name(s, ref i) }); continue; }
                string two = i + 1 < s.Length ? s.Substring(i, 2) : "";
                if (two == "<=" || two == ">=" || two == "<>" || two == "!=") { i += 2; xs.Add(new T { K = 'o', S = two }); continue; }
                i++; xs.Add(new T { K = 'o', S = c.ToString() });
            }
            return xs;
        }

        // A possibly qualified name; [x] becomes `x`.
        static string Name(string s, ref int i)
        {
            var parts = new List<string>();
            while (true)
            {
                int st = i;
                if (s[i] == '[')
                {
                    var sb = new StringBuilder();
                    for (i++; i < s.Length; i++)
                    {
                        if (s[i] == ']') { if (i + 1 < s.Length && s[i + 1] == ']') { sb.Append(']'); i++; } else break; }
                        else sb.Append(s[i]);
                    }
                    i = Math.Min(i + 1, s.Length);
                    parts.Add("`" + sb.ToString().Replace("`", "``") + "`");
                }
                else if (s[i] == '*') { i++; parts.Add("*"); }
                else { while (i < s.Length && IdChar(s[i])) i++; parts.Add(s.Substring(st, i - st)); }
                if (i + 1 < s.Length && s[i] == '.' && (IdChar(s[i + 1]) || "[*".IndexOf(s[i + 1]) >= 0)) { i++; continue; }
                break;
            }
            return string.Join(".", parts);
        }

        static string Render(IEnumerable<T> xs)
        {
            var sb = new StringBuilder();
            T prev = null;
            foreach (var t in xs)
            {
                if (prev != null && prev.K == 'n' && (t.K == 'w' || t.K == 'r')) sb.Append(' ');
                sb.Append(t.K == '(' ? "(" + Render(t.Kids) + ")" : t.S);
                prev = t;
            }
            return sb.ToString();
        }
        static string R(List<T> xs) => Render(xs).Trim();
        static T Raw(string s) => new T { K = 'r', S = s };

        static int Next(List<T> xs, int i) { for (i++; i < xs.Count && xs[i].K == ' '; i++) { } return i; }
        static int Prev(List<T> xs, int i) { for (i--; i >= 0 && xs[i].K == ' '; i--) { } return i; }

        static List<List<T>> Args(List<T> xs)
        {
            var res = new List<List<T>> { new List<T>() };
            foreach (var t in xs) if (t.Op(",")) res.Add(new List<T>()); else res[res.Count - 1].Add(t);
            return res;
        }

        // ---- statements ----
        // Splits a batch at ';' and at a SELECT that starts a new statement at the top level.
        static List<List<T>> Split(List<T> root)
        {
            var res = new List<List<T>>();
            var cur = new List<T>();
            string first = null, prev = null;
            bool valuesOrSelect = false;
            void Flush() { if (cur.Count > 0) res.Add(cur); cur = new List<T>(); first = prev = null; valuesOrSelect = false; }
            foreach (var t in root)
            {
                if (t.Op(";")) { Flush(); continue; }
                if (t.K == 'w')
                {
                    string u = t.U;
                    // Without a ';', only a SELECT can begin a new statement here; an UPDATE
                    // followed directly by an INSERT stays one statement in this stub, while SQL
                    // Server runs them as two.
                    bool starts = first != null && u switch
                    {
                        "SELECT" => prev != "UNION" && prev != "ALL" && prev != "EXCEPT" && prev != "INTERSECT" && !(first == "INSERT" && !valuesOrSelect),
                        _ => false
                    };
                    if (starts) Flush();
                    first ??= u;
                    if (u == "VALUES" || u == "SELECT") valuesOrSelect = true;
                }
                cur.Add(t);
                if (t.K != ' ') prev = t.K == 'w' ? t.U : t.S ?? "(";
            }
            Flush();
            return res;
        }

        // ---- one level of tokens (a statement or the inside of a group), groups first ----
        static List<T> Level(List<T> xs)
        {
            foreach (var t in xs) if (t.K == '(') t.Kids = Level(t.Kids);
            Misc(xs);
            Funcs(xs);
            Selects(xs);
            Concat(xs);
            return xs;
        }

        static void Misc(List<T> xs)
        {
            for (int i = 0; i < xs.Count; i++)
            {
                var t = xs[i];
                int j = Next(xs, i);
                if (j >= xs.Count) continue;
                // The Chinese_PRC collation is dropped, so such comparisons use the column's
                // MariaDB collation rather than the one named.
                if (t.Is("COLLATE") && xs[j].K == 'w' && xs[j].U.StartsWith("CHINESE_PRC")) { xs.RemoveRange(i, j - i + 1); i--; }
            }
        }

        static void Funcs(List<T> xs)
        {
            for (int i = 0; i < xs.Count; i++)
            {
                int j = Next(xs, i);
                if (xs[i].K != 'w' || j >= xs.Count || xs[j].K != '(') continue;
                var a = Args(xs[j].Kids);
                // NOW() keeps whole seconds by default, while GETDATE has fractions of a second;
                // LAST_INSERT_ID gives the first id generated by the connection's last insert,
                // while SCOPE_IDENTITY gives the last id inserted in the current scope.
                T r = xs[i].U switch
                {
                    "GETDATE" => Raw("NOW()"),
                    "SCOPE_IDENTITY" => Raw("LAST_INSERT_ID()"),
                    "CONVERT" when a.Count == 3 => Convert(a),
                    "DATEDIFF" when a.Count == 3 => DateDiff(Unit(a[0]), R(a[1]), R(a[2])),
                    "DATEPART" when a.Count == 2 => DatePart(Unit(a[0]), R(a[1])),
                    _ => null
                };
                if (r != null) { xs.RemoveRange(i, j - i + 1); xs.Insert(i, r); }
            }
        }

        static string Unit(List<T> a) => R(a).Trim('`').ToLowerInvariant();

        static (string name, string len) TypeOf(List<T> ts)
        {
            int k = Next(ts, -1), g = Next(ts, k);
            string name = k < ts.Count ? ts[k].S.ToLowerInvariant() : "";
            string len = g < ts.Count && ts[g].K == '(' ? R(ts[g].Kids) : null;
            return (name, len);
        }

        // CONVERT(char(n), x, 20): the first n characters of x as yyyy-mm-dd hh:mi:ss.
        static T Convert(List<List<T>> a)
        {
            var (name, len) = TypeOf(a[0]);
            if (name != "char" || len == null || R(a[2]) != "20") return null;
            // LEFT cuts to n characters but never pads, so for n above 19 the result is shorter
            // than SQL Server's char(n), which is padded with spaces.
            return Raw("LEFT(DATE_FORMAT(" + R(a[1]) + ", '%Y-%m-%d %H:%i:%s'), " + len + ")");
        }

        static T DateDiff(string u, string a, string b) => u switch
        {
            "month" => Raw("((YEAR(" + b + ")-YEAR(" + a + "))*12+MONTH(" + b + ")-MONTH(" + a + "))"),
            _ => null
        };

        /// <summary>
        /// Weeks always start on Sunday: a day before the year's first Sunday gets WEEK 0 plus 1,
        /// that is week 1, as SQL Server counts by default, but SET DATEFIRST has no effect here.
        /// </summary>
        static T DatePart(string u, string d) => u switch
        {
            "year" => Raw("YEAR(" + d + ")"),
            "month" => Raw("MONTH(" + d + ")"),
            "week" => Raw("(WEEK(" + d + ", 0)+(DAYOFWEEK(MAKEDATE(YEAR(" + d + "), 1))<>1))"),
            "day" => Raw("DAY(" + d + ")"),
            _ => null
        };

        // SELECT TOP n -> ... LIMIT n at the end of this level; "alias = expr" items -> "expr AS alias".
        static void Selects(List<T> xs)
        {
            for (int s = 0; s < xs.Count; s++)
            {
                if (!xs[s].Is("SELECT")) continue;
                int k = Next(xs, s);
                if (k < xs.Count && xs[k].Is("TOP"))
                {
                    int v = Next(xs, k);
                    if (v < xs.Count)
                    {
                        string n = xs[v].S;
                        xs.RemoveRange(k, v - k + 1);
                        xs.Add(new T { K = ' ', S = " " }); xs.Add(Raw("LIMIT " + n));
                    }
                }
                for (int p = s + 1; p < xs.Count;)
                {
                    int q = p;
                    while (q < xs.Count && !xs[q].Op(",") && !xs[q].Is("SELECT") && !(xs[q].K == 'w' && SelectEnd.Contains(xs[q].U))) q++;
                    int a = Next(xs, p - 1), e = Next(xs, a);
                    // A SELECT item such as @v = expr is left as written; MariaDB reads it as a
                    // comparison rather than the assignment SQL Server makes, so the variable
                    // keeps its value.
                    if (e < q && xs[a].K == 'w' && !xs[a].S.StartsWith("@") && !xs[a].S.Contains('.') && !Keywords.Contains(xs[a].U) && xs[e].Op("="))
                    {
                        var expr = xs.GetRange(e + 1, q - e - 1);
                        while (expr.Count > 0 && expr[expr.Count - 1].K == ' ') expr.RemoveAt(expr.Count - 1);
                        string alias = xs[a].S.StartsWith("`") ? xs[a].S : "`" + xs[a].S + "`";
                        expr.Add(new T { K = ' ', S = " " }); expr.Add(Raw("AS " + alias)); expr.Add(new T { K = ' ', S = " " });
                        xs.RemoveRange(a, q - a); xs.InsertRange(a, expr);
                        q = a + expr.Count;
                    }
                    if (q >= xs.Count || !xs[q].Op(",")) break;
                    p = q + 1;
                }
            }
        }

        // ---- a + b + c with a string literal operand -> CONCAT(a, b, c) ----
        static bool PrimaryStart(T t) => t.K == 'n' || t.K == 's' || t.K == '(' || t.K == 'r' || (t.K == 'w' && (!Keywords.Contains(t.U) || t.U == "CASE"));

        // End (exclusive) of the operand starting at i: a name, a literal, a group, a function call or CASE ... END.
        static int Primary(List<T> xs, int i)
        {
            if (xs[i].Is("CASE"))
            {
                int depth = 0;
                for (int k = i; k < xs.Count; k++) { if (xs[k].Is("CASE")) depth++; else if (xs[k].Is("END") && --depth == 0) return k + 1; }
                return xs.Count;
            }
            int j = Next(xs, i);
            return xs[i].K == 'w' && j < xs.Count && xs[j].K == '(' ? j + 1 : i + 1;
        }

        static bool Stringy(List<T> xs, int a) => xs[a].K == 's';

        static void Concat(List<T> xs)
        {
            for (int i = 0; i < xs.Count; i++)
            {
                if (!PrimaryStart(xs[i])) continue;
                var parts = new List<(int a, int e)> { (i, Primary(xs, i)) };
                while (true)
                {
                    int plus = Next(xs, parts[parts.Count - 1].e - 1);
                    if (plus >= xs.Count || !xs[plus].Op("+")) break;
                    int b = Next(xs, plus);
                    if (b >= xs.Count || !PrimaryStart(xs[b])) break;
                    parts.Add((b, Primary(xs, b)));
                }
                int end = parts[parts.Count - 1].e, before = Prev(xs, i), after = Next(xs, end - 1);
                bool fenced = (before >= 0 && xs[before].K == 'o' && "*/%-".Contains(xs[before].S)) || (after < xs.Count && xs[after].K == 'o' && "*/%".Contains(xs[after].S));
                // Only chains with a string literal among their operands become CONCAT; a + b of
                // two string columns stays an addition, which MariaDB evaluates numerically,
                // unlike SQL Server's string concatenation.
                if (parts.Count > 1 && !fenced && parts.Any(p => Stringy(xs, p.a)))
                {
                    string text = "CONCAT(" + string.Join(", ", parts.Select(p => R(xs.GetRange(p.a, p.e - p.a)))) + ")";
                    xs.RemoveRange(i, end - i);
                    xs.Insert(i, Raw(text));
                }
                else i = end - 1;
            }
        }
    }
}
