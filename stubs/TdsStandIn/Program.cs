// Stand-in for SQL Server, for running Back end where SQL Server can't be had: a small TDS
// listener that answers just what Mono's System.Data.SqlClient sends (PRELOGIN, LOGIN7, RPC)
// and hands each stored-procedure call on to MariaDB as CALL name(?, ...), answering its result
// sets. It holds none of the project's logic: the procedures in src/schema.sql do the work.
// Usage: TdsStandIn PORT "MariaDB connection string"
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using MySqlConnector;

namespace TdsStandIn
{
    public class Program
    {
        // Latin1_General_CI_AS, as a SQL collation; the client sends it back in every VarChar parameter.
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static string mariaDb;

        public static void Main(string[] args)
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            int port = int.Parse(args[0]);
            mariaDb = args[1];
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("TDS stand-in listening on localhost:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient client)
        {
            MySqlConnection db = new MySqlConnection(mariaDb);
            try
            {
                db.Open();
                NetworkStream stream = client.GetStream();
                byte type;
                byte[] message;
                while ((message = ReadMessage(stream, out type)) != null)
                {
                    // Any other message type, such as a plain SQL batch, is read and dropped with
                    // no reply, where SQL Server would run the batch and answer it.
                    if (type == 0x12)
                    {
                        WriteMessage(stream, PreloginReply());
                    }
                    else if (type == 0x10)
                    {
                        // The LOGIN7 message is never read, so any user name, password and
                        // database are accepted; SQL Server checks them and answers a failed login
                        // with an error.
                        WriteMessage(stream, LoginReply());
                    }
                    else if (type == 0x03)
                    {
                        WriteMessage(stream, Call(db, message));
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("connection ended: " + ex.Message);
            }
            finally
            {
                db.Close();
                client.Close();
            }
        }

        // A message: packets of an 8-byte header (type, status, big-endian length, ...) until status bit 0x01.
        static byte[] ReadMessage(Stream stream, out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFully(stream, header))
                {
                    return null;
                }
                type = header[0];
                byte[] payload = new byte[(header[2] << 8 | header[3]) - 8];
                if (!ReadFully(stream, payload))
                {
                    return null;
                }
                message.Write(payload, 0, payload.Length);
                if ((header[1] & 0x01) != 0)
                {
                    return message.ToArray();
                }
            }
        }

        static bool ReadFully(Stream stream, byte[] buffer)
        {
            int done = 0;
            while (done < buffer.Length)
            {
                int n = stream.Read(buffer, done, buffer.Length - done);
                if (n == 0)
                {
                    return false;
                }
                done += n;
            }
            return true;
        }

        static void WriteMessage(Stream stream, byte[] message)
        {
            const int chunk = 4088;
            int offset = 0;
            byte packetId = 1;
            do
            {
                int length = Math.Min(chunk, message.Length - offset);
                bool last = offset + length == message.Length;
                byte[] packet = new byte[length + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((length + 8) >> 8);
                packet[3] = (byte)(length + 8);
                packet[6] = packetId++;
                Array.Copy(message, offset, packet, 8, length);
                stream.Write(packet, 0, packet.Length);
                offset += length;
            } while (offset < message.Length);
            stream.Flush();
        }

        static byte[] PreloginReply()
        {
            // VERSION, ENCRYPTION = not supported, INSTOPT, THREADID, MARS, then the terminator.
            byte[][] values = { new byte[] { 0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[4], new byte[] { 0x00 } };
            MemoryStream reply = new MemoryStream();
            int offset = values.Length * 5 + 1;
            for (int i = 0; i < values.Length; i++)
            {
                reply.WriteByte((byte)i);
                reply.WriteByte((byte)(offset >> 8));
                reply.WriteByte((byte)offset);
                reply.WriteByte(0);
                reply.WriteByte((byte)values[i].Length);
                offset += values[i].Length;
            }
            reply.WriteByte(0xFF);
            foreach (byte[] value in values)
            {
                reply.Write(value, 0, value.Length);
            }
            return reply.ToArray();
        }

        static byte[] LoginReply()
        {
            BinaryWriter reply = new BinaryWriter(new MemoryStream());
            reply.Write((byte)0xE3);
            reply.Write((ushort)(3 + Collation.Length));
            reply.Write((byte)7);
            reply.Write((byte)Collation.Length);
            reply.Write(Collation);
            reply.Write((byte)0);
            string name = "TdsStandIn";
            reply.Write((byte)0xAD);
            reply.Write((ushort)(1 + 4 + 1 + name.Length * 2 + 4));
            reply.Write((byte)1);
            reply.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            reply.Write((byte)name.Length);
            reply.Write(Encoding.Unicode.GetBytes(name));
            reply.Write(new byte[] { 0x0F, 0x00, 0x07, 0xD0 });
            WriteDone(reply, 0x00, 0);
            return ((MemoryStream)reply.BaseStream).ToArray();
        }

        static void WriteDone(BinaryWriter reply, ushort status, long rows)
        {
            reply.Write((byte)0xFD);
            reply.Write(status);
            reply.Write((ushort)0);
            reply.Write(rows);
        }

        // RPC: ALL_HEADERS, the procedure name, option flags, then each parameter's name, status, type and value.
        static byte[] Call(MySqlConnection db, byte[] message)
        {
            BinaryReader request = new BinaryReader(new MemoryStream(message));
            request.BaseStream.Position = request.ReadInt32();
            string procedure = Encoding.Unicode.GetString(request.ReadBytes(request.ReadUInt16() * 2));
            request.ReadUInt16();
            List<object> values = new List<object>();
            while (request.BaseStream.Position < message.Length)
            {
                // Parameter names and status flags are skipped and the values are bound by
                // position, unlike SQL Server, which binds named RPC parameters by name and
                // returns output parameters.
                request.ReadBytes(request.ReadByte() * 2);
                request.ReadByte();
                values.Add(ReadValue(request));
            }
            BinaryWriter reply = new BinaryWriter(new MemoryStream());
            try
            {
                if (!Regex.IsMatch(procedure, "^[A-Za-z0-9_.]+$"))
                {
                    throw new ArgumentException("not a procedure name: " + procedure);
                }
                MySqlCommand cmd = new MySqlCommand("CALL " + procedure + "(" + string.Join(", ", values.ConvertAll(v => "?")) + ")", db);
                foreach (object value in values)
                {
                    cmd.Parameters.Add(new MySqlParameter { Value = value });
                }
                using (MySqlDataReader dr = cmd.ExecuteReader())
                {
                    do
                    {
                        WriteResult(reply, dr);
                    } while (dr.NextResult());
                }
                // Only a DONE token ends the reply, where SQL Server also sends the procedure's
                // return status and a DONEPROC.
                WriteDone(reply, 0x00, 0);
            }
            catch (Exception ex)
            {
                WriteError(reply, ex.Message);
                WriteDone(reply, 0x02, 0);
            }
            return ((MemoryStream)reply.BaseStream).ToArray();
        }

        static object ReadValue(BinaryReader request)
        {
            byte type = request.ReadByte();
            if (type == 0xA7 || type == 0xE7)
            {
                request.ReadUInt16();
                request.ReadBytes(5);
                ushort length = request.ReadUInt16();
                if (length == 0xFFFF)
                {
                    return DBNull.Value;
                }
                byte[] text = request.ReadBytes(length);
                return type == 0xA7 ? Encoding.GetEncoding(1252).GetString(text) : Encoding.Unicode.GetString(text);
            }
            request.ReadByte();
            byte size = request.ReadByte();
            if (size == 0)
            {
                return DBNull.Value;
            }
            if (type == 0x6D)
            {
                return size == 8 ? request.ReadDouble() : request.ReadSingle();
            }
            if (type == 0x26)
            {
                return size == 8 ? request.ReadInt64() : size == 4 ? request.ReadInt32() : size == 2 ? request.ReadInt16() : (long)request.ReadByte();
            }
            if (type == 0x6F)
            {
                int days = request.ReadInt32();
                uint ticks = request.ReadUInt32();
                return new DateTime(1900, 1, 1).AddDays(days).AddMilliseconds(ticks * 10.0 / 3.0);
            }
            // Parameter types other than these few are refused, though SQL Server accepts all of
            // its types.
            throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
        }

        // One result set: COLMETADATA (integers as INTN, numbers as FLTN, everything else as NVARCHAR), ROWs, DONE.
        static void WriteResult(BinaryWriter reply, MySqlDataReader dr)
        {
            reply.Write((byte)0x81);
            reply.Write((ushort)dr.FieldCount);
            byte[] kinds = new byte[dr.FieldCount];
            for (int i = 0; i < dr.FieldCount; i++)
            {
                Type type = dr.GetFieldType(i);
                reply.Write((uint)0);
                reply.Write((ushort)0x0001);
                // Decimal columns lose their exact type and dates arrive as text, unlike SQL
                // Server, which sends them as decimal and date types.
                if (type == typeof(int) || type == typeof(short) || type == typeof(sbyte) || type == typeof(byte) || type == typeof(ushort))
                {
                    kinds[i] = 4;
                    reply.Write(new byte[] { 0x26, 4 });
                }
                else if (type == typeof(long) || type == typeof(uint) || type == typeof(ulong))
                {
                    kinds[i] = 8;
                    reply.Write(new byte[] { 0x26, 8 });
                }
                else if (type == typeof(double) || type == typeof(float) || type == typeof(decimal))
                {
                    kinds[i] = 0x6D;
                    reply.Write(new byte[] { 0x6D, 8 });
                }
                else
                {
                    reply.Write((byte)0xE7);
                    reply.Write((ushort)8000);
                    reply.Write(Collation);
                }
                string name = dr.GetName(i);
                reply.Write((byte)name.Length);
                reply.Write(Encoding.Unicode.GetBytes(name));
            }
            long rows = 0;
            while (dr.Read())
            {
                rows++;
                reply.Write((byte)0xD1);
                for (int i = 0; i < dr.FieldCount; i++)
                {
                    object value = dr.GetValue(i);
                    if (kinds[i] == 0)
                    {
                        if (value is DBNull)
                        {
                            reply.Write((ushort)0xFFFF);
                            continue;
                        }
                        string text = value is DateTime d ? d.ToString(d.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss") : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                        // Text longer than 4000 characters is cut short, where SQL Server would
                        // send the whole value.
                        byte[] bytes = Encoding.Unicode.GetBytes(text.Length > 4000 ? text.Substring(0, 4000) : text);
                        reply.Write((ushort)bytes.Length);
                        reply.Write(bytes);
                    }
                    else if (value is DBNull)
                    {
                        reply.Write((byte)0);
                    }
                    else if (kinds[i] == 0x6D)
                    {
                        reply.Write((byte)8);
                        reply.Write(Convert.ToDouble(value));
                    }
                    else if (kinds[i] == 4)
                    {
                        reply.Write((byte)4);
                        reply.Write(Convert.ToInt32(value));
                    }
                    else
                    {
                        reply.Write((byte)8);
                        reply.Write(Convert.ToInt64(value));
                    }
                }
            }
            WriteDone(reply, 0x11, rows);
        }

        static void WriteError(BinaryWriter reply, string text)
        {
            string server = "TdsStandIn";
            reply.Write((byte)0xAA);
            reply.Write((ushort)(4 + 1 + 1 + 2 + text.Length * 2 + 1 + server.Length * 2 + 1 + 4));
            // Every error goes out with the same number, state and severity and carries the
            // MariaDB message, unlike SQL Server, which gives each error its own number and
            // severity.
            reply.Write(50000);
            reply.Write((byte)1);
            reply.Write((byte)16);
            reply.Write((ushort)text.Length);
            reply.Write(Encoding.Unicode.GetBytes(text));
            reply.Write((byte)server.Length);
            reply.Write(Encoding.Unicode.GetBytes(server));
            reply.Write((byte)0);
            reply.Write(0);
        }
    }
}
