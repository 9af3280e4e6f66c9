// Stand-in for Microsoft SQL Server. It listens on 127.0.0.1 and speaks just the TDS 7.4 that
// FileReview's SqlClient sends: PRELOGIN (no encryption), LOGIN7, SQL batches and RPC calls
// (stored procedures and sp_executesql). The T-SQL goes on to Engine, which runs it in SQLite.
// Usage: SqlServer [port, 1433] [data file, filereview.db]
using System.Net;
using System.Net.Sockets;
using System.Text;

int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
Engine.Open(args.Length > 1 ? args[1] : "filereview.db");
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port}");
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
}

class Session(TcpClient client)
{
    const int PacketSize = 4096;
    readonly NetworkStream stream = client.GetStream();

    public void Run()
    {
        try
        {
            while (Receive(out byte type, out byte[] data))
            {
                var reply = new Writer();
                switch (type)
                {
                    case 0x12: PreLogin(reply); break;
                    case 0x10: Login(data, reply); break;
                    case 0x01: Batch(data, reply); break;
                    case 0x03: Rpc(data, reply); break;
                    case 0x06: reply.Done(0xFD, 0x20, 0); break;
                    default: reply.Error($"TDS message type {type} is not supported.", 1); reply.Done(0xFD, 0x02, 0); break;
                }
                Send(reply.ToArray());
            }
        }
        catch (IOException) { }
        finally { client.Close(); }
    }

    // A message is one or more packets; the last one has bit 0 of its status set.
    bool Receive(out byte type, out byte[] data)
    {
        var message = new MemoryStream();
        var header = new byte[8];
        type = 0;
        do
        {
            if (stream.ReadAtLeast(header, 8, false) < 8) { data = null; return false; }
            type = header[0];
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            stream.ReadExactly(body);
            message.Write(body);
        } while ((header[1] & 1) == 0);
        data = message.ToArray();
        return true;
    }

    void Send(byte[] data)
    {
        int offset = 0, id = 1;
        do
        {
            int n = Math.Min(PacketSize - 8, data.Length - offset);
            bool last = offset + n == data.Length;
            stream.Write([0x04, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id++, 0]);
            stream.Write(data, offset, n);
            offset += n;
        } while (offset < data.Length);
    }

    static void PreLogin(Writer w)
    {
        // Options VERSION, ENCRYPTION, INSTOPT and MARS with their offsets, then their data:
        // version 12.0.2000, encryption not supported, instance matches, no MARS.
        w.Bytes([0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF]);
        w.Bytes([12, 0, 0x07, 0xD0, 0, 0, 0x02, 0x00, 0x00]);
    }

    static void Login(byte[] d, Writer w)
    {
        // The database name's offset and length stand at bytes 68 and 70 of LOGIN7.
        string database = Encoding.Unicode.GetString(d, BitConverter.ToUInt16(d, 68), BitConverter.ToUInt16(d, 70) * 2);
        w.EnvChange(1, database, "master");
        w.Token(0xE3, t => { t.Byte(7); t.Byte(5); t.Bytes(Writer.Collation); t.Byte(0); });
        w.EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
        w.Token(0xAD, t => { t.Byte(1); t.Bytes([0x74, 0, 0, 4]); t.BVarChar("SQL Server stand-in"); t.Bytes([12, 0, 0x07, 0xD0]); });
        w.Done(0xFD, 0, 0);
    }

    static void Batch(byte[] d, Writer w)
    {
        int headers = BitConverter.ToInt32(d, 0);
        string sql = Encoding.Unicode.GetString(d, headers, d.Length - headers);
        // SQL Server counts an error's line from the start of the batch.
        int line = 1 + sql.TakeWhile(char.IsWhiteSpace).Count(c => c == '\n');
        Reply(w, 0xFD, line, () => Engine.Run(sql, new()));
    }

    static void Rpc(byte[] d, Writer w)
    {
        var r = new Reader(d, BitConverter.ToInt32(d, 0));
        int length = r.UShort();
        // A procedure is named, or given by number: 10 is sp_executesql.
        string proc = length == 0xFFFF ? (r.UShort() == 10 ? "sp_executesql" : "") : r.Chars(length);
        r.UShort();
        Reply(w, 0xFE, 1, () =>
        {
            var args = new List<KeyValuePair<string, object>>();
            while (!r.End)
            {
                string name = r.Chars(r.Byte());
                r.Byte();
                args.Add(new(name, r.Value()));
            }
            return proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)
                ? Engine.Run((string)args[0].Value, args.Skip(2).ToDictionary())
                : Engine.Call(proc, args.ToDictionary());
        });
    }

    // Result sets, each closed by DONE (batch) or DONEINPROC (procedure), then the final DONE or
    // DONEPROC; an error comes as an ERROR token and a final DONE with its error bit.
    static void Reply(Writer w, byte done, int line, Func<Result> run)
    {
        Result result;
        try { result = run(); }
        catch (Exception e)
        {
            w.Error(e.Message, line);
            w.Done(done, 0x02, 0);
            return;
        }
        foreach (var set in result.Sets)
        {
            w.Rows(set);
            w.Done(done == 0xFD ? (byte)0xFD : (byte)0xFF, 0x11, set.Rows.Count);
        }
        if (done == 0xFE)
            w.Token(0x79, 0);
        w.Done(done, result.Affected >= 0 ? 0x10 : 0, Math.Max(result.Affected, 0));
    }
}

class Reader(byte[] d, int position)
{
    public bool End => position >= d.Length;
    public byte Byte() => d[position++];
    public int UShort() { position += 2; return BitConverter.ToUInt16(d, position - 2); }
    public byte[] Bytes(int n) { position += n; return d[(position - n)..position]; }
    public string Chars(int n) => Encoding.Unicode.GetString(Bytes(n * 2));

    // TYPE_INFO and value of one RPC parameter, of the types SqlClient sends for int, DateTime and string.
    public object Value()
    {
        byte type = Byte();
        switch (type)
        {
            case 0x26:
            case 0x68:
                Byte();
                var n = Bytes(Byte());
                return n.Length switch { 0 => null, 1 => n[0], 2 => BitConverter.ToInt16(n), 4 => BitConverter.ToInt32(n), _ => BitConverter.ToInt64(n) };
            case 0x6F:
                Byte();
                var t = Bytes(Byte());
                if (t.Length == 0) return null;
                var day = new DateTime(1900, 1, 1);
                return t.Length == 4
                    ? day.AddDays(BitConverter.ToUInt16(t)).AddMinutes(BitConverter.ToUInt16(t, 2))
                    : day.AddDays(BitConverter.ToInt32(t)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(t, 4) / 0.3));
            case 0xE7:
            case 0xA7:
                int max = UShort();
                Bytes(5);
                byte[] text;
                if (max == 0xFFFF)
                {
                    // PLP: an 8-byte total length (all ones for NULL), then chunks, each with its length, up to an empty one.
                    if (BitConverter.ToInt64(Bytes(8)) == -1) return null;
                    var chunks = new MemoryStream();
                    for (int size; (size = BitConverter.ToInt32(Bytes(4))) > 0;)
                        chunks.Write(Bytes(size));
                    text = chunks.ToArray();
                }
                else
                {
                    int size = UShort();
                    if (size == 0xFFFF) return null;
                    text = Bytes(size);
                }
                return (type == 0xE7 ? Encoding.Unicode : Encoding.Latin1).GetString(text);
            default:
                throw new NotSupportedException($"Parameter type 0x{type:X2} is not supported.");
        }
    }
}

class Writer
{
    // SQL_Latin1_General_CP1_CI_AS: SqlClient needs a default collation before it sends nvarchar parameters.
    public static readonly byte[] Collation = [0x09, 0x04, 0xD0, 0x00, 0x34];
    readonly MemoryStream m = new();
    public byte[] ToArray() => m.ToArray();
    public void Byte(byte b) => m.WriteByte(b);
    public void Bytes(byte[] b) => m.Write(b);
    public void UShort(int v) => Bytes(BitConverter.GetBytes((ushort)v));
    public void Int(int v) => Bytes(BitConverter.GetBytes(v));
    public void Long(long v) => Bytes(BitConverter.GetBytes(v));
    public void BVarChar(string s) { Byte((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }
    public void UsVarChar(string s) { UShort(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

    // A token whose USHORT length follows its type.
    public void Token(byte type, Action<Writer> body)
    {
        var t = new Writer();
        body(t);
        Byte(type);
        UShort((int)t.m.Length);
        Bytes(t.ToArray());
    }

    public void Token(byte type, int value) { Byte(type); Int(value); }
    public void EnvChange(byte type, string value, string old) => Token(0xE3, t => { t.Byte(type); t.BVarChar(value); t.BVarChar(old); });
    public void Done(byte token, int status, long count) { Byte(token); UShort(status); UShort(0); Long(count); }
    public void Error(string message, int line) =>
        Token(0xAA, t => { t.Int(50000); t.Byte(1); t.Byte(16); t.UsVarChar(message); t.BVarChar("stand-in"); t.BVarChar(""); t.Int(line); });

    // COLMETADATA, then a ROW token a row: integers as bigint, dates as datetime, the rest as nvarchar(max).
    public void Rows(ResultSet set)
    {
        Byte(0x81);
        UShort(set.Names.Length);
        for (int i = 0; i < set.Names.Length; i++)
        {
            Int(0);
            UShort(1);
            switch (set.Kinds[i])
            {
                case 'i': Byte(0x26); Byte(8); break;
                case 'd': Byte(0x6F); Byte(8); break;
                default: Byte(0xE7); UShort(0xFFFF); Bytes(Collation); break;
            }
            BVarChar(set.Names[i]);
        }
        foreach (var row in set.Rows)
        {
            Byte(0xD1);
            for (int i = 0; i < row.Length; i++)
            {
                if (set.Kinds[i] == 's')
                {
                    if (row[i] == null) { Long(-1); continue; }
                    var text = Encoding.Unicode.GetBytes((string)row[i]);
                    Long(text.Length);
                    if (text.Length > 0) { Int(text.Length); Bytes(text); }
                    Int(0);
                }
                else if (row[i] == null)
                    Byte(0);
                else if (set.Kinds[i] == 'i')
                {
                    Byte(8);
                    Long((long)row[i]);
                }
                else
                {
                    var time = (DateTime)row[i];
                    Byte(8);
                    Int((time.Date - new DateTime(1900, 1, 1)).Days);
                    Int((int)Math.Round(time.TimeOfDay.TotalMilliseconds * 0.3));
                }
            }
        }
    }
}
