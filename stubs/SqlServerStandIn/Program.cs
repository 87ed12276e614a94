// Stand-in for SQL Server (not the real product): a small TDS 7.4 server on 127.0.0.1 that
// answers System.Data.SqlClient's PRELOGIN (no encryption), LOGIN7 and SQL batches, and hands
// every batch to SQLite through Microsoft.Data.Sqlite. It rewrites only the T-SQL forms SQLite
// lacks (isnull( and a dbo. prefix), returns every result set as NVARCHAR columns, row counts,
// and SQLite's errors as TDS ERROR tokens so that the client throws SqlException.
// Usage: SqlServerStandIn <web.config> <database file> [schema and seed files run when the file is new]
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;

/// <summary>
/// Reads the port from the first argument's connection string and builds a new SQLite file from the
/// script arguments. It then accepts loopback clients and serves each one on a pool thread with its
/// own SQLite connection. Serve reads one whole TDS message at a time, answers it by request type
/// into a memory buffer and writes that buffer back split into packets. A closed or broken stream
/// ends that client.
/// </summary>
static class Program
{
    static string connectionString;

    static int Main(string[] args)
    {
        // The port is the one the site's connection string names: "Data Source=127.0.0.1,PORT".
        Match port = Regex.Match(File.ReadAllText(args[0]), @"Data Source=127\.0\.0\.1,(\d+)");
        connectionString = "Data Source=" + args[1];
        if (!File.Exists(args[1]))
        {
            using (var db = new SqliteConnection(connectionString))
            {
                db.Open();
                for (int i = 2; i < args.Length; i++)
                {
                    using (var cmd = db.CreateCommand())
                    {
                        cmd.CommandText = Rewrite(File.ReadAllText(args[i]));
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(port.Groups[1].Value));
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1," + port.Groups[1].Value);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            Task.Run(() => Serve(client));
        }
    }

    static string Rewrite(string sql)
    {
        sql = Regex.Replace(sql, @"\bisnull\s*\(", "ifnull(", RegexOptions.IgnoreCase);
        return Regex.Replace(sql, @"\bdbo\.", "", RegexOptions.IgnoreCase);
    }

    static void Serve(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        using (var db = new SqliteConnection(connectionString))
        {
            db.Open();
            try
            {
                while (true)
                {
                    byte type;
                    byte[] message = ReadMessage(stream, out type);
                    if (message == null) return;
                    var reply = new MemoryStream();
                    switch (type)
                    {
                        case 0x12: PreLogin(reply); break;
                        // Any LOGIN7 is acknowledged without reading its user, password or
                        // database, whereas SQL Server checks the credentials and can refuse the
                        // login.
                        case 0x10: LoginAck(reply); break;
                        case 0x01: Batch(db, BatchText(message), reply); break;
                        case 0x06: Done(reply, 0x20, 0); break;
                        // Other request types, including the RPC requests SqlClient sends for
                        // parameterized commands, get an error reply here, whereas SQL Server runs
                        // them.
                        default: Error(reply, "Request type " + type + " is not served by this stand-in."); Done(reply, 0x02, 0); break;
                    }
                    WriteMessage(stream, reply.ToArray());
                }
            }
            catch (IOException) { }
        }
    }

    static byte[] ReadMessage(Stream stream, out byte type)
    {
        var message = new MemoryStream();
        type = 0;
        byte[] header = new byte[8];
        while (true)
        {
            if (!ReadFully(stream, header, 8)) return null;
            type = header[0];
            int length = (header[2] << 8) | header[3];
            byte[] payload = new byte[length - 8];
            if (!ReadFully(stream, payload, payload.Length)) return null;
            message.Write(payload, 0, payload.Length);
            if ((header[1] & 0x01) != 0) return message.ToArray();
        }
    }

    static bool ReadFully(Stream stream, byte[] buffer, int count)
    {
        int read = 0;
        while (read < count)
        {
            int n = stream.Read(buffer, read, count - read);
            if (n == 0) return false;
            read += n;
        }
        return true;
    }

    static void WriteMessage(Stream stream, byte[] data)
    {
        const int size = 4096;
        int offset = 0;
        byte packetId = 1;
        do
        {
            int chunk = Math.Min(size - 8, data.Length - offset);
            bool last = offset + chunk >= data.Length;
            byte[] packet = new byte[chunk + 8];
            packet[0] = 0x04;
            packet[1] = (byte)(last ? 0x01 : 0x00);
            packet[2] = (byte)((chunk + 8) >> 8);
            packet[3] = (byte)(chunk + 8);
            packet[6] = packetId++;
            Array.Copy(data, offset, packet, 8, chunk);
            stream.Write(packet, 0, packet.Length);
            offset += chunk;
        } while (offset < data.Length);
    }

    static void PreLogin(MemoryStream reply)
    {
        // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS; then their data.
        byte[][] options = { new byte[] { 15, 0, 0x07, 0xD0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0, 0, 0, 0 }, new byte[] { 0 } };
        int offset = options.Length * 5 + 1;
        for (int i = 0; i < options.Length; i++)
        {
            reply.WriteByte((byte)i);
            reply.WriteByte((byte)(offset >> 8)); reply.WriteByte((byte)offset);
            reply.WriteByte(0); reply.WriteByte((byte)options[i].Length);
            offset += options[i].Length;
        }
        reply.WriteByte(0xFF);
        foreach (byte[] option in options) reply.Write(option, 0, option.Length);
    }

    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    static void LoginAck(MemoryStream reply)
    {
        var env = new MemoryStream();
        env.WriteByte(7); env.WriteByte(5); env.Write(Collation, 0, 5); env.WriteByte(0);
        reply.WriteByte(0xE3); WriteUShort(reply, (int)env.Length); env.WriteTo(reply);

        byte[] name = Encoding.Unicode.GetBytes("Microsoft SQL Server");
        reply.WriteByte(0xAD);
        WriteUShort(reply, 1 + 4 + 1 + name.Length + 4);
        reply.WriteByte(1);
        reply.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 }, 0, 4);
        reply.WriteByte((byte)(name.Length / 2));
        reply.Write(name, 0, name.Length);
        reply.Write(new byte[] { 15, 0, 0x07, 0xD0 }, 0, 4);
        Done(reply, 0, 0);
    }

    static string BatchText(byte[] message)
    {
        // TDS 7.2 and later put ALL_HEADERS (its total length first) before the text.
        int skip = message.Length >= 4 ? BitConverter.ToInt32(message, 0) : 0;
        if (skip < 4 || skip > message.Length) skip = 0;
        return Encoding.Unicode.GetString(message, skip, message.Length - skip);
    }

    static void Batch(SqliteConnection db, string sql, MemoryStream reply)
    {
        try
        {
            using (SqliteCommand cmd = db.CreateCommand())
            {
                cmd.CommandText = Rewrite(sql);
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount == 0) continue;
                        ColumnMetadata(reply, reader);
                        long rows = 0;
                        while (reader.Read())
                        {
                            Row(reply, reader);
                            rows++;
                        }
                        Done(reply, 0x11, rows, 0xC1);
                    } while (reader.NextResult());
                    Done(reply, reader.RecordsAffected >= 0 ? 0x10 : 0, Math.Max(reader.RecordsAffected, 0), 0);
                }
            }
        }
        catch (SqliteException e)
        {
            Error(reply, e.Message);
            Done(reply, 0x02, 0);
        }
    }

    static void ColumnMetadata(MemoryStream reply, SqliteDataReader reader)
    {
        reply.WriteByte(0x81);
        WriteUShort(reply, reader.FieldCount);
        for (int i = 0; i < reader.FieldCount; i++)
        {
            reply.Write(new byte[] { 0, 0, 0, 0, 0x01, 0x00, 0xE7, 0xFF, 0xFF }, 0, 9);
            reply.Write(Collation, 0, 5);
            WriteBVarChar(reply, reader.GetName(i));
        }
    }

    static void Row(MemoryStream reply, SqliteDataReader reader)
    {
        reply.WriteByte(0xD1);
        for (int i = 0; i < reader.FieldCount; i++)
        {
            if (reader.IsDBNull(i))
            {
                reply.Write(BitConverter.GetBytes(ulong.MaxValue), 0, 8);
                continue;
            }
            object value = reader.GetValue(i);
            // Blob values are sent as Base64 text in an NVARCHAR column, where SQL Server would
            // send binary data.
            string text = value is byte[] ? Convert.ToBase64String((byte[])value) : Convert.ToString(value, CultureInfo.InvariantCulture);
            byte[] data = Encoding.Unicode.GetBytes(text);
            reply.Write(BitConverter.GetBytes((ulong)data.Length), 0, 8);
            if (data.Length > 0)
            {
                reply.Write(BitConverter.GetBytes(data.Length), 0, 4);
                reply.Write(data, 0, data.Length);
            }
            reply.Write(BitConverter.GetBytes(0), 0, 4);
        }
    }

    static void Done(MemoryStream reply, int status, long rows, int command = 0)
    {
        reply.WriteByte(0xFD);
        WriteUShort(reply, status);
        WriteUShort(reply, command);
        reply.Write(BitConverter.GetBytes(rows), 0, 8);
    }

    static void Error(MemoryStream reply, string message)
    {
        var token = new MemoryStream();
        // Every error carries the same number, state, class and line, with only SQLite's message
        // text varying. SqlException.Number is therefore always 50000, not SQL Server's own error
        // numbers.
        token.Write(BitConverter.GetBytes(50000), 0, 4);
        token.WriteByte(1);
        token.WriteByte(16);
        byte[] text = Encoding.Unicode.GetBytes(message);
        WriteUShort(token, message.Length);
        token.Write(text, 0, text.Length);
        WriteBVarChar(token, "127.0.0.1");
        WriteBVarChar(token, "");
        token.Write(BitConverter.GetBytes(1), 0, 4);
        reply.WriteByte(0xAA);
        WriteUShort(reply, (int)token.Length);
        token.WriteTo(reply);
    }

    static void WriteUShort(Stream s, int value)
    {
        s.WriteByte((byte)value);
        s.WriteByte((byte)(value >> 8));
    }

    static void WriteBVarChar(Stream s, string value)
    {
        byte[] data = Encoding.Unicode.GetBytes(value);
        s.WriteByte((byte)value.Length);
        s.Write(data, 0, data.Length);
    }
}
