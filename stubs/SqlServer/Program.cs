// Stand-in for Microsoft SQL Server (not available here): speaks TDS to System.Data.SqlClient and hands every statement on to MariaDB.
// This file: settings, the listener, and one session per TDS connection (PRELOGIN, LOGIN7, requests, attention).
// Usage: dotnet SqlServer.dll [--port 14330] [--mariadb "Server=127.0.0.1;Port=3307;User ID=root;Password=;Database=oa;"]
//        (or the environment variables OA_TDS_PORT and OA_MARIADB)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static void Main(string[] args)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            int port = int.Parse(Environment.GetEnvironmentVariable("OA_TDS_PORT") ?? "14330");
            string cs = Environment.GetEnvironmentVariable("OA_MARIADB") ?? "Server=127.0.0.1;Port=3307;User ID=root;Password=;Database=oa;";
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port") port = int.Parse(args[++i]);
                else if (args[i] == "--mariadb") cs = args[++i];
            }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + port);
            Console.Out.Flush();
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => new Session(client, cs).Run()) { IsBackground = true }.Start();
            }
        }
    }

    partial class Session
    {
        readonly TcpClient client;
        readonly NetworkStream ns;
        readonly string cs;
        Packets O;
        string db;
        int nextSize;

        public Session(TcpClient client, string cs)
        {
            this.client = client; this.cs = cs;
            client.NoDelay = true;
            ns = client.GetStream();
            O = new Packets(ns, 4096);
        }

        bool Fill(byte[] b, int n)
        {
            for (int got = 0; got < n;)
            {
                int k = ns.Read(b, got, n - got);
                if (k <= 0) return false;
                got += k;
            }
            return true;
        }

        // One request message (all its packets); null when the client has gone.
        byte[] Read(out byte type)
        {
            type = 0;
            var ms = new MemoryStream();
            var h = new byte[8];
            for (bool first = true; ; first = false)
            {
                if (!Fill(h, 8)) return null;
                if (first) type = h[0];
                var body = new byte[(h[2] << 8 | h[3]) - 8];
                if (!Fill(body, body.Length)) return null;
                ms.Write(body, 0, body.Length);
                if ((h[1] & 1) != 0) return ms.ToArray();
            }
        }

        public void Run()
        {
            try
            {
                byte[] data;
                while ((data = Read(out byte type)) != null)
                {
                    switch (type)
                    {
                        case 0x12: PreLogin(); break;
                        case 0x10: if (!Login(data)) return; break;
                        // Each request runs to completion before the next message is read, so an
                        // attention cancels nothing here and is only acknowledged, unlike SQL
                        // Server, which stops the running request.
                        case 0x06: WriteDone(0xFD, ATTN, 0, 0); break;
                        default:
                            last = null;
                            try
                            {
                                Ensure();
                                if (type == 0x01) Batch(Encoding.Unicode.GetString(data, BitConverter.ToInt32(data, 0), data.Length - BitConverter.ToInt32(data, 0)));
                                else if (type == 0x03) Rpc(data);
                                else throw new NotSupportedException("TDS message type " + type + " is not supported by the stand-in");
                            }
                            catch (Exception e) when (!(e is IOException))
                            {
                                Console.Error.WriteLine("error: " + (e is MySqlConnector.MySqlException ? e.Message : e.ToString()) + " | sql: " + last?.Replace('\n', ' '));
                                // An error ends the whole request: later statements of the batch
                                // do not run, unlike SQL Server, where most class 16 errors end
                                // only the failing statement.
                                Error(e);
                                WriteDone(type == 0x03 ? (byte)0xFE : (byte)0xFD, ERR, 0, 0);
                            }
                            break;
                    }
                    O.End();
                    if (nextSize != 0) { O.Size(nextSize); nextSize = 0; }
                }
            }
            catch (Exception e) { if (!(e is IOException || e is ObjectDisposedException)) Console.Error.WriteLine("session: " + e); }
            finally
            {
                try { C?.Dispose(); } catch (Exception) { }
                client.Dispose();
            }
        }

        void PreLogin()
        {
            // VERSION, ENCRYPTION = NOT_SUP (so LOGIN7 and all else go in clear), INSTOPT, THREADID, MARS = off
            byte[][] opts = { new byte[] { 11, 0, 0x0B, 0xB8, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            int off = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++)
            {
                O.B((byte)i); O.B((byte)(off >> 8)); O.B((byte)off); O.B(0); O.B((byte)opts[i].Length);
                off += opts[i].Length;
            }
            O.B(0xFF);
            foreach (var o in opts) O.Bytes(o);
        }

        static string LoginString(byte[] d, int at) => Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, at), BitConverter.ToUInt16(d, at + 2) * 2);

        /// <summary>
        /// Only the packet size and database are read from LOGIN7; user name and password are never
        /// checked, so any login succeeds once MariaDB opens, unlike SQL Server's authentication.
        /// </summary>
        bool Login(byte[] d)
        {
            int size = BitConverter.ToInt32(d, 8);
            if (size < 512 || size > 32767) size = 4096;
            db = LoginString(d, 68);
            try { Open(); }
            catch (Exception e)
            {
                Error(e, 4060);
                WriteDone(0xFD, ERR, 0, 0);
                O.End();
                return false;
            }
            db = C.Database;
            EnvChange(1, db, "master");
            var b = new Buf(); b.B(7); b.B(5); b.Bytes(TI.DefaultColl); b.B(0); O.Token(0xE3, b);
            b = new Buf(); b.B(1); b.B(0x74); b.B(0); b.B(0); b.B(4); b.BVar("Microsoft SQL Server"); b.B(11); b.B(0); b.B(0x0B); b.B(0xB8);
            O.Token(0xAD, b);
            EnvChange(4, size.ToString(), "4096");
            WriteDone(0xFD, 0, 0, 0);
            nextSize = size;
            return true;
        }

        void EnvChange(byte type, string nv, string ov) { var b = new Buf(); b.B(type); b.BVar(nv); b.BVar(ov); O.Token(0xE3, b); }

        const int MORE = 0x01, ERR = 0x02, COUNT = 0x10, ATTN = 0x20;
        (byte tok, int status, int cmd, long count)? pending;

        void WriteDone(byte tok, int status, int cmd, long count) { O.B(tok); O.U16(status); O.U16(cmd); O.I64(count); }
        // A DONE/DONEINPROC is held back until it is known whether more follows.
        void Done(byte tok, int status, int cmd, long count) { FlushPending(); pending = (tok, status, cmd, count); }
        void FlushPending() { if (pending is var (t, s, c, n)) { pending = null; WriteDone(t, s | MORE, c, n); } }

        void Error(Exception e, int number = 50000)
        {
            FlushPending();
            var m = e as MySqlConnector.MySqlException;
            var b = new Buf();
            // MariaDB error numbers are passed on as they are, so clients see MariaDB's codes
            // rather than SQL Server's, and class, state and line are always 16, 1 and 1.
            b.I32(m != null && m.Number != 0 ? m.Number : number); b.B(1); b.B(16);
            b.USVar(e.Message); b.BVar("127.0.0.1"); b.BVar(""); b.I32(1);
            O.Token(0xAA, b);
        }
    }
}
