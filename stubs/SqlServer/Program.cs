// Stand-in for SQL Server, which can't be had here and whose protocol no served package speaks.
// It listens on a loopback port given on the command line and speaks just enough TDS 7.4 for
// Mono's SqlClient: PRELOGIN without encryption, any LOGIN7, and SQL batches. Each batch runs on
// one in-memory SQLite database shared by all connections (Mono.Data.Sqlite); result sets go back
// as COLMETADATA and ROW tokens, a failing batch as an ERROR token.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class Program
    {
        private const byte Prelogin = 0x12, Login7 = 0x10, SqlBatch = 0x01, Reply = 0x04;
        private const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, SelectCommand = 0xC1;
        private const byte NVarChar = 0xE7, IntN = 0x26, FltN = 0x6D;

        private static readonly object Lock = new object();
        private static SqliteConnection Database;

        public static void Main(string[] args)
        {
            SqliteFunction.RegisterFunction(typeof(VarCharFunction));
            SqliteFunction.RegisterFunction(typeof(ConvertFunction));
            Database = new SqliteConnection("Data Source=:memory:");
            Database.Open();

            var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("listening on 127.0.0.1:" + args[0]);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    byte type;
                    byte[] message;
                    while (ReadMessage(stream, out type, out message))
                    {
                        if (type == Prelogin)
                        {
                            Send(stream, PreloginReply());
                        }
                        else if (type == Login7)
                        {
                            // Any LOGIN7 is accepted without reading its user, password or
                            // database, unlike SQL Server, which checks the login and can refuse
                            // it.
                            Send(stream, LoginReply());
                        }
                        else if (type == SqlBatch)
                        {
                            int headersLength = BitConverter.ToInt32(message, 0);
                            Send(stream, Run(Encoding.Unicode.GetString(message, headersLength, message.Length - headersLength)));
                        }
                        else
                        {
                            // RPC requests and any other message type get a bare DONE and run
                            // nothing, where SQL Server would execute an RPC call.
                            Send(stream, Done(0, 0, 0));
                        }
                    }
                }
                catch (IOException)
                {
                }
            }
        }

        /// <summary>
        /// Reads packets until the one marked end of message; false when the client has gone.
        /// </summary>
        private static bool ReadMessage(Stream stream, out byte type, out byte[] message)
        {
            var buffer = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            message = null;
            do
            {
                if (!ReadFully(stream, header, 8))
                {
                    return false;
                }
                byte[] payload = new byte[((header[2] << 8) | header[3]) - 8];
                if (!ReadFully(stream, payload, payload.Length))
                {
                    return false;
                }
                buffer.Write(payload, 0, payload.Length);
                type = header[0];
            }
            while ((header[1] & 0x01) == 0);
            message = buffer.ToArray();
            return true;
        }

        private static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            for (int read = 0, n; read < count; read += n)
            {
                if ((n = stream.Read(buffer, read, count - read)) <= 0)
                {
                    return false;
                }
            }
            return true;
        }

        private static void Send(Stream stream, byte[] message)
        {
            const int maxPayload = 4088;
            int offset = 0;
            byte packetId = 1;
            do
            {
                int length = Math.Min(maxPayload, message.Length - offset);
                bool last = offset + length >= message.Length;
                byte[] packet = new byte[length + 8];
                packet[0] = Reply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[6] = packetId++;
                Buffer.BlockCopy(message, offset, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
                offset += length;
            }
            while (offset < message.Length);
            stream.Flush();
        }

        /// <summary>
        /// Options VERSION, ENCRYPTION (not supported), INSTOPT, THREADID and MARS, then their data.
        /// </summary>
        private static byte[] PreloginReply()
        {
            // ENCRYPTION is answered as not supported, so the client never gets TLS, unlike SQL
            // Server, which can encrypt the login or the whole connection.
            byte[][] data = { new byte[] { 16, 0, 0, 0, 0, 0 }, new byte[] { 0x02 }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            var reply = new MemoryStream();
            int offset = data.Length * 5 + 1;
            for (int option = 0; option < data.Length; option++)
            {
                reply.Write(new byte[] { (byte)option, (byte)(offset >> 8), (byte)offset, 0, (byte)data[option].Length }, 0, 5);
                offset += data[option].Length;
            }
            reply.WriteByte(0xFF);
            foreach (byte[] item in data)
            {
                reply.Write(item, 0, item.Length);
            }
            return reply.ToArray();
        }

        private static byte[] LoginReply()
        {
            var token = new MemoryStream();
            var writer = new BinaryWriter(token);
            string name = "SqlServerStandIn";
            writer.Write((byte)0xAD);
            writer.Write((ushort)(1 + 4 + 1 + name.Length * 2 + 4));
            writer.Write((byte)1);
            writer.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            WriteBVarChar(writer, name);
            writer.Write(new byte[] { 16, 0, 0, 1 });
            writer.Write(Done(0, 0, 0));
            return token.ToArray();
        }

        private static byte[] Done(ushort status, ushort command, long rowCount)
        {
            var token = new MemoryStream();
            var writer = new BinaryWriter(token);
            writer.Write((byte)0xFD);
            writer.Write(status);
            writer.Write(command);
            writer.Write(rowCount);
            return token.ToArray();
        }

        /// <summary>
        /// Runs the batch on SQLite: each result set becomes COLMETADATA, ROWs and a DONE; the
        /// changed rows are counted in the last DONE. A failure becomes an ERROR token.
        /// </summary>
        private static byte[] Run(string sql)
        {
            var reply = new MemoryStream();
            var writer = new BinaryWriter(reply);
            // Batches from all connections run one at a time on one shared database, so
            // transactions are shared too, where SQL Server runs sessions concurrently, each with
            // its own transaction state.
            lock (Lock)
            {
                try
                {
                    using (var command = new SqliteCommand(sql, Database))
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        do
                        {
                            if (reader.FieldCount > 0)
                            {
                                WriteResultSet(writer, reader);
                            }
                        }
                        while (reader.NextResult());
                        writer.Write(Done(reader.RecordsAffected >= 0 ? DoneCount : (ushort)0, 0, Math.Max(0, reader.RecordsAffected)));
                    }
                }
                catch (Exception ex)
                {
                    WriteError(writer, ex.Message);
                    writer.Write(Done(DoneError, 0, 0));
                }
            }
            return reply.ToArray();
        }

        private static void WriteResultSet(BinaryWriter writer, SqliteDataReader reader)
        {
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }

            byte[] types = new byte[reader.FieldCount];
            writer.Write((byte)0x81);
            writer.Write((ushort)reader.FieldCount);
            for (int column = 0; column < reader.FieldCount; column++)
            {
                // The type is picked from the returned values, so only int, float and nvarchar go
                // out (bool as an integer), where SQL Server sends each column's declared type.
                types[column] = ColumnType(reader.GetFieldType(column), rows, column);
                writer.Write(0u);
                writer.Write((ushort)0x0001);
                writer.Write(types[column]);
                if (types[column] == NVarChar)
                {
                    writer.Write((ushort)8000);
                    writer.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 });
                }
                else
                {
                    writer.Write((byte)8);
                }
                WriteBVarChar(writer, reader.GetName(column));
            }

            foreach (object[] row in rows)
            {
                writer.Write((byte)0xD1);
                for (int column = 0; column < row.Length; column++)
                {
                    WriteValue(writer, types[column], row[column]);
                }
            }
            writer.Write(Done((ushort)(DoneCount | DoneMore), SelectCommand, rows.Count));
        }

        /// <summary>
        /// Integer when every value is an integer, floating when every value is a number, else
        /// text; a column without values takes the type SQLite declares for it.
        /// </summary>
        private static byte ColumnType(Type declared, List<object[]> rows, int column)
        {
            bool integers = true, numbers = true, any = false;
            foreach (object[] row in rows)
            {
                object value = row[column];
                if (value == null || value is DBNull)
                {
                    continue;
                }
                any = true;
                integers &= value is long || value is int || value is short || value is byte || value is bool;
                numbers &= integers || value is double || value is float || value is decimal;
            }
            if (!any)
            {
                integers = declared == typeof(long) || declared == typeof(int) || declared == typeof(short) || declared == typeof(bool);
                numbers = integers || declared == typeof(double) || declared == typeof(float) || declared == typeof(decimal);
            }
            return integers ? IntN : numbers ? FltN : NVarChar;
        }

        private static void WriteValue(BinaryWriter writer, byte type, object value)
        {
            bool isNull = value == null || value is DBNull;
            if (type == NVarChar)
            {
                if (isNull)
                {
                    writer.Write((ushort)0xFFFF);
                    return;
                }
                string text = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                // Text longer than 4000 characters is cut to fit the nvarchar(4000) column sent
                // above, where SQL Server returns the whole value of a longer or max column.
                byte[] bytes = Encoding.Unicode.GetBytes(text.Length > 4000 ? text.Substring(0, 4000) : text);
                writer.Write((ushort)bytes.Length);
                writer.Write(bytes);
            }
            else if (isNull)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)8);
                if (type == IntN)
                {
                    writer.Write(Convert.ToInt64(value));
                }
                else
                {
                    writer.Write(Convert.ToDouble(value));
                }
            }
        }

        private static void WriteError(BinaryWriter writer, string message)
        {
            string server = "SqlServerStandIn";
            writer.Write((byte)0xAA);
            writer.Write((ushort)(4 + 1 + 1 + 2 + message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
            writer.Write(50000);
            writer.Write((byte)1);
            writer.Write((byte)16);
            writer.Write((ushort)message.Length);
            writer.Write(Encoding.Unicode.GetBytes(message));
            WriteBVarChar(writer, server);
            WriteBVarChar(writer, "");
            writer.Write(1);
        }

        private static void WriteBVarChar(BinaryWriter writer, string text)
        {
            writer.Write((byte)text.Length);
            writer.Write(Encoding.Unicode.GetBytes(text));
        }
    }

    /// <summary>
    /// varchar(n) as T-SQL writes it inside CONVERT: gives n, the length.
    /// </summary>
    [SqliteFunction(Name = "varchar", Arguments = 1, FuncType = FunctionType.Scalar)]
    public class VarCharFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            return args[0];
        }
    }

    /// <summary>
    /// CONVERT(varchar(n), value): the value as text of at most n characters.
    /// </summary>
    [SqliteFunction(Name = "convert", Arguments = 2, FuncType = FunctionType.Scalar)]
    public class ConvertFunction : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            if (args[1] == null || args[1] is DBNull)
            {
                return null;
            }
            string text = Convert.ToString(args[1], System.Globalization.CultureInfo.InvariantCulture);
            int length = Convert.ToInt32(args[0]);
            return text.Length > length ? text.Substring(0, length) : text;
        }
    }
}
