// Part of the stand-in for SQL Server (used because SQL Server can't be had here).
// One client connection: PRELOGIN, LOGIN7, SQL batches, RPC (sp_executesql), transactions, attention.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn
{
    class Session
    {
        readonly TcpClient client;
        readonly string dataDir;
        Engine engine;
        long transactionId;

        public Session(TcpClient client, string dataDir) { this.client = client; this.dataDir = dataDir; }

        public void Run()
        {
            try
            {
                using (client)
                using (var s = client.GetStream())
                {
                    byte type, status; byte[] payload;
                    while (TdsPacket.Read(s, out type, out status, out payload))
                    {
                        var w = new TdsWriter();
                        if ((status & 0x08) != 0 && engine != null) { engine.Rollback(); engine.NoCount = false; }   // pooled connection reset
                        switch (type)
                        {
                            case TdsPacket.PreLogin: TdsPacket.Write(s, TdsPacket.Reply, PreLoginReply()); continue;
                            case TdsPacket.Login7: Login(payload, w); break;
                            case TdsPacket.SqlBatch:
                                {
                                    var r = new TdsReader(payload);
                                    r.SkipAllHeaders();
                                    engine.Execute(r.Rest(), null, w);
                                    break;
                                }
                            case TdsPacket.Rpc:
                                try { Rpc(payload, w); }
                                catch (TsqlException e) { w.Error(e.Number, e.Message); w.Done(TdsWriter.DoneError, 0, 0, false); }
                                break;
                            case TdsPacket.TransactionManager: Transaction(payload, w); break;
                            case TdsPacket.Attention: w.Done(TdsWriter.DoneAttn, 0, 0, false); break;
                            default: w.Error(4002, "Unsupported TDS message type 0x" + type.ToString("X2") + "."); w.Done(TdsWriter.DoneError, 0, 0, false); break;
                        }
                        w.Send(s);
                    }
                }
            }
            catch (IOException) { }
            catch (Exception e) { Console.Error.WriteLine("connection failed: " + e); }
            finally { if (engine != null) engine.Dispose(); }
        }

        static byte[] PreLoginReply()
        {
            // options: VERSION, ENCRYPTION (2 = not supported), INSTOPT, THREADID, MARS; each: token, offset (BE), length (BE)
            var opts = new[] { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            var ms = new MemoryStream();
            int offset = opts.Length * 5 + 1;
            for (int i = 0; i < opts.Length; i++)
            {
                ms.WriteByte((byte)i); ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
                ms.WriteByte(0); ms.WriteByte((byte)opts[i].Length);
                offset += opts[i].Length;
            }
            ms.WriteByte(0xFF);
            foreach (var o in opts) ms.Write(o, 0, o.Length);
            return ms.ToArray();
        }

        void Login(byte[] payload, TdsWriter w)
        {
            string db = TdsReader.LoginDatabase(payload);
            var safe = new StringBuilder();
            foreach (char c in db) if (char.IsLetterOrDigit(c) || c == '_' || c == '-') safe.Append(c);
            db = safe.Length == 0 ? "master" : safe.ToString();
            try { engine = new Engine(Path.Combine(dataDir, db + ".db")); }
            catch (Exception e)
            {
                w.Error(4060, "Cannot open database \"" + db + "\": " + e.Message, 20);
                w.Done(TdsWriter.DoneError, 0, 0, false);
                return;
            }
            w.EnvChange(1, db, "master");
            w.EnvChange(7, TdsWriter.Collation, new byte[0]);
            w.LoginAck();
            w.EnvChange(4, TdsPacket.Size.ToString(), TdsPacket.Size.ToString());
            w.Done(0, 0, 0, false);
        }

        /// <summary>RPC: sp_executesql @stmt, @params, @p1 = ..., as SqlCommand sends a command with parameters.</summary>
        void Rpc(byte[] payload, TdsWriter w)
        {
            var r = new TdsReader(payload);
            r.SkipAllHeaders();
            ushort nameLen = r.UShort();
            string proc = nameLen == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "#proc") : r.UCS2(nameLen);
            r.UShort();   // option flags
            var values = new List<object>();
            var prms = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            while (!r.AtEnd && r.Peek() != 0xFF && r.Peek() != 0x80)   // 0xFF/0x80 would start a further RPC
            {
                string name = r.BVarChar();
                r.Byte();     // status flags
                object v = r.ParamValue();
                values.Add(v);
                if (values.Count > 2) prms[name.ToLowerInvariant()] = v;
            }
            if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) || values.Count == 0 || !(values[0] is string))
            {
                w.Error(2812, "Could not find stored procedure '" + proc + "'.");
                w.Done(TdsWriter.DoneError, 0, 0, false);
                return;
            }
            engine.Execute((string)values[0], prms, w);
        }

        /// <summary>Transaction manager requests from SqlConnection.BeginTransaction / SqlTransaction.Commit / Rollback.</summary>
        void Transaction(byte[] payload, TdsWriter w)
        {
            var r = new TdsReader(payload);
            r.SkipAllHeaders();
            ushort request = r.UShort();
            byte[] id = BitConverter.GetBytes(transactionId);
            try
            {
                switch (request)
                {
                    case 5:   // begin
                        engine.Begin();
                        id = BitConverter.GetBytes(++transactionId);
                        w.EnvChange(8, id, new byte[0]);
                        break;
                    case 7:   // commit
                    case 8:   // rollback
                        if (request == 7) engine.Commit(); else engine.Rollback();
                        w.EnvChange((byte)(request == 7 ? 9 : 10), new byte[0], id);
                        r.BVarChar();
                        if (!r.AtEnd && (r.Byte() & 1) != 0) { engine.Begin(); w.EnvChange(8, BitConverter.GetBytes(++transactionId), new byte[0]); }
                        break;
                    default:
                        w.Error(3933, "The stand-in does not support transaction request " + request + ".");
                        w.Done(TdsWriter.DoneError, 0, 0, false);
                        return;
                }
                w.Done(0, 0, 0, false);
            }
            catch (Exception e)
            {
                w.Error(3902, e.Message);
                w.Done(TdsWriter.DoneError, 0, 0, false);
            }
        }
    }
}
