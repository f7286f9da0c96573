// SQL Server stand-in (stubs/, not part of the program): a small TDS server on 127.0.0.1 that
// accepts any login and hands each SQL batch, translated from T-SQL, to a local MariaDB, which
// does the real work. It speaks only what the program's SqlClient calls need: PRELOGIN (no TLS),
// LOGIN7, SQL batches answered with result sets, row counts or an ERROR token.
//
// Usage: SqlServerStandIn <port> <MariaDB connection string> [T-SQL script ...]
// The scripts (GO separates batches) run once at start; the databases they create are made anew.
using System;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MySqlConnector;

static class Program
{
    static string mariaDb;

    static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        mariaDb = args[1];
        for (int i = 2; i < args.Length; i++)
            RunScript(File.ReadAllText(args[i]));

        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }

    static MySqlConnection OpenMariaDb()
    {
        MySqlConnection con = new MySqlConnection(mariaDb);
        con.Open();
        using (MySqlCommand cmd = new MySqlCommand("set session sql_mode='MSSQL,NO_BACKSLASH_ESCAPES'", con))
            cmd.ExecuteNonQuery();
        return con;
    }

    static void RunScript(string script)
    {
        using (MySqlConnection con = OpenMariaDb())
        {
            foreach (Match m in Regex.Matches(script, @"create\s+database\s+\[?(\w+)", RegexOptions.IgnoreCase))
                using (MySqlCommand drop = new MySqlCommand("drop database if exists `" + m.Groups[1].Value + "`", con))
                    drop.ExecuteNonQuery();
            foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (batch.Trim().Length == 0) continue;
                using (MySqlCommand cmd = new MySqlCommand(Translate(batch), con))
                    cmd.ExecuteNonQuery();
            }
        }
    }

    /// <summary>T-SQL to MariaDB (MSSQL mode already reads [bracketed] names).</summary>
    public static string Translate(string sql)
    {
        sql = Regex.Replace(sql, @"\.\s*\[?dbo\]?\s*\.", ".", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bisnull\s*\(", "ifnull(", RegexOptions.IgnoreCase);
        if (Regex.IsMatch(sql, @"\bcreate\s+table\b", RegexOptions.IgnoreCase))
        {
            sql = Regex.Replace(sql, @"\bidentity\s*\(\s*\d+\s*,\s*\d+\s*\)", "auto_increment", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\bbit\b", "boolean", RegexOptions.IgnoreCase);
        }
        return sql;
    }

    /// <summary>One client connection: TDS packets in, MariaDB statements out.</summary>
    class Session
    {
        readonly TcpClient client;
        readonly NetworkStream stream;
        MySqlConnection con;
        int packetSize = 4096;

        public Session(TcpClient client)
        {
            this.client = client;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] message;
                while (ReadMessage(out type, out message))
                {
                    switch (type)
                    {
                        case 0x12: Send(PreloginReply()); break;
                        case 0x10: Send(Login(message)); break;
                        case 0x01: Send(Batch(message)); break;
                        case 0x06: Send(Attention()); break;
                        // Only prelogin, login, SQL batch and attention messages are served. Any
                        // other type, such as the RPC requests SqlClient sends for parameterized
                        // commands and stored procedures, or transaction manager requests, ends
                        // the connection, whereas SQL Server would run it.
                        default: throw new InvalidDataException("TDS message type " + type + " is not served");
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is SocketException)
            {
                Console.WriteLine("connection closed: " + e.Message);
            }
            finally
            {
                if (con != null) con.Dispose();
                client.Close();
            }
        }

        #region packets
        bool ReadMessage(out byte type, out byte[] message)
        {
            MemoryStream body = new MemoryStream();
            type = 0;
            message = null;
            byte[] header = new byte[8];
            while (true)
            {
                if (!ReadExactly(header, 8)) return false;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] data = new byte[length - 8];
                if (!ReadExactly(data, data.Length)) return false;
                body.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0) break; // end of message; reset bits are ignored
            }
            message = body.ToArray();
            return true;
        }

        bool ReadExactly(byte[] buffer, int count)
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

        void Send(byte[] payload)
        {
            int max = packetSize - 8;
            int offset = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, payload.Length - offset);
                bool last = offset + n >= payload.Length;
                byte[] packet = new byte[n + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                packet[6] = id++;
                Buffer.BlockCopy(payload, offset, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
                offset += n;
            } while (offset < payload.Length);
        }
        #endregion

        #region login
        static byte[] PreloginReply()
        {
            // VERSION (6 bytes) and ENCRYPTION = 0x02, not supported: the session stays plain.
            return new byte[] { 0x00, 0x00, 0x0B, 0x00, 0x06, 0x01, 0x00, 0x11, 0x00, 0x01, 0xFF,
                                0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00, 0x02 };
        }

        /// <summary>
        /// No user name or password is read or checked, so every login succeeds, unlike SQL Server,
        /// which rejects bad credentials.
        /// </summary>
        byte[] Login(byte[] login)
        {
            packetSize = BitConverter.ToInt32(login, 8);
            if (packetSize < 512 || packetSize > 32767) packetSize = 8000;
            string database = LoginString(login, 68);
            con = OpenMariaDb();
            if (database.Length > 0)
                using (MySqlCommand use = new MySqlCommand("use `" + database.Replace("`", "``") + "`", con))
                    use.ExecuteNonQuery();

            Tokens t = new Tokens();
            t.EnvChange(1, database, "master");
            t.Byte(0xE3); t.UShort(8); t.Byte(7); t.Byte(5); t.Bytes(Collation); t.Byte(0);
            byte[] program = Encoding.Unicode.GetBytes("SqlServerStandIn");
            t.Byte(0xAD); t.UShort(1 + 4 + 1 + program.Length + 4);
            t.Byte(1); t.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            t.Byte((byte)(program.Length / 2)); t.Bytes(program);
            t.Bytes(new byte[] { 11, 0, 0, 0 });
            t.EnvChange(4, packetSize.ToString(), "4096");
            t.Done(0, 0, 0);
            return t.ToArray();
        }

        static string LoginString(byte[] login, int at)
        {
            int offset = BitConverter.ToUInt16(login, at);
            int chars = BitConverter.ToUInt16(login, at + 2);
            return Encoding.Unicode.GetString(login, offset, chars * 2);
        }
        #endregion

        #region batches
        byte[] Batch(byte[] message)
        {
            int headers = BitConverter.ToInt32(message, 0); // ALL_HEADERS: its own length first
            // The batch goes to MariaDB with only the few rewrites in Translate. T-SQL that
            // MariaDB's MSSQL mode does not accept fails here as a MariaDB error.
            string sql = Translate(Encoding.Unicode.GetString(message, headers, message.Length - headers));
            Tokens t = new Tokens();
            try
            {
                using (MySqlCommand cmd = new MySqlCommand(sql, con))
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    bool more = true;
                    bool anyResult = false;
                    while (more)
                    {
                        if (reader.FieldCount == 0) { more = reader.NextResult(); continue; }
                        anyResult = true;
                        long rows = ResultSet(reader, t);
                        more = reader.NextResult();
                        t.Done((ushort)(0x10 | (more ? 0x01 : 0)), 0xC1, rows);
                    }
                    if (!anyResult)
                    {
                        ushort command = CommandOf(sql);
                        t.Done((ushort)(command == 0 ? 0 : 0x10), command, Math.Max(reader.RecordsAffected, 0));
                    }
                }
            }
            catch (MySqlException e)
            {
                t.Error(e.Number, e.Message);
                t.Done(0x02, 0, 0);
            }
            return t.ToArray();
        }

        static byte[] Attention()
        {
            Tokens t = new Tokens();
            // The attention is acknowledged without cancelling anything, because each batch runs
            // to its end on this thread before the next message is read. SQL Server stops the
            // running request instead.
            t.Done(0x20, 0, 0);
            return t.ToArray();
        }

        static ushort CommandOf(string sql)
        {
            string verb = Regex.Match(sql, @"^\s*(\w+)").Groups[1].Value.ToLowerInvariant();
            switch (verb)
            {
                case "select": return 0xC1;
                case "insert": return 0xC3;
                case "delete": return 0xC4;
                case "update": return 0xC5;
                default: return 0;
            }
        }

        static long ResultSet(MySqlDataReader reader, Tokens t)
        {
            ReadOnlyCollection<DbColumn> schema = reader.GetColumnSchema();
            Column[] columns = new Column[reader.FieldCount];
            t.Byte(0x81); t.UShort((ushort)columns.Length);
            for (int i = 0; i < columns.Length; i++)
            {
                columns[i] = new Column(reader.GetFieldType(i), schema[i]);
                t.UInt(0);          // UserType
                // Every column is declared nullable whatever its definition, unlike SQL Server,
                // which reports each column's real nullability.
                t.UShort(0x0001);   // nullable
                columns[i].WriteTypeInfo(t);
                t.BVarchar(reader.GetName(i));
            }
            long rows = 0;
            while (reader.Read())
            {
                t.Byte(0xD1);
                for (int i = 0; i < columns.Length; i++)
                    columns[i].WriteValue(t, reader.IsDBNull(i) ? null : reader.GetValue(i));
                rows++;
            }
            return rows;
        }
        #endregion
    }

    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    /// <summary>A result column as the client sees it: INTN, BITN, DECIMALN, DATETIMN or NVARCHAR.</summary>
    class Column
    {
        readonly byte type;
        readonly byte length;
        readonly byte precision;
        readonly byte scale;

        /// <summary>
        /// Only bool, integer, decimal and DateTime values keep a numeric or date type. Every other
        /// value, such as a string, binary data or a GUID, is sent as nvarchar(4000) text, unlike
        /// SQL Server, which sends each column's own type.
        /// </summary>
        public Column(Type clr, DbColumn schema)
        {
            if (clr == typeof(bool)) { type = 0x68; length = 1; }
            else if (clr == typeof(sbyte) || clr == typeof(byte) || clr == typeof(short) || clr == typeof(ushort) || clr == typeof(int)) { type = 0x26; length = 4; }
            else if (clr == typeof(uint) || clr == typeof(long) || clr == typeof(ulong)) { type = 0x26; length = 8; }
            else if (clr == typeof(decimal))
            {
                type = 0x6A;
                precision = (byte)Math.Min(38, Math.Max(1, schema.NumericPrecision ?? 38));
                scale = (byte)Math.Min(precision, schema.NumericScale ?? 0);
                length = (byte)(precision <= 9 ? 5 : precision <= 19 ? 9 : precision <= 28 ? 13 : 17);
            }
            else if (clr == typeof(DateTime)) { type = 0x6F; length = 8; }
            else { type = 0xE7; }
        }

        public void WriteTypeInfo(Tokens t)
        {
            t.Byte(type);
            if (type == 0xE7) { t.UShort(8000); t.Bytes(Collation); return; }
            t.Byte(length);
            if (type == 0x6A) { t.Byte(precision); t.Byte(scale); }
        }

        public void WriteValue(Tokens t, object value)
        {
            if (type == 0xE7)
            {
                if (value == null) { t.UShort(0xFFFF); return; }
                string text = value is byte[] bytes ? Encoding.UTF8.GetString(bytes) : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                byte[] data = Encoding.Unicode.GetBytes(text);
                t.UShort((ushort)data.Length); t.Bytes(data);
                return;
            }
            if (value == null) { t.Byte(0); return; }
            t.Byte(length);
            switch (type)
            {
                case 0x68: t.Byte((byte)(Convert.ToBoolean(value) ? 1 : 0)); break;
                case 0x26:
                    if (length == 4) t.UInt((uint)Convert.ToInt32(value));
                    else t.Bytes(BitConverter.GetBytes(Convert.ToInt64(value)));
                    break;
                case 0x6A:
                    decimal d = Convert.ToDecimal(value);
                    t.Byte((byte)(d < 0 ? 0 : 1));
                    decimal scaled = decimal.Truncate(Math.Abs(d) * (decimal)Math.Pow(10, scale));
                    int[] bits = decimal.GetBits(scaled);
                    byte[] magnitude = new byte[16];
                    for (int i = 0; i < 3; i++) BitConverter.GetBytes(bits[i]).CopyTo(magnitude, i * 4);
                    t.Bytes(magnitude, length - 1);
                    break;
                case 0x6F:
                    DateTime time = (DateTime)value;
                    t.UInt((uint)(time.Date - new DateTime(1900, 1, 1)).Days);
                    t.UInt((uint)Math.Round(time.TimeOfDay.TotalMilliseconds * 300 / 1000));
                    break;
            }
        }
    }

    /// <summary>A TDS token stream, little-endian.</summary>
    class Tokens
    {
        readonly MemoryStream s = new MemoryStream();

        public void Byte(byte b) { s.WriteByte(b); }
        public void Bytes(byte[] b) { s.Write(b, 0, b.Length); }
        public void Bytes(byte[] b, int count) { s.Write(b, 0, count); }
        public void UShort(int v) { Bytes(BitConverter.GetBytes((ushort)v)); }
        public void UInt(uint v) { Bytes(BitConverter.GetBytes(v)); }
        public byte[] ToArray() { return s.ToArray(); }

        public void BVarchar(string text)
        {
            Byte((byte)text.Length); Bytes(Encoding.Unicode.GetBytes(text));
        }

        public void EnvChange(byte kind, string newValue, string oldValue)
        {
            Byte(0xE3); UShort(1 + 1 + newValue.Length * 2 + 1 + oldValue.Length * 2);
            Byte(kind); BVarchar(newValue); BVarchar(oldValue);
        }

        public void Done(ushort status, ushort command, long rows)
        {
            Byte(0xFD); UShort(status); UShort(command); Bytes(BitConverter.GetBytes(rows));
        }

        public void Error(int number, string message)
        {
            byte[] text = Encoding.Unicode.GetBytes(message);
            byte[] server = Encoding.Unicode.GetBytes("SqlServerStandIn");
            Byte(0xAA); UShort(4 + 1 + 1 + 2 + text.Length + 1 + server.Length + 1 + 4);
            // The number is MariaDB's error number, and class 16 and state 1 are fixed for every
            // error, unlike SQL Server, which sends its own error numbers and each error's real
            // severity.
            Bytes(BitConverter.GetBytes(number)); Byte(1); Byte(16);
            UShort(message.Length); Bytes(text);
            Byte((byte)(server.Length / 2)); Bytes(server);
            Byte(0);
            UInt(1);
        }
    }
}
