// Stand-in for Microsoft SQL Server (not available here): speaks TDS to System.Data.SqlClient and hands every statement on to MariaDB.
// This file: byte buffers, TDS packets, TYPE_INFO and values (both ways).
using System;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    // A growing little-endian byte buffer; Packets below sends it out in TDS packets.
    class Buf
    {
        public byte[] A = new byte[256];
        public int N;
        protected virtual void Full() { Array.Resize(ref A, A.Length * 2); }
        public void B(byte x) { if (N == A.Length) Full(); A[N++] = x; }
        public void Bytes(byte[] src, int off, int len)
        {
            while (len > 0)
            {
                if (N == A.Length) Full();
                int k = Math.Min(len, A.Length - N);
                Buffer.BlockCopy(src, off, A, N, k); N += k; off += k; len -= k;
            }
        }
        public void Bytes(byte[] src) => Bytes(src, 0, src.Length);
        public void U16(int x) { B((byte)x); B((byte)(x >> 8)); }
        public void I32(long x) { for (int i = 0; i < 4; i++) B((byte)(x >> (8 * i))); }
        public void I64(long x) { for (int i = 0; i < 8; i++) B((byte)(x >> (8 * i))); }
        public void Ucs2(string s) => Bytes(Encoding.Unicode.GetBytes(s));
        public void BVar(string s) { s ??= ""; if (s.Length > 255) s = s.Substring(0, 255); B((byte)s.Length); Ucs2(s); }
        public void USVar(string s) { s ??= ""; if (s.Length > 30000) s = s.Substring(0, 30000); U16(s.Length); Ucs2(s); }
        // A token with a USHORT length in front of its body.
        public void Token(byte tok, Buf body) { B(tok); U16(body.N); Bytes(body.A, 0, body.N); }
    }

    // Writes one TDS response message as packets of the negotiated size (type 4, EOM on the last one).
    class Packets : Buf
    {
        readonly Stream s; byte pid = 1;
        public Packets(Stream s, int size) { this.s = s; Size(size); }
        public void Size(int size) { A = new byte[Math.Max(512, size)]; N = 8; }
        protected override void Full() => Send(false);
        void Send(bool eom)
        {
            A[0] = 4; A[1] = (byte)(eom ? 1 : 0); A[2] = (byte)(N >> 8); A[3] = (byte)N;
            // SQL Server fills header bytes 4 and 5 with the session's SPID, but this stub always
            // writes zero there.
            A[4] = 0; A[5] = 0; A[6] = pid++; A[7] = 0;
            s.Write(A, 0, N); N = 8;
        }
        public void End() { Send(true); s.Flush(); }
    }

    // Reads a request payload.
    class Rd
    {
        public byte[] A; public int P;
        public Rd(byte[] a, int p) { A = a; P = p; }
        public bool More => P < A.Length;
        public byte U8() => A[P++];
        public int U16() { int x = A[P] | A[P + 1] << 8; P += 2; return x; }
        public int I32() { int x = BitConverter.ToInt32(A, P); P += 4; return x; }
        public long I64() { long x = BitConverter.ToInt64(A, P); P += 8; return x; }
        public byte[] Bytes(int n) { var b = new byte[n]; Buffer.BlockCopy(A, P, b, 0, n); P += n; return b; }
        public string Ucs2(int chars) { var s = Encoding.Unicode.GetString(A, P, chars * 2); P += chars * 2; return s; }
    }

    // TYPE_INFO of a column, a parameter or a return value.
    class TI
    {
        public byte Type; public int Len; public byte Prec, Scale; public byte[] Coll;
        public const byte INTN = 0x26, BITN = 0x68, FLTN = 0x6D, DATETIMN = 0x6F, DECIMALN = 0x6A, BIGVARBIN = 0xA5, BIGVARCHR = 0xA7,
            BIGCHAR = 0xAF, NVARCHAR = 0xE7, NTEXT = 0x63;
        // Chinese_PRC_CI_AS (LCID 0x0804, code page 936), as the application's original server had.
        public static readonly byte[] DefaultColl = { 0x04, 0x08, 0xD0, 0x00, 0x00 };
        public bool Plp => Len == 0xFFFF && (Type == BIGVARBIN || Type == BIGVARCHR || Type == BIGCHAR || Type == NVARCHAR);
        public bool UShortLen => Type == BIGVARBIN || Type == BIGVARCHR || Type == BIGCHAR || Type == NVARCHAR;
        public bool Ansi => Type == BIGVARCHR || Type == BIGCHAR;
        public static TI Int(int len) => new TI { Type = INTN, Len = len };
        public static TI NVar(bool max) => new TI { Type = NVARCHAR, Len = max ? 0xFFFF : 8000, Coll = DefaultColl };

        // ANSI text (varchar, char) is in code page 936, that of Chinese_PRC_CI_AS: the one collation the server announces and the client's parameters carry.
        public static Encoding Enc() => Encoding.GetEncoding(936);

        public static TI Read(Rd r)
        {
            var t = new TI { Type = r.U8() };
            switch (t.Type)
            {
                case INTN: case BITN: case FLTN: case DATETIMN: t.Len = r.U8(); break;
                case BIGVARBIN: t.Len = r.U16(); break;
                case BIGVARCHR: case BIGCHAR: case NVARCHAR: t.Len = r.U16(); t.Coll = r.Bytes(5); break;
                case NTEXT: t.Len = r.I32(); t.Coll = r.Bytes(5); break;
                // Only the listed types are accepted here, so a parameter of any other type, such
                // as money, uniqueidentifier or datetime2, ends the request with an exception,
                // where SQL Server accepts these types.
                default: throw new NotSupportedException("TDS type 0x" + t.Type.ToString("X2") + " is not supported by the stand-in");
            }
            return t;
        }

        // The form in which a value of this declared type is sent back (RETURNVALUE): no ntext.
        public TI Out()
        {
            if (Type == NTEXT) return new TI { Type = NVARCHAR, Len = 0xFFFF, Coll = Coll };
            return this;
        }

        public void Write(Buf w)
        {
            w.B(Type);
            switch (Type)
            {
                case INTN: case BITN: case FLTN: case DATETIMN: w.B((byte)Len); break;
                // The length byte is always 17, so every precision gets the full 16-byte value,
                // where SQL Server sends 5, 9, 13 or 17 bytes according to the precision.
                case DECIMALN: w.B(17); w.B(Prec); w.B(Scale); break;
                case BIGVARBIN: w.U16(Len); break;
                case BIGVARCHR: case BIGCHAR: case NVARCHAR: w.U16(Len); w.Bytes(Coll ?? DefaultColl); break;
            }
        }

        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

        // A parameter value as sent by the client; null for NULL.
        public object ReadValue(Rd r)
        {
            byte[] b;
            if (Plp) b = ReadPlp(r);
            else if (UShortLen) { int n = r.U16(); b = n == 0xFFFF ? null : r.Bytes(n); }
            else if (Type == NTEXT)
            {
                int n = r.I32(); b = n == -1 ? null : r.Bytes(n);
            }
            else { int n = r.U8(); b = n == 0 ? null : r.Bytes(n); }
            if (b == null) return null;
            var t = Out();
            switch (t.Type)
            {
                case INTN: return b.Length == 1 ? b[0] : b.Length == 2 ? BitConverter.ToInt16(b, 0) : b.Length == 4 ? BitConverter.ToInt32(b, 0) : (object)BitConverter.ToInt64(b, 0);
                case BITN: return b[0] != 0;
                case FLTN: return b.Length == 4 ? BitConverter.ToSingle(b, 0) : (object)BitConverter.ToDouble(b, 0);
                case DATETIMN:
                    if (b.Length == 4) return Base1900.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                    return Base1900.AddDays(BitConverter.ToInt32(b, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(b, 4) * (10000000.0 / 300)));
                case BIGVARBIN: return b;
                default: return t.Ansi ? Enc().GetString(b) : Encoding.Unicode.GetString(b);
            }
        }

        static byte[] ReadPlp(Rd r)
        {
            long total = r.I64();
            if (total == -1) return null;
            var ms = new MemoryStream();
            for (int n = r.I32(); n != 0; n = r.I32()) { ms.Write(r.A, r.P, n); r.P += n; }
            return ms.ToArray();
        }

        // Writes a value (from MariaDB or from a client parameter) in this type.
        public void WriteValue(Buf w, object v)
        {
            if (v is DBNull) v = null;
            switch (Type)
            {
                case INTN: if (v == null) { w.B(0); return; } w.B((byte)Len); { long x = ToLong(v); for (int i = 0; i < Len; i++) w.B((byte)(x >> (8 * i))); } return;
                case BITN: if (v == null) { w.B(0); return; } w.B(1); w.B((byte)(ToLong(v) != 0 ? 1 : 0)); return;
                case FLTN:
                    if (v == null) { w.B(0); return; }
                    w.B((byte)Len); w.Bytes(Len == 4 ? BitConverter.GetBytes((float)ToDouble(v)) : BitConverter.GetBytes(ToDouble(v))); return;
                case DATETIMN:
                    {
                        if (v == null) { w.B(0); return; }
                        var d = ToDate(v);
                        w.B((byte)Len);
                        if (Len == 4) { var m = d.AddSeconds(30); w.U16((int)(m - Base1900).TotalDays); w.U16(m.Hour * 60 + m.Minute); return; }
                        int days = (int)Math.Floor((d - Base1900).TotalDays);
                        long ticks = (long)Math.Round((d - Base1900.AddDays(days)).Ticks * 300.0 / 10000000);
                        if (ticks >= 300L * 86400) { days++; ticks = 0; }
                        w.I32(days); w.I32(ticks);
                        return;
                    }
                case DECIMALN:
                    {
                        if (v == null) { w.B(0); return; }
                        var sd = SqlDecimal.ConvertToPrecScale(new SqlDecimal(ToDec(v)), Prec, Scale);
                        w.B(17); w.B((byte)(sd.IsPositive ? 1 : 0));
                        foreach (int part in sd.Data) w.I32(part);
                        return;
                    }
            }
            // strings and bytes
            byte[] b = v == null ? null : Type == BIGVARBIN ? (v as byte[] ?? Encoding.UTF8.GetBytes(ToStr(v)))
                : Ansi ? Enc().GetBytes(ToStr(v)) : Encoding.Unicode.GetBytes(ToStr(v));
            if (Plp)
            {
                if (b == null) { w.I64(-1); return; }
                w.I64(b.Length);
                if (b.Length > 0) { w.I32(b.Length); w.Bytes(b); }
                w.I32(0);
                return;
            }
            if (b == null) { w.U16(0xFFFF); return; }
            int len = Math.Min(b.Length, Len & ~(Ansi || Type == BIGVARBIN ? 0 : 1));
            w.U16(len); w.Bytes(b, 0, len);
        }

        public static string ToStr(object v) => v switch
        {
            null => null,
            string s => s,
            byte[] b => Encoding.UTF8.GetString(b),
            DateTime d => d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
            bool x => x ? "1" : "0",
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => v.ToString()
        };
        static long ToLong(object v) => v is bool x ? (x ? 1 : 0) : v is string || v is byte[] ? (long)decimal.Parse(ToStr(v), CultureInfo.InvariantCulture) : Convert.ToInt64(v, CultureInfo.InvariantCulture);
        static double ToDouble(object v) => v is string || v is byte[] ? double.Parse(ToStr(v), CultureInfo.InvariantCulture) : Convert.ToDouble(v, CultureInfo.InvariantCulture);
        static decimal ToDec(object v) => v is string || v is byte[] ? decimal.Parse(ToStr(v), NumberStyles.Float, CultureInfo.InvariantCulture) : Convert.ToDecimal(v, CultureInfo.InvariantCulture);
        static DateTime ToDate(object v) => v is DateTime d ? d : DateTime.Parse(ToStr(v), CultureInfo.InvariantCulture);
    }
}
