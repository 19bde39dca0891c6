// Part of the stand-in for SQL Server (used because SQL Server can't be had here).
// TDS 7.4 packets and tokens: reading client messages, writing server responses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SqlServerStandIn
{
    static class TdsPacket
    {
        public const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06, Login7 = 0x10, TransactionManager = 0x0E, PreLogin = 0x12;
        public const int Size = 4096;

        /// <summary>Reads one client message (all packets up to end-of-message). False at end of stream.</summary>
        public static bool Read(Stream s, out byte type, out byte status, out byte[] payload)
        {
            type = status = 0; payload = null;
            var msg = new MemoryStream();
            var h = new byte[8];
            bool first = true;
            while (true)
            {
                if (!Fill(s, h, 8)) return false;
                if (first) { type = h[0]; status = h[1]; first = false; }
                int len = (h[2] << 8) | h[3];
                var body = new byte[len - 8];
                if (!Fill(s, body, body.Length)) return false;
                msg.Write(body, 0, body.Length);
                if ((h[1] & 0x01) != 0) break;
            }
            payload = msg.ToArray();
            return true;
        }

        static bool Fill(Stream s, byte[] b, int n)
        {
            int got = 0;
            while (got < n) { int k = s.Read(b, got, n - got); if (k <= 0) return false; got += k; }
            return true;
        }

        public static void Write(Stream s, byte type, byte[] data)
        {
            int pos = 0, id = 1;
            do
            {
                int n = Math.Min(Size - 8, data.Length - pos);
                bool last = pos + n >= data.Length;
                var h = new byte[] { type, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0x34, (byte)id++, 0 };
                s.Write(h, 0, 8);
                s.Write(data, pos, n);
                pos += n;
            } while (pos < data.Length);
            s.Flush();
        }
    }

    /// <summary>Builds a token stream for one reply.</summary>
    class TdsWriter
    {
        public const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttn = 0x20;
        // Chinese_PRC_CI_AS (LCID 0x0804, code page 936), the collation the site was written for
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };

        readonly MemoryStream ms = new MemoryStream();
        readonly BinaryWriter w;
        long lastDone = -1;

        public TdsWriter() { w = new BinaryWriter(ms, Encoding.Unicode); }

        void BVarChar(string s) { w.Write((byte)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }
        void USVarChar(string s) { w.Write((ushort)s.Length); w.Write(Encoding.Unicode.GetBytes(s)); }

        /// <summary>Writes tok, a ushort length, then what body writes.</summary>
        void Token(byte tok, Action body)
        {
            w.Write(tok);
            long lenPos = ms.Position;
            w.Write((ushort)0);
            body();
            long end = ms.Position;
            ms.Position = lenPos; w.Write((ushort)(end - lenPos - 2)); ms.Position = end;
        }

        public void EnvChange(byte type, string newValue, string oldValue) { Token(0xE3, () => { w.Write(type); BVarChar(newValue); BVarChar(oldValue); }); }
        public void EnvChange(byte type, byte[] newValue, byte[] oldValue)
        {
            Token(0xE3, () => { w.Write(type); w.Write((byte)newValue.Length); w.Write(newValue); w.Write((byte)oldValue.Length); w.Write(oldValue); });
        }

        public void LoginAck()
        {
            Token(0xAD, () =>
            {
                w.Write((byte)1);                                  // interface: SQL
                w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });    // TDS 7.4
                BVarChar("Microsoft SQL Server");
                w.Write(new byte[] { 15, 0, 0x07, 0xD0 });         // 15.0.2000
            });
        }

        public void Error(int number, string message, byte cls = 16)
        {
            if (message.Length > 4000) message = message.Substring(0, 4000);
            Token(0xAA, () => { w.Write(number); w.Write((byte)1); w.Write(cls); USVarChar(message); BVarChar("sqlstandin"); BVarChar(""); w.Write(1); });
        }

        public void Done(ushort status, ushort curCmd, long count, bool countValid)
        {
            lastDone = ms.Position;
            w.Write((byte)0xFD); w.Write((ushort)(status | (countValid ? DoneCount : 0))); w.Write(curCmd); w.Write(count);
        }

        void TypeInfo(ColInfo c)
        {
            switch (c.Type)
            {
                case CT.Int: w.Write((byte)0x26); w.Write((byte)4); break;
                case CT.BigInt: w.Write((byte)0x26); w.Write((byte)8); break;
                case CT.Bit: w.Write((byte)0x68); w.Write((byte)1); break;
                case CT.Float: w.Write((byte)0x6D); w.Write((byte)8); break;
                case CT.DateTime: w.Write((byte)0x6F); w.Write((byte)8); break;
                case CT.Decimal: w.Write((byte)0x6A); w.Write((byte)DecimalLength(c.Prec)); w.Write((byte)c.Prec); w.Write((byte)c.Scale); break;
                default: w.Write((byte)0xE7); w.Write((ushort)(c.Plp ? 0xFFFF : 8000)); w.Write(Collation); break;
            }
        }

        static int DecimalLength(int prec) { return prec <= 9 ? 5 : prec <= 19 ? 9 : prec <= 28 ? 13 : 17; }

        public void ColMetadata(List<ColInfo> cols)
        {
            w.Write((byte)0x81); w.Write((ushort)cols.Count);
            foreach (var c in cols)
            {
                w.Write(0);                 // user type
                w.Write((ushort)0x0001);    // nullable
                TypeInfo(c);
                BVarChar(c.Name.Length > 128 ? c.Name.Substring(0, 128) : c.Name);
            }
        }

        static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);

        public void Row(List<ColInfo> cols, object[] values)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < cols.Count; i++)
            {
                var c = cols[i]; object v = values[i];
                bool nul = v is DBNull;
                switch (c.Type)
                {
                    case CT.Int: if (nul) w.Write((byte)0); else { w.Write((byte)4); w.Write((int)(long)v); } break;
                    case CT.BigInt: if (nul) w.Write((byte)0); else { w.Write((byte)8); w.Write((long)v); } break;
                    case CT.Bit: if (nul) w.Write((byte)0); else { w.Write((byte)1); w.Write((byte)((bool)v ? 1 : 0)); } break;
                    case CT.Float: if (nul) w.Write((byte)0); else { w.Write((byte)8); w.Write((double)v); } break;
                    case CT.DateTime:
                        if (nul) { w.Write((byte)0); break; }
                        var d = (DateTime)v;
                        if (d < new DateTime(1753, 1, 1)) d = new DateTime(1753, 1, 1);
                        int days = (d.Date - Epoch1900).Days;
                        long t300 = (long)Math.Round(d.TimeOfDay.Ticks / (TimeSpan.TicksPerSecond / 300.0));
                        if (t300 >= 300L * 86400) { days++; t300 = 0; }
                        w.Write((byte)8); w.Write(days); w.Write((uint)t300);
                        break;
                    case CT.Decimal:
                        if (nul) { w.Write((byte)0); break; }
                        WriteDecimal((decimal)v, c);
                        break;
                    default:
                        if (c.Plp)
                        {
                            if (nul) { w.Write(ulong.MaxValue); break; }
                            var b = Encoding.Unicode.GetBytes((string)v);
                            w.Write((ulong)b.Length);
                            if (b.Length > 0) { w.Write(b.Length); w.Write(b); }
                            w.Write(0);
                        }
                        else if (nul) w.Write((ushort)0xFFFF);
                        else { var b = Encoding.Unicode.GetBytes((string)v); w.Write((ushort)b.Length); w.Write(b); }
                        break;
                }
            }
        }

        void WriteDecimal(decimal v, ColInfo c)
        {
            decimal scaled = decimal.Truncate(Math.Abs(v) * Pow10(c.Scale));
            int[] bits = decimal.GetBits(scaled);      // lo, mid, hi, flags
            int len = DecimalLength(c.Prec);
            w.Write((byte)len);
            w.Write((byte)(v < 0 ? 0 : 1));
            for (int i = 0; i < (len - 1) / 4; i++) w.Write(i < 3 ? bits[i] : 0);
        }

        static decimal Pow10(int n) { decimal r = 1; while (n-- > 0) r *= 10; return r; }

        /// <summary>Sends the reply; the last DONE loses its "more" bit.</summary>
        public void Send(Stream s)
        {
            var data = ms.ToArray();
            if (lastDone >= 0) data[lastDone + 1] &= unchecked((byte)~DoneMore);
            TdsPacket.Write(s, TdsPacket.Reply, data);
        }
    }

    /// <summary>Reads the client's message bodies (LOGIN7, RPC parameters, TM requests).</summary>
    class TdsReader
    {
        readonly BinaryReader r;
        public TdsReader(byte[] payload) { r = new BinaryReader(new MemoryStream(payload)); }
        public bool AtEnd { get { return r.BaseStream.Position >= r.BaseStream.Length; } }

        public void SkipAllHeaders() { uint total = r.ReadUInt32(); r.BaseStream.Position += total - 4; }
        public string Rest() { var b = r.ReadBytes((int)(r.BaseStream.Length - r.BaseStream.Position)); return Encoding.Unicode.GetString(b); }
        public ushort UShort() { return r.ReadUInt16(); }
        public byte Byte() { return r.ReadByte(); }
        public int Peek() { int b = r.ReadByte(); r.BaseStream.Position--; return b; }
        public string BVarChar() { int n = r.ReadByte(); return Encoding.Unicode.GetString(r.ReadBytes(n * 2)); }
        public string UCS2(int chars) { return Encoding.Unicode.GetString(r.ReadBytes(chars * 2)); }

        /// <summary>The database named in a LOGIN7 message.</summary>
        public static string LoginDatabase(byte[] p)
        {
            int ib = BitConverter.ToUInt16(p, 68), cch = BitConverter.ToUInt16(p, 70);
            return cch == 0 ? "" : Encoding.Unicode.GetString(p, ib, cch * 2);
        }

        static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);

        /// <summary>Reads TYPE_INFO and value of an RPC parameter; returns what SQLite gets bound (long, double, string, byte[] or DBNull).</summary>
        public object ParamValue()
        {
            byte type = r.ReadByte();
            switch (type)
            {
                case 0x1F: return DBNull.Value;                       // NULLTYPE
                case 0x30: return (long)r.ReadByte();                 // INT1
                case 0x32: return (long)r.ReadByte();                 // BIT
                case 0x34: return (long)r.ReadInt16();                // INT2
                case 0x38: return (long)r.ReadInt32();                // INT4
                case 0x7F: return r.ReadInt64();                      // INT8
                case 0x3B: return (double)r.ReadSingle();             // FLT4
                case 0x3E: return r.ReadDouble();                     // FLT8
                case 0x3C: return Money(r.ReadBytes(8));              // MONEY
                case 0x7A: return r.ReadInt32() / 10000.0;            // MONEY4
                case 0x3D: return DateTime8(r.ReadBytes(8));          // DATETIME
                case 0x3A: return DateTime4(r.ReadBytes(4));          // SMALLDATETIME
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:   // INTN BITN FLTN MONEYN DATETIMN GUID
                    {
                        r.ReadByte();
                        int len = r.ReadByte();
                        if (len == 0) return DBNull.Value;
                        var b = r.ReadBytes(len);
                        switch (type)
                        {
                            case 0x26: return len == 1 ? b[0] : len == 2 ? BitConverter.ToInt16(b, 0) : len == 4 ? (long)BitConverter.ToInt32(b, 0) : BitConverter.ToInt64(b, 0);
                            case 0x68: return (long)(b[0] != 0 ? 1 : 0);
                            case 0x6D: return len == 4 ? (double)BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                            case 0x6E: return len == 4 ? BitConverter.ToInt32(b, 0) / 10000.0 : Money(b);
                            case 0x6F: return len == 4 ? DateTime4(b) : DateTime8(b);
                            default: return new Guid(b).ToString().ToUpperInvariant();
                        }
                    }
                case 0x6A: case 0x6C:                                 // DECIMALN NUMERICN
                    {
                        r.ReadByte(); r.ReadByte(); int scale = r.ReadByte();
                        int len = r.ReadByte();
                        if (len == 0) return DBNull.Value;
                        bool positive = r.ReadByte() == 1;
                        var mag = r.ReadBytes(len - 1);
                        var ints = new int[4];
                        for (int i = 0; i < mag.Length / 4; i++) ints[i] = BitConverter.ToInt32(mag, i * 4);
                        return (double)new decimal(ints[0], ints[1], ints[2], !positive, (byte)Math.Min(scale, 28));
                    }
                case 0x28:                                            // DATE
                    {
                        int len = r.ReadByte();
                        if (len == 0) return DBNull.Value;
                        return DateText.Format(new DateTime(1, 1, 1).AddDays(Int(r.ReadBytes(3)))).Substring(0, 10);
                    }
                case 0x29: case 0x2A: case 0x2B:                      // TIME DATETIME2 DATETIMEOFFSET
                    {
                        int scale = r.ReadByte();
                        int len = r.ReadByte();
                        if (len == 0) return DBNull.Value;
                        var b = r.ReadBytes(len);
                        int tlen = scale <= 2 ? 3 : scale <= 4 ? 4 : 5;
                        long units = 0;
                        for (int i = tlen - 1; i >= 0; i--) units = units * 256 + b[i];
                        for (int i = scale; i < 7; i++) units *= 10;
                        var time = new TimeSpan(units);
                        if (type == 0x29) return time.ToString(@"hh\:mm\:ss");
                        var d = new DateTime(1, 1, 1).AddDays(Int(new[] { b[tlen], b[tlen + 1], b[tlen + 2] })) + time;
                        if (type == 0x2B) d = d.AddMinutes(BitConverter.ToInt16(b, tlen + 3));
                        return DateText.Format(d);
                    }
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xA5: case 0xAD:   // (N)VARCHAR (N)CHAR VARBINARY BINARY
                    {
                        int max = r.ReadUInt16();
                        Encoding enc = type == 0xE7 || type == 0xEF ? Encoding.Unicode : null;
                        if (type == 0xA7 || type == 0xAF) enc = CodePage(r.ReadBytes(5));
                        else if (enc != null) r.ReadBytes(5);
                        byte[] b;
                        if (max == 0xFFFF) b = Plp();
                        else { int len = r.ReadUInt16(); b = len == 0xFFFF ? null : r.ReadBytes(len); }
                        return b == null ? DBNull.Value : enc == null ? (object)b : Text(enc.GetString(b));
                    }
                case 0x23: case 0x63: case 0x22:                      // TEXT NTEXT IMAGE
                    {
                        r.ReadInt32();
                        Encoding enc = type == 0x63 ? Encoding.Unicode : null;
                        if (type == 0x23) enc = CodePage(r.ReadBytes(5)); else if (type == 0x63) r.ReadBytes(5);
                        int len = r.ReadInt32();
                        if (len == -1) return DBNull.Value;
                        var b = r.ReadBytes(len);
                        return enc == null ? (object)b : Text(enc.GetString(b));
                    }
                default:
                    throw new TsqlException(8016, "The stand-in does not support parameters of TDS type 0x" + type.ToString("X2") + ".");
            }
        }

        byte[] Plp()
        {
            ulong total = r.ReadUInt64();
            if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            while (true) { int n = r.ReadInt32(); if (n == 0) break; ms.Write(r.ReadBytes(n), 0, n); }
            return ms.ToArray();
        }

        static object Text(string s) { return DateText.Normalize(s) ?? s; }
        static int Int(byte[] b) { int v = 0; for (int i = b.Length - 1; i >= 0; i--) v = v * 256 + b[i]; return v; }
        static double Money(byte[] b) { long v = ((long)BitConverter.ToInt32(b, 0) << 32) | BitConverter.ToUInt32(b, 4); return (double)(v / 10000m); }
        static string DateTime8(byte[] b) { return DateText.Format(Epoch1900.AddDays(BitConverter.ToInt32(b, 0)).AddTicks((long)(BitConverter.ToUInt32(b, 4) * (TimeSpan.TicksPerSecond / 300.0)))); }
        static string DateTime4(byte[] b) { return DateText.Format(Epoch1900.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2))); }

        static readonly Dictionary<int, Encoding> Encodings = new Dictionary<int, Encoding>();
        static Encoding CodePage(byte[] collation)
        {
            int lcid = collation[0] | (collation[1] << 8) | ((collation[2] & 0x0F) << 16);
            lock (Encodings)
            {
                Encoding e;
                if (Encodings.TryGetValue(lcid, out e)) return e;
                try { e = collation[4] != 0 ? Encoding.GetEncoding(1252) : Encoding.GetEncoding(new CultureInfo(lcid).TextInfo.ANSICodePage); }
                catch (Exception) { e = Encoding.GetEncoding(1252); }
                return Encodings[lcid] = e;
            }
        }
    }
}
