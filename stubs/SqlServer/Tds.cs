// Part of the stand-in for SQL Server: TDS 7.4 packets, tokens and data types (after MS-TDS).
using System.Buffers.Binary;
using System.Data.SqlTypes;
using System.Globalization;
using System.Text;

namespace SqlServerStandIn;

static class Tds
{
    public const byte SqlBatch = 1, Rpc = 3, Reply = 4, Attention = 6, Login7 = 0x10, PreLogin = 0x12;
    public const byte DoneTok = 0xFD, DoneProcTok = 0xFE, DoneInProcTok = 0xFF;
    public const ushort DoneMore = 1, DoneError = 2, DoneCount = 0x10, DoneAttn = 0x20, CmdSelect = 0xC1;
    // Latin1 general, case-insensitive (LCID 0x409, sort id 52): varchar text is code page 1252.
    public static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    public static readonly Encoding Ansi;
    static Tds() { Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); Ansi = Encoding.GetEncoding(1252); }

    public sealed record Message(byte Type, byte Status, byte[] Data);

    // One message: packets up to the one whose status has EOM (0x01). Null when the client is gone.
    public static async Task<Message> Read(Stream s)
    {
        var head = new byte[8];
        var body = new MemoryStream();
        byte type = 0, status = 0;
        for (bool first = true; ; first = false)
        {
            try { await s.ReadExactlyAsync(head); } catch (EndOfStreamException) { return null; }
            int len = BinaryPrimitives.ReadUInt16BigEndian(head.AsSpan(2));
            if (len < 8) throw new InvalidDataException("bad TDS packet length " + len);
            var part = new byte[len - 8];
            try { await s.ReadExactlyAsync(part); } catch (EndOfStreamException) { return null; }
            if (first) { type = head[0]; status = head[1]; }
            body.Write(part);
            if ((head[1] & 1) != 0) return new Message(type, status, body.ToArray());
        }
    }

    public static async Task Send(Stream s, byte type, byte[] data, int packetSize, int spid)
    {
        var buf = new byte[packetSize];
        int n = 0;
        byte id = 1;
        do
        {
            int len = Math.Min(packetSize - 8, data.Length - n);
            buf[0] = type;
            buf[1] = (byte)(n + len >= data.Length ? 1 : 0);
            BinaryPrimitives.WriteUInt16BigEndian(buf.AsSpan(2), (ushort)(len + 8));
            BinaryPrimitives.WriteUInt16BigEndian(buf.AsSpan(4), (ushort)spid);
            buf[6] = id++;
            buf[7] = 0;
            data.AsSpan(n, len).CopyTo(buf.AsSpan(8));
            await s.WriteAsync(buf.AsMemory(0, len + 8));
            n += len;
        } while (n < data.Length);
        await s.FlushAsync();
    }
}

sealed class TdsReader(byte[] b)
{
    public int Pos;
    public bool End => Pos >= b.Length;
    public int Length => b.Length;
    public byte U8() => b[Pos++];
    public ushort U16() { var v = BinaryPrimitives.ReadUInt16LittleEndian(b.AsSpan(Pos)); Pos += 2; return v; }
    public int I32() { var v = BinaryPrimitives.ReadInt32LittleEndian(b.AsSpan(Pos)); Pos += 4; return v; }
    public long I64() { var v = BinaryPrimitives.ReadInt64LittleEndian(b.AsSpan(Pos)); Pos += 8; return v; }
    public byte[] Bytes(int n) { var v = b.AsSpan(Pos, n).ToArray(); Pos += n; return v; }
    public string Ucs2(int chars) => Encoding.Unicode.GetString(Bytes(chars * 2));
    public void SkipAllHeaders() { int total = I32(); Pos += total - 4; }
    // Offset/length pair of LOGIN7 (characters, UCS-2).
    public string LoginString(int at) =>
        Encoding.Unicode.GetString(b, BinaryPrimitives.ReadUInt16LittleEndian(b.AsSpan(at)), 2 * BinaryPrimitives.ReadUInt16LittleEndian(b.AsSpan(at + 2)));
}

sealed class TdsWriter
{
    readonly MemoryStream m = new();
    public int Length => (int)m.Length;
    public void Truncate(int length) => m.SetLength(length);
    public byte[] ToArray() => m.ToArray();
    public void U8(int v) => m.WriteByte((byte)v);
    public void Bytes(ReadOnlySpan<byte> v) => m.Write(v);
    public void U16(int v) { Span<byte> s = stackalloc byte[2]; BinaryPrimitives.WriteUInt16LittleEndian(s, (ushort)v); m.Write(s); }
    public void I32(int v) { Span<byte> s = stackalloc byte[4]; BinaryPrimitives.WriteInt32LittleEndian(s, v); m.Write(s); }
    public void I64(long v) { Span<byte> s = stackalloc byte[8]; BinaryPrimitives.WriteInt64LittleEndian(s, v); m.Write(s); }
    public void BVarChar(string s) { s ??= ""; if (s.Length > 128) s = s[..128]; U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    // Token whose body is preceded by its USHORT length.
    void Sized(byte token, Action body)
    {
        U8(token);
        int at = Length;
        U16(0);
        body();
        int len = Length - at - 2;
        m.Position = at;
        U16(len);
        m.Position = m.Length;
    }

    public void EnvChange(byte type, string now, string before) => Sized(0xE3, () => { U8(type); BVarChar(now); BVarChar(before); });
    public void EnvChange(byte type, byte[] now) => Sized(0xE3, () => { U8(type); U8(now.Length); Bytes(now); U8(0); });

    /// <summary>
    /// The product name and version sent are fixed, where SQL Server reports its own name and
    /// build.
    /// </summary>
    public void LoginAck() => Sized(0xAD, () =>
    {
        U8(1);                                   // interface: T-SQL
        Bytes(new byte[] { 0x74, 0, 0, 4 });     // TDS 7.4, high byte first
        BVarChar("SQL Server stand-in");
        Bytes(new byte[] { 15, 0, 0x07, 0xD0 }); // version 15.0.2000
    });

    public void Error(int number, byte state, byte cls, string msg, string proc) => Sized(0xAA, () =>
    {
        I32(number); U8(state); U8(cls);
        UsVarChar(msg.Length > 4000 ? msg[..4000] : msg);
        BVarChar("alradex"); BVarChar(proc ?? ""); I32(1);
    });

    public void Done(byte token, ushort status, ushort cmd, long count) { U8(token); U16(status); U16(cmd); I64(count); }
    public void ReturnStatus(int v) { U8(0x79); I32(v); }

    public void ColMetadata(IList<(string Name, TType Type)> cols)
    {
        U8(0x81); U16(cols.Count);
        // Every column goes out flagged nullable, where SQL Server clears that flag for NOT NULL
        // columns.
        foreach (var (name, type) in cols) { I32(0); U16(1); type.WriteInfo(this); BVarChar(name); } // user type 0, nullable
    }

    public void Row(IList<(string Name, TType Type)> cols, object[] values)
    {
        U8(0xD1);
        for (int i = 0; i < cols.Count; i++) cols[i].Type.WriteValue(this, values[i]);
    }

    public void ReturnValue(int ordinal, string name, TType type, object value)
    {
        U8(0xAC); U16(ordinal); BVarChar(name); U8(1); I32(0); U16(1);
        type.WriteInfo(this); type.WriteValue(this, value);
    }
}

// A TDS data type as TYPE_INFO gives it: code, maximum length (0xFFFF: a max type, sent in chunks), precision, scale.
sealed record TType(byte Code, int Len, byte Prec = 0, byte Scale = 0)
{
    public const byte IntN = 0x26, BitN = 0x68, FltN = 0x6D, DateTimeN = 0x6F, MoneyN = 0x6E, GuidT = 0x24, DecimalN = 0x6A, NumericN = 0x6C,
        VarChar = 0xA7, Char = 0xAF, NVarChar = 0xE7, NChar = 0xEF, VarBinary = 0xA5, Binary = 0xAD, Text = 0x23, NText = 0x63, Image = 0x22;
    public static readonly TType Int = new(IntN, 4), BigInt = new(IntN, 8), Float = new(FltN, 8), DateTime = new(DateTimeN, 8),
        Bit = new(BitN, 1), NVarMax = new(NVarChar, 0xFFFF), VarBinMax = new(VarBinary, 0xFFFF), Guid = new(GuidT, 16);
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    bool Unicode => Code is NVarChar or NChar or NText;
    bool IsString => Code is VarChar or Char or NVarChar or NChar or Text or NText;
    bool IsBinary => Code is VarBinary or Binary or Image;

    public static TType ReadInfo(TdsReader r)
    {
        byte code = r.U8();
        switch (code)
        {
            case IntN or BitN or FltN or DateTimeN or MoneyN or GuidT: return new(code, r.U8());
            case DecimalN or NumericN: return new(code, r.U8(), r.U8(), r.U8());
            case VarChar or Char or NVarChar or NChar: { var t = new TType(code, r.U16()); r.Bytes(5); return t; }
            case VarBinary or Binary: return new(code, r.U16());
            case Text or NText: { var t = new TType(code, r.I32()); r.Bytes(5); return t; }
            case Image: return new(code, r.I32());
            // Parameters of types outside this list, such as date, time, datetime2,
            // datetimeoffset, xml or table-valued, throw here, though SQL Server takes them.
            default: throw new NotSupportedException($"The SQL Server stand-in does not take parameters of TDS type 0x{code:X2}.");
        }
    }

    public object ReadValue(TdsReader r)
    {
        byte[] raw;
        if (Code is Text or NText or Image) { int n = r.I32(); if (n == -1) return DBNull.Value; raw = r.Bytes(n); }
        else if (IsString || IsBinary)
        {
            if (Len == 0xFFFF) raw = ReadPlp(r);
            else { int n = r.U16(); raw = n == 0xFFFF ? null : r.Bytes(n); }
            if (raw == null) return DBNull.Value;
        }
        else { int n = r.U8(); if (n == 0) return DBNull.Value; raw = r.Bytes(n); }
        if (IsString) return (Unicode ? Encoding.Unicode : Tds.Ansi).GetString(raw);
        if (IsBinary) return raw;
        var s = raw.AsSpan();
        switch (Code)
        {
            case IntN: return raw.Length switch { 1 => raw[0], 2 => BinaryPrimitives.ReadInt16LittleEndian(s), 4 => BinaryPrimitives.ReadInt32LittleEndian(s), _ => (object)BinaryPrimitives.ReadInt64LittleEndian(s) };
            case BitN: return raw[0] != 0;
            case FltN: return raw.Length == 4 ? BinaryPrimitives.ReadSingleLittleEndian(s) : BinaryPrimitives.ReadDoubleLittleEndian(s);
            case DateTimeN:
                return raw.Length == 4
                    ? new DateTime(1900, 1, 1).AddDays(BinaryPrimitives.ReadUInt16LittleEndian(s)).AddMinutes(BinaryPrimitives.ReadUInt16LittleEndian(s[2..]))
                    : new SqlDateTime(BinaryPrimitives.ReadInt32LittleEndian(s), BinaryPrimitives.ReadInt32LittleEndian(s[4..])).Value;
            case MoneyN:
                return (raw.Length == 4 ? BinaryPrimitives.ReadInt32LittleEndian(s)
                    : ((long)BinaryPrimitives.ReadInt32LittleEndian(s) << 32) | BinaryPrimitives.ReadUInt32LittleEndian(s[4..])) / 10000m;
            case GuidT: return new System.Guid(raw).ToString();
            default: // decimal: sign byte, then the magnitude as little-endian 32-bit words
                var words = new int[4];
                for (int i = 0; i < (raw.Length - 1) / 4; i++) words[i] = BinaryPrimitives.ReadInt32LittleEndian(s[(1 + 4 * i)..]);
                return new SqlDecimal(Prec, Scale, raw[0] == 1, words).Value;
        }
    }

    static byte[] ReadPlp(TdsReader r)
    {
        if (r.I64() == -1) return null;
        var data = new MemoryStream();
        for (int n; (n = r.I32()) != 0;) data.Write(r.Bytes(n));
        return data.ToArray();
    }

    // Result column type for a value type from MariaDB.
    public static TType ForColumn(Type t, int scale, bool bit1) =>
        bit1 ? Bit
        : t == typeof(int) || t == typeof(short) || t == typeof(ushort) || t == typeof(sbyte) || t == typeof(byte) ? Int
        : t == typeof(long) || t == typeof(uint) || t == typeof(ulong) ? BigInt
        : t == typeof(double) || t == typeof(float) ? Float
        : t == typeof(decimal) ? new(DecimalN, 17, 38, (byte)Math.Min(scale, 38))
        : t == typeof(System.DateTime) ? DateTime
        : t == typeof(bool) ? Bit
        : t == typeof(byte[]) ? VarBinMax
        : t == typeof(System.Guid) ? Guid
        : NVarMax;

    // Type an output parameter goes back in: its own, with strings and binaries as max types.
    public TType ForOutput() => Code switch
    {
        DateTimeN => DateTime,
        MoneyN => new(DecimalN, 17, 19, 4),
        NumericN => this with { Code = DecimalN },
        _ when IsString => NVarMax,
        _ when IsBinary => VarBinMax,
        _ => this,
    };

    // Characters (or bytes) a string (or binary) output keeps, as its declared size.
    public int MaxOutput => !(IsString || IsBinary) || Len == 0xFFFF || Code is Text or NText or Image ? int.MaxValue : Unicode ? Len / 2 : Len;

    public void WriteInfo(TdsWriter w)
    {
        w.U8(Code);
        switch (Code)
        {
            case DecimalN: w.U8(17); w.U8(Prec); w.U8(Scale); break;
            // Every nvarchar column or output value is described as nvarchar(max) and sent in
            // chunks, where SQL Server gives its declared length.
            case NVarChar: w.U16(0xFFFF); w.Bytes(Tds.Collation); break;
            case VarBinary: w.U16(0xFFFF); break;
            default: w.U8(Len); break;
        }
    }

    public void WriteValue(TdsWriter w, object v)
    {
        bool nul = v is null || v is DBNull;
        if (Code is NVarChar or VarBinary)
        {
            if (nul) { w.I64(-1); return; }
            byte[] data = Code == VarBinary ? (v as byte[] ?? Encoding.UTF8.GetBytes(Convert.ToString(v, Inv)))
                : Encoding.Unicode.GetBytes(v is byte[] b ? Encoding.UTF8.GetString(b) : v is bool f ? (f ? "1" : "0") : Convert.ToString(v, Inv));
            w.I64(data.Length);
            if (data.Length > 0) { w.I32(data.Length); w.Bytes(data); }
            w.I32(0);
            return;
        }
        if (nul) { w.U8(0); return; }
        if (v is byte[] bytes && Code != GuidT) v = Encoding.UTF8.GetString(bytes);
        switch (Code)
        {
            case IntN:
                w.U8(Len);
                if (Len == 1) w.U8(Convert.ToByte(v, Inv)); else if (Len == 2) w.U16(Convert.ToInt16(v, Inv));
                else if (Len == 4) w.I32(Convert.ToInt32(v, Inv)); else w.I64(Convert.ToInt64(v, Inv));
                break;
            case BitN: w.U8(1); w.U8(v is string s ? (s is "1" || bool.TryParse(s, out var t) && t ? 1 : 0) : Convert.ToBoolean(v, Inv) ? 1 : 0); break;
            case FltN:
                w.U8(Len);
                if (Len == 4) w.I32(BitConverter.SingleToInt32Bits(Convert.ToSingle(v, Inv))); else w.I64(BitConverter.DoubleToInt64Bits(Convert.ToDouble(v, Inv)));
                break;
            case DateTimeN:
                var d = new SqlDateTime(Convert.ToDateTime(v, Inv));
                w.U8(8); w.I32(d.DayTicks); w.I32(d.TimeTicks);
                break;
            case GuidT: w.U8(16); w.Bytes((v is System.Guid g ? g : System.Guid.Parse(v.ToString())).ToByteArray()); break;
            default: // DecimalN
                var x = SqlDecimal.ConvertToPrecScale(new SqlDecimal(Convert.ToDecimal(v, Inv)), Prec, Scale);
                w.U8(17); w.U8(x.IsPositive ? 1 : 0);
                foreach (int word in x.Data) w.I32(word);
                break;
        }
    }
}
