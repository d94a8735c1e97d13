// Stand-in for SQL Server, which cannot be had on these machines. It speaks as much TDS 7.4 as
// Mono's System.Data.SqlClient uses (pre-login without encryption, a login that accepts any user,
// SQL batches and sp_executesql calls) and hands each statement to SQLite, one connection per
// client, after rewriting the T-SQL forms that the project's SQL uses.
// Usage: SqlServer <port> <database file> [schema scripts run when the file is new...]
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

var connectionString = "Data Source=" + args[1];
if (!File.Exists(args[1]))
{
    using var db = new SqliteConnection(connectionString);
    db.Open();
    foreach (var script in args.Skip(2))
        new SqliteCommand(Tds.ToSqlite(File.ReadAllText(script)), db).ExecuteNonQuery();
}
var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
listener.Start();
Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0]);
while (true)
{
    var client = listener.AcceptTcpClient();
    new Thread(() => new Tds(client.GetStream(), connectionString).Serve()) { IsBackground = true }.Start();
}

class Tds(Stream stream, string connectionString)
{
    const byte Done = 0xFD, More = 0x01, Error = 0x02, Count = 0x10;
    readonly SqliteConnection db = new(connectionString);
    readonly MemoryStream reply = new();
    byte packetId;

    public static string ToSqlite(string sql)
    {
        sql = Regex.Replace(sql, @"\bTOP\s+100\s+PERCENT\b", "", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\[dbo\]\.", "", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bDELETE\s+(\w+)\s+FROM\s+(\w+)\s+\1\b", "DELETE FROM $2 AS $1", RegexOptions.IgnoreCase);
        return Regex.Replace(sql, @"\bUPDATE\s+(\w+)\s+SET\b([\s\S]*?)\bFROM\s+(\w+)\s+\1\b", "UPDATE $3 AS $1 SET$2", RegexOptions.IgnoreCase);
    }

    public void Serve()
    {
        using (stream)
        using (db)
        {
            db.Open();
            new SqliteCommand("PRAGMA journal_mode=WAL", db).ExecuteNonQuery();
            // A batch or RPC is answered whether or not a login came first, whereas SQL Server
            // refuses requests before a successful login.
            while (Read() is (byte type, byte[] data))
            {
                var r = new BinaryReader(new MemoryStream(data), Encoding.Unicode);
                if (type == 0x12)
                    Prelogin();
                else if (type == 0x10)
                    Login();
                else
                {
                    r.ReadBytes(r.ReadInt32() - 4); // ALL_HEADERS
                    if (type == 0x01)
                        Run(Encoding.Unicode.GetString(r.ReadBytes((int)(data.Length - r.BaseStream.Position))), []);
                    else if (type == 0x03)
                        Rpc(r);
                }
                Send();
            }
        }
    }

    (byte, byte[])? Read()
    {
        var message = new MemoryStream();
        byte[] header = new byte[8];
        do
        {
            if (stream.ReadAtLeast(header, 8, false) < 8)
                return null;
            var body = new byte[(header[2] << 8 | header[3]) - 8];
            stream.ReadExactly(body);
            message.Write(body);
        } while ((header[1] & 1) == 0);
        return (header[0], message.ToArray());
    }

    void Send()
    {
        var data = reply.ToArray();
        reply.SetLength(0);
        int offset = 0;
        do
        {
            int length = Math.Min(4088, data.Length - offset);
            offset += length;
            stream.Write([0x04, (byte)(offset == data.Length ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packetId++, 0]);
            stream.Write(data, offset - length, length);
        } while (offset < data.Length);
    }

    void Prelogin()
    {
        // VERSION and ENCRYPTION (not supported), then the terminator.
        reply.Write([0x00, 0, 11, 0, 6, 0x01, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 2]);
    }

    /// <summary>
    /// Every login is accepted: the packet's user name and password are never read. SQL Server
    /// checks them and rejects a failed login.
    /// </summary>
    void Login()
    {
        var ack = new MemoryStream();
        ack.Write([1, 0x74, 0, 0, 4]);
        Word(ack, "SQL Server stand-in");
        ack.Write([16, 0, 0, 0]);
        Token(0xAD, ack.ToArray());
        EnvChange(7, [0x09, 0x04, 0xD0, 0x00, 0x34], []); // SQL_Latin1_General_CP1_CI_AS
        DoneToken(Done, 0, 0, 0);
    }

    void Rpc(BinaryReader r)
    {
        // Only a call by this one procedure ID is run here; a call by name or any other ID gets an
        // error. SQL Server runs any stored procedure either way.
        if (r.ReadUInt16() != 0xFFFF || r.ReadUInt16() != 10)
        {
            ErrorToken("Only sp_executesql is supported.");
            return;
        }
        r.ReadUInt16();
        var values = new List<(string, object)>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            var name = new string(r.ReadChars(r.ReadByte()));
            r.ReadByte();
            values.Add((name, Value(r)));
        }
        // The second value, the parameter declaration list, is skipped unchecked and the rest are
        // bound by name. SQL Server parses that list and checks the values against it.
        Run((string)values[0].Item2, values.Skip(2));
    }

    /// <summary>
    /// Only integer, datetime and nvarchar parameters are read; any other type throws
    /// NotSupportedException, which becomes an error reply. SQL Server accepts many more parameter
    /// types.
    /// </summary>
    static object Value(BinaryReader r)
    {
        byte type = r.ReadByte();
        if (type == 0xE7)
        {
            r.ReadBytes(7);
            int length = r.ReadUInt16();
            return length == 0xFFFF ? DBNull.Value : Encoding.Unicode.GetString(r.ReadBytes(length));
        }
        r.ReadByte();
        var bytes = r.ReadBytes(r.ReadByte());
        if (bytes.Length == 0)
            return DBNull.Value;
        return type switch
        {
            0x26 => bytes.Length == 4 ? BitConverter.ToInt32(bytes) : BitConverter.ToInt64(bytes),
            0x6F => new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(bytes)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(bytes, 4) * 10 / 3.0)),
            _ => throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported.")
        };
    }

    void Run(string sql, IEnumerable<(string Name, object Value)> parameters)
    {
        var tokens = reply.Length;
        try
        {
            using var command = new SqliteCommand(ToSqlite(sql), db);
            foreach (var parameter in parameters)
                command.Parameters.AddWithValue(parameter.Name, parameter.Value);
            using var reader = command.ExecuteReader();
            do
            {
                if (reader.FieldCount > 0)
                    Results(reader);
            } while (reader.NextResult());
            DoneToken(Done, reader.RecordsAffected >= 0 ? Count : (byte)0, 0, Math.Max(reader.RecordsAffected, 0));
        }
        catch (Exception e) when (e is SqliteException or NotSupportedException)
        {
            reply.SetLength(tokens);
            ErrorToken(e.Message);
        }
    }

    void Results(SqliteDataReader reader)
    {
        var rows = new List<object[]>();
        string[] types = null;
        while (reader.Read())
        {
            types ??= TypeNames(reader);
            var row = new object[reader.FieldCount];
            for (int i = 0; i < row.Length; i++)
                row[i] = reader.IsDBNull(i) ? null : types[i] == "DATETIME" ? reader.GetDateTime(i) : reader.GetValue(i);
            rows.Add(row);
        }
        types ??= TypeNames(reader);
        var columns = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
        columns.Write((ushort)types.Length);
        for (int i = 0; i < types.Length; i++)
        {
            columns.Write(0);
            columns.Write((ushort)1);
            columns.Write(types[i] switch
            {
                "INT" => [0x26, 4],
                "BIGINT" => [0x26, 8],
                "DATETIME" => [0x6F, 8],
                _ => [0xE7, 0x40, 0x1F, 0x09, 0x04, 0xD0, 0x00, 0x34]
            });
            Word(columns.BaseStream, reader.GetName(i));
        }
        reply.WriteByte(0x81);
        reply.Write(((MemoryStream)columns.BaseStream).ToArray());
        var w = new BinaryWriter(reply, Encoding.Unicode);
        foreach (var row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < row.Length; i++)
            {
                if (types[i] == "NVARCHAR")
                {
                    var text = row[i] == null ? null : Encoding.Unicode.GetBytes(Convert.ToString(row[i], System.Globalization.CultureInfo.InvariantCulture));
                    w.Write((ushort)(text?.Length ?? 0xFFFF));
                    w.Write(text ?? []);
                }
                else if (row[i] == null)
                    w.Write((byte)0);
                else if (row[i] is DateTime time)
                {
                    w.Write((byte)8);
                    w.Write((time.Date - new DateTime(1900, 1, 1)).Days);
                    w.Write((uint)Math.Round(time.TimeOfDay.TotalMilliseconds * 0.3));
                }
                else
                {
                    w.Write((byte)(types[i] == "INT" ? 4 : 8));
                    if (types[i] == "INT") w.Write(Convert.ToInt32(row[i])); else w.Write(Convert.ToInt64(row[i]));
                }
            }
        }
        DoneToken(Done, More | Count, 0xC1, rows.Count);
    }

    // The SQL Server type that carries each column: from the column's declared type, else from
    // the first row's value.
    static string[] TypeNames(SqliteDataReader reader) => Enumerable.Range(0, reader.FieldCount).Select(i =>
    {
        string name;
        try { name = reader.GetDataTypeName(i).ToUpperInvariant(); } catch (InvalidOperationException) { name = ""; }
        return name == "INT" ? "INT" : name.Contains("INT") ? "BIGINT" : name.Contains("DATE") ? "DATETIME" : "NVARCHAR";
    }).ToArray();

    /// <summary>
    /// Every error goes out with the same fixed codes, whatever failed, whereas SQL Server gives
    /// each kind of error its own number.
    /// </summary>
    void ErrorToken(string message)
    {
        var error = new BinaryWriter(new MemoryStream(), Encoding.Unicode);
        error.Write(50000);
        error.Write((byte)1);
        error.Write((byte)16);
        error.Write((ushort)message.Length);
        error.Write(Encoding.Unicode.GetBytes(message));
        Word(error.BaseStream, "127.0.0.1");
        Word(error.BaseStream, "");
        error.Write(1);
        Token(0xAA, ((MemoryStream)error.BaseStream).ToArray());
        DoneToken(Done, Error, 0, 0);
    }

    void EnvChange(byte type, byte[] newValue, byte[] oldValue)
    {
        Token(0xE3, [type, (byte)newValue.Length, .. newValue, (byte)oldValue.Length, .. oldValue]);
    }

    void Token(byte token, byte[] data)
    {
        reply.WriteByte(token);
        reply.Write(BitConverter.GetBytes((ushort)data.Length));
        reply.Write(data);
    }

    void DoneToken(byte token, int status, ushort command, long count)
    {
        reply.WriteByte(token);
        reply.Write(BitConverter.GetBytes((ushort)status));
        reply.Write(BitConverter.GetBytes(command));
        reply.Write(BitConverter.GetBytes(count));
    }

    static void Word(Stream s, string text)
    {
        s.WriteByte((byte)text.Length);
        s.Write(Encoding.Unicode.GetBytes(text));
    }
}
