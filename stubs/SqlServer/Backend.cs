// Stand-in for Microsoft SQL Server (not available here): speaks TDS to System.Data.SqlClient and hands every statement on to MariaDB.
// This file: SQL batches, sp_executesql and procedure calls run on MariaDB, and their results sent back as TDS tokens.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlConnector;

namespace SqlServerStandIn
{
    class Param { public int Ordinal; public string Name; public byte Status; public TI Type; public object Value; }

    partial class Session
    {
        MySqlConnection C;
        string last; // the statement last run, for the error log
        // Declared parameters (name, mode) of each MariaDB procedure, by database.procedure.
        static readonly ConcurrentDictionary<string, List<(string name, string mode)>> Procs = new ConcurrentDictionary<string, List<(string, string)>>(StringComparer.OrdinalIgnoreCase);

        void Open()
        {
            var b = new MySqlConnectionStringBuilder(cs) { AllowUserVariables = true, ConvertZeroDateTime = true, NoBackslashEscapes = true };
            if (!string.IsNullOrEmpty(db)) b.Database = db;
            C = new MySqlConnection(b.ConnectionString);
            C.Open();
            NonQuery("SET NAMES utf8mb4; SET sql_mode = 'NO_BACKSLASH_ESCAPES,NO_ENGINE_SUBSTITUTION'");
        }

        void Ensure()
        {
            if (C.State == ConnectionState.Open) return;
            C.Dispose();
            Open();
        }

        MySqlCommand Cmd(string sql, IEnumerable<MySqlParameter> ps)
        {
            var cmd = new MySqlCommand(sql, C);
            if (ps != null) foreach (var p in ps) cmd.Parameters.Add(p.Clone());
            return cmd;
        }

        void NonQuery(string sql, IEnumerable<MySqlParameter> ps = null) { using var cmd = Cmd(sql, ps); cmd.ExecuteNonQuery(); }

        void Batch(string tsql)
        {
            foreach (var s in TSqlRewriter.Statements(tsql)) Run(s, null, 0xFD);
            if (pending is var (t, st, c, n)) { pending = null; WriteDone(t, st, c, n); }
            else WriteDone(0xFD, 0, 0, 0);
        }

        static int Verb(string sql)
        {
            string w = new string(sql.TrimStart().TakeWhile(char.IsLetter).ToArray()).ToUpperInvariant();
            return w switch { "INSERT" or "CALL" => 0xC3, "DELETE" => 0xC4, "UPDATE" => 0xC5, _ => 0 };
        }

        // Runs one MariaDB statement; its result sets and row count go out with the given DONE token.
        void Run(string sql, IEnumerable<MySqlParameter> ps, byte tok)
        {
            last = sql;
            using var cmd = Cmd(sql, ps);
            using var r = cmd.ExecuteReader();
            bool rows = false;
            do { if (r.FieldCount > 0) { rows = true; Result(r, tok); } } while (r.NextResult());
            int verb = Verb(sql), ra = r.RecordsAffected;
            if (!rows) Done(tok, verb != 0 && ra >= 0 ? COUNT : 0, verb, Math.Max(ra, 0));
        }

        void Result(MySqlDataReader r, byte tok)
        {
            int n = r.FieldCount;
            var cols = r.GetColumnSchema();
            var rows = new List<object[]>();
            while (r.Read())
            {
                var a = new object[n];
                for (int i = 0; i < n; i++) a[i] = r.IsDBNull(i) ? null : r.GetValue(i);
                rows.Add(a);
            }
            var types = new TI[n];
            for (int i = 0; i < n; i++) types[i] = Pick(r.GetFieldType(i), (MySqlDbColumn)cols[i], rows, i);
            FlushPending();
            O.B(0x81); O.U16(n);
            // Each column is sent with user type 0 and only the nullable flag, whatever its
            // MariaDB definition, unlike SQL Server, which reports each column's own nullability
            // and other flags.
            for (int i = 0; i < n; i++) { O.I32(0); O.U16(1); types[i].Write(O); O.BVar(r.GetName(i)); }
            foreach (var a in rows)
            {
                O.B(0xD1);
                for (int i = 0; i < n; i++) types[i].WriteValue(O, a[i]);
            }
            Done(tok, COUNT, 0xC1, rows.Count);
        }

        // The TDS type of a MariaDB column; integers that all fit in int go out as int (as COUNT(*) does on SQL Server).
        static TI Pick(Type t, MySqlDbColumn col, List<object[]> rows, int i)
        {
            bool Fits(decimal lo, decimal hi) => rows.All(x => x[i] == null || (Convert.ToDecimal(x[i]) >= lo && Convert.ToDecimal(x[i]) <= hi));
            if (t == typeof(bool) || (col.ProviderType == MySqlDbType.Bit && col.ColumnSize == 1)) return new TI { Type = TI.BITN, Len = 1 };
            if (t == typeof(sbyte) || t == typeof(byte) || t == typeof(short) || t == typeof(ushort) || t == typeof(int) || t == typeof(uint) || t == typeof(long) || t == typeof(ulong))
                return TI.Int(Fits(int.MinValue, int.MaxValue) ? 4 : 8);
            if (t == typeof(decimal))
            {
                int s = col.NumericScale ?? 0;
                if (s == 0 && string.IsNullOrEmpty(col.BaseColumnName) && Fits(long.MinValue, long.MaxValue)) return TI.Int(Fits(int.MinValue, int.MaxValue) ? 4 : 8);
                int p = Math.Clamp(col.NumericPrecision ?? 18, 1, 38);
                return new TI { Type = TI.DECIMALN, Len = 17, Prec = (byte)p, Scale = (byte)Math.Min(s, p) };
            }
            if (t == typeof(double)) return new TI { Type = TI.FLTN, Len = 8 };
            if (t == typeof(float)) return new TI { Type = TI.FLTN, Len = 4 };
            if (t == typeof(DateTime)) return new TI { Type = TI.DATETIMN, Len = 8 };
            if (t == typeof(byte[])) return new TI { Type = TI.BIGVARBIN, Len = 0xFFFF };
            return TI.NVar(col.ColumnSize > 4000 || rows.Any(x => (TI.ToStr(x[i])?.Length ?? 0) > 4000));
        }

        void Rpc(byte[] d)
        {
            var r = new Rd(d, BitConverter.ToInt32(d, 0));
            int len = r.U16();
            string name = len == 0xFFFF ? "#" + r.U16() : r.Ucs2(len);
            r.U16(); // option flags
            var ps = new List<Param>();
            while (r.More && r.A[r.P] != 0x80 && r.A[r.P] != 0xFF)
            {
                var p = new Param { Ordinal = ps.Count, Name = r.Ucs2(r.U8()), Status = r.U8() };
                p.Type = TI.Read(r);
                p.Value = p.Type.ReadValue(r);
                ps.Add(p);
            }
            if (name == "#10" || name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) ExecuteSql(ps);
            else if (name.StartsWith("#")) throw new NotSupportedException("RPC procedure id " + name.Substring(1) + " is not supported by the stand-in");
            else Call(name, ps);
        }

        void ExecuteSql(List<Param> ps)
        {
            // The second sp_executesql argument, the parameter declaration list, is never read:
            // values go to MariaDB as the client typed them, and declared types and OUTPUT markers
            // have no effect, since no output values are sent back, unlike SQL Server.
            var mps = ps.Skip(2).Select(p => new MySqlParameter(p.Name, p.Value ?? DBNull.Value)).ToList();
            foreach (var s in TSqlRewriter.Statements(TI.ToStr(ps[0].Value))) Run(s, mps, 0xFF);
            FlushPending();
            O.B(0x79); O.I32(0);
            WriteDone(0xFE, 0, 0, 0);
        }

        // A stored procedure: CALL the MariaDB procedure of that name, parameters matched by name,
        // OUT/INOUT ones through session variables; an OUT parameter RETURN_VALUE becomes the return status.
        void Call(string name, List<Param> ps)
        {
            // Schema and database parts of the name are dropped and the procedure is looked up in
            // the session's current database, whereas SQL Server resolves the qualified name.
            string proc = name.Replace("[", "").Replace("]", "").Split('.').Last();
            string key = C.Database + "." + proc;
            if (!Procs.TryGetValue(key, out var decl))
            {
                decl = new List<(string, string)>();
                using (var cmd = Cmd("SELECT PARAMETER_NAME, PARAMETER_MODE FROM information_schema.PARAMETERS WHERE SPECIFIC_SCHEMA = DATABASE() " +
                    "AND SPECIFIC_NAME = @proc AND ROUTINE_TYPE = 'PROCEDURE' AND ORDINAL_POSITION > 0 ORDER BY ORDINAL_POSITION", new[] { new MySqlParameter("@proc", proc) }))
                using (var rd = cmd.ExecuteReader())
                    while (rd.Read()) decl.Add((rd.GetString(0), rd.GetString(1).ToUpperInvariant()));
                Procs[key] = decl;
            }
            var args = new List<string>();
            var mps = new List<MySqlParameter>();
            var sets = new List<string>();
            var outs = new List<(string var, Param p, bool rv)>();
            for (int i = 0; i < decl.Count; i++)
            {
                var (pname, mode) = decl[i];
                // Arguments are matched only by name: one sent without a name gets NULL, and one
                // the procedure does not declare is ignored, while SQL Server accepts positional
                // arguments and rejects unknown names with an error.
                var p = ps.FirstOrDefault(x => x.Name.TrimStart('@').Equals(pname, StringComparison.OrdinalIgnoreCase));
                if (p != null) mps.Add(new MySqlParameter("@p" + i, p.Value ?? DBNull.Value));
                string arg = p != null ? "@p" + i : "NULL";
                if (mode == "IN") { args.Add(arg); continue; }
                sets.Add("@_o" + i + " = " + arg);
                args.Add("@_o" + i);
                outs.Add(("@_o" + i, p, pname.Equals("RETURN_VALUE", StringComparison.OrdinalIgnoreCase)));
            }
            object[] vals = new object[outs.Count];
            try
            {
                if (sets.Count > 0) NonQuery("SET " + string.Join(", ", sets), mps);
                Run("CALL `" + proc.Replace("`", "``") + "`(" + string.Join(", ", args) + ")", mps, 0xFF);
                if (outs.Count > 0)
                {
                    using var cmd = Cmd("SELECT " + string.Join(", ", outs.Select(o => o.var)), null);
                    using var rd = cmd.ExecuteReader();
                    if (rd.Read()) for (int k = 0; k < outs.Count; k++) vals[k] = rd.IsDBNull(k) ? null : rd.GetValue(k);
                }
            }
            catch (MySqlException) { Procs.TryRemove(key, out _); throw; }
            FlushPending();
            int rvAt = outs.FindIndex(o => o.rv);
            O.B(0x79); O.I32(rvAt >= 0 && vals[rvAt] != null ? Convert.ToInt32(vals[rvAt]) : 0);
            foreach (var p in ps.Where(x => (x.Status & 1) != 0))
            {
                int k = outs.FindIndex(o => o.p == p);
                var t = p.Type.Out();
                O.B(0xAC); O.U16(p.Ordinal); O.BVar(p.Name); O.B(1); O.I32(0); O.U16(1);
                t.Write(O);
                t.WriteValue(O, k >= 0 ? vals[k] : p.Value);
            }
            WriteDone(0xFE, 0, 0, 0);
        }
    }
}
