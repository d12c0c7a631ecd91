// Stand-in for SQL Server: one client connection, spoken in TDS 7.4 (PRELOGIN without
// encryption, LOGIN7, SQL batches, RPC and transaction manager requests).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace SqlServer
{
    class TdsSession
    {
        const byte SqlBatch = 0x01, Rpc = 0x03, Reply = 0x04, Attention = 0x06, TransactionManager = 0x0E, Login7 = 0x10, PreLogin = 0x12;
        const int PacketSize = 4096;
        static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        readonly TcpClient _client;
        readonly Stream _stream;
        readonly Database _database;
        readonly string _login;
        readonly string _password;
        /// <summary>
        /// The open transaction's changes, null when no transaction is open.
        /// </summary>
        Dictionary<string, string> _pending;
        long _transactionId;

        public TdsSession(TcpClient client, Database database, string login, string password)
        {
            _client = client;
            _stream = client.GetStream();
            _database = database;
            _login = login;
            _password = password;
        }

        public void Run()
        {
            try
            {
                byte type;
                byte[] message;
                while ((message = ReadMessage(out type)) != null)
                {
                    MemoryStream reply = new MemoryStream();
                    BinaryWriter w = new BinaryWriter(reply, Encoding.Unicode);
                    bool keep = true;
                    switch (type)
                    {
                        case PreLogin:
                            WritePreLogin(w);
                            break;
                        case Login7:
                            keep = Login(new BinaryReader(new MemoryStream(message), Encoding.Unicode), w);
                            break;
                        case SqlBatch:
                            Batch(Encoding.Unicode.GetString(message, HeadersLength(message), message.Length - HeadersLength(message)), w);
                            break;
                        case Rpc:
                            Call(message, w);
                            break;
                        case TransactionManager:
                            Transaction(message, w);
                            break;
                        case Attention:
                            WriteDone(w, 0xFD, 0x0020, 0, 0);
                            break;
                        // Any other packet type, such as a bulk load request, gets an empty reply
                        // and the connection is closed, whereas SQL Server handles bulk load.
                        default:
                            keep = false;
                            break;
                    }
                    Send(reply.ToArray());
                    if (!keep)
                        break;
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                _client.Close();
            }
        }

        #region Packets
        byte[] ReadMessage(out byte type)
        {
            MemoryStream message = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFully(header, 8))
                    return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadFully(body, body.Length))
                    return null;
                message.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0)
                    return message.ToArray();
            }
        }

        bool ReadFully(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = _stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return false;
                read += n;
            }
            return true;
        }

        void Send(byte[] data)
        {
            int offset = 0;
            byte id = 1;
            do
            {
                int chunk = Math.Min(PacketSize - 8, data.Length - offset);
                int length = chunk + 8;
                byte[] header = { Reply, (byte)(offset + chunk == data.Length ? 1 : 0), (byte)(length >> 8), (byte)length, 0, 0, id++, 0 };
                _stream.Write(header, 0, 8);
                _stream.Write(data, offset, chunk);
                offset += chunk;
            } while (offset < data.Length);
            _stream.Flush();
        }

        /// <summary>
        /// Length of the ALL_HEADERS block that starts batch, RPC and transaction requests.
        /// </summary>
        static int HeadersLength(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }
        #endregion

        #region Login
        void WritePreLogin(BinaryWriter w)
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, THREADID, MARS, then the terminator.
            byte[][] options = { new byte[] { 12, 0, 0, 0, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.Write((byte)i);
                w.Write((byte)(offset >> 8));
                w.Write((byte)offset);
                w.Write((byte)(options[i].Length >> 8));
                w.Write((byte)options[i].Length);
                offset += options[i].Length;
            }
            w.Write((byte)0xFF);
            foreach (byte[] option in options)
                w.Write(option);
        }

        bool Login(BinaryReader r, BinaryWriter w)
        {
            string user = LoginField(r, 40);
            string password = LoginField(r, 44);
            string database = LoginField(r, 68);
            // Only the single login and password given at startup are accepted in this stub,
            // unlike SQL Server, which authenticates any login it has configured.
            if (user != _login || Decode(password) != _password)
            {
                WriteError(w, new SqlError(18456, 14, string.Format("Login failed for user '{0}'.", user)));
                WriteDone(w, 0xFD, 0x0002, 0, 0);
                return false;
            }
            // An empty database name opens the one database served here, where SQL Server would
            // use the login's default database; any other name fails with 4060.
            if (database.Length > 0 && !database.Equals(_database.Name, StringComparison.OrdinalIgnoreCase))
            {
                WriteError(w, new SqlError(4060, 11, string.Format("Cannot open database \"{0}\" requested by the login. The login failed.", database)));
                WriteDone(w, 0xFD, 0x0002, 0, 0);
                return false;
            }
            WriteEnvChange(w, 1, Encoding.Unicode.GetBytes(_database.Name), Encoding.Unicode.GetBytes("master"), true);
            WriteEnvChange(w, 7, Collation, new byte[0], false);
            // LOGINACK: T-SQL, TDS 7.4, program name and version.
            string program = "SqlServer";
            w.Write((byte)0xAD);
            w.Write((ushort)(10 + program.Length * 2));
            w.Write((byte)1);
            w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            w.Write((byte)program.Length);
            w.Write(Encoding.Unicode.GetBytes(program));
            w.Write(new byte[] { 12, 0, 0, 0 });
            WriteEnvChange(w, 4, Encoding.Unicode.GetBytes(PacketSize.ToString()), Encoding.Unicode.GetBytes(PacketSize.ToString()), true);
            WriteDone(w, 0xFD, 0, 0, 0);
            return true;
        }

        static string LoginField(BinaryReader r, int position)
        {
            r.BaseStream.Position = position;
            int offset = r.ReadUInt16();
            int length = r.ReadUInt16();
            r.BaseStream.Position = offset;
            return new string(r.ReadChars(length));
        }

        /// <summary>
        /// LOGIN7 passwords have each byte's nibbles swapped and then XORed with 0xA5.
        /// </summary>
        static string Decode(string password)
        {
            byte[] bytes = Encoding.Unicode.GetBytes(password);
            for (int i = 0; i < bytes.Length; i++)
            {
                int b = bytes[i] ^ 0xA5;
                bytes[i] = (byte)(((b & 0x0F) << 4) | (b >> 4));
            }
            return Encoding.Unicode.GetString(bytes);
        }
        #endregion

        #region Requests
        void Batch(string text, BinaryWriter w)
        {
            try
            {
                ResultSet result = _database.Select(text);
                if (result != null)
                {
                    WriteResult(w, result);
                    WriteDone(w, 0xFD, 0x0010, 0xC1, result.Rows.Length);
                    return;
                }
                // Text that neither Select nor Alter recognises is rejected with error 102 naming
                // its first word, even valid T-SQL that SQL Server would run.
                if (!_database.Alter(text, _pending))
                {
                    string[] words = text.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
                    throw new SqlError(102, 15, string.Format("Incorrect syntax near '{0}'.", words.Length > 0 ? words[0] : text));
                }
                WriteDone(w, 0xFD, 0, 0, 0);
            }
            catch (SqlError error)
            {
                WriteError(w, error);
                WriteDone(w, 0xFD, 0x0002, 0, 0);
            }
        }

        void Call(byte[] message, BinaryWriter w)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
            r.BaseStream.Position = HeadersLength(message);
            int nameLength = r.ReadUInt16();
            string procedure = nameLength == 0xFFFF ? "#" + r.ReadUInt16() : new string(r.ReadChars(nameLength));
            r.ReadUInt16();
            Dictionary<string, string> parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            while (r.BaseStream.Position < message.Length)
            {
                string name = new string(r.ReadChars(r.ReadByte()));
                r.ReadByte();
                parameters[name] = ReadString(r);
            }
            try
            {
                // Only sp_helptext is served over RPC here; any other procedure fails with 2812,
                // whereas SQL Server would execute it if it exists.
                if (!procedure.EndsWith("sp_helptext", StringComparison.OrdinalIgnoreCase))
                    throw new SqlError(2812, 16, string.Format("Could not find stored procedure '{0}'.", procedure));
                string objname;
                parameters.TryGetValue("@objname", out objname);
                ResultSet result = _database.HelpText(objname ?? string.Empty, _pending);
                WriteResult(w, result);
                WriteDone(w, 0xFF, 0x0011, 0xC1, result.Rows.Length);
                WriteReturnStatus(w, 0);
                WriteDone(w, 0xFE, 0, 0xE0, 0);
            }
            catch (SqlError error)
            {
                WriteError(w, error);
                WriteReturnStatus(w, 1);
                WriteDone(w, 0xFE, 0x0002, 0xE0, 0);
            }
        }

        /// <summary>
        /// An nvarchar or varchar parameter value; other types are not sent by this program.
        /// </summary>
        static string ReadString(BinaryReader r)
        {
            byte type = r.ReadByte();
            if (type != 0xE7 && type != 0xA7)
                throw new InvalidDataException("parameter type " + type);
            r.ReadUInt16();
            r.ReadBytes(5);
            int length = r.ReadUInt16();
            if (length == 0xFFFF)
                return null;
            byte[] data = r.ReadBytes(length);
            return type == 0xE7 ? Encoding.Unicode.GetString(data) : Encoding.Default.GetString(data);
        }

        void Transaction(byte[] message, BinaryWriter w)
        {
            int request = BitConverter.ToUInt16(message, HeadersLength(message));
            byte[] descriptor = BitConverter.GetBytes(_transactionId);
            // Only begin (5), commit (7) and rollback (8) change state in this stub; other
            // transaction manager requests, such as a save point, get a bare DONE and do nothing,
            // unlike SQL Server.
            switch (request)
            {
                case 5:
                    _pending = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    descriptor = BitConverter.GetBytes(++_transactionId);
                    WriteEnvChange(w, 8, descriptor, new byte[0], false);
                    break;
                case 7:
                case 8:
                    if (request == 7 && _pending != null)
                        _database.Commit(_pending);
                    _pending = null;
                    WriteEnvChange(w, (byte)(request == 7 ? 9 : 10), new byte[0], descriptor, false);
                    break;
            }
            WriteDone(w, 0xFD, 0, 0, 0);
        }
        #endregion

        #region Tokens
        static void WriteResult(BinaryWriter w, ResultSet result)
        {
            // COLMETADATA: one column, int or nvarchar(4000).
            w.Write((byte)0x81);
            w.Write((ushort)1);
            w.Write((uint)0);
            w.Write((ushort)(result.IsInt ? 0 : 1));
            if (result.IsInt)
                w.Write((byte)0x38);
            else
            {
                w.Write((byte)0xE7);
                w.Write((ushort)8000);
                w.Write(Collation);
            }
            w.Write((byte)result.Column.Length);
            w.Write(Encoding.Unicode.GetBytes(result.Column));
            foreach (object value in result.Rows)
            {
                w.Write((byte)0xD1);
                if (result.IsInt)
                    w.Write((int)value);
                else
                {
                    byte[] data = Encoding.Unicode.GetBytes((string)value);
                    w.Write((ushort)data.Length);
                    w.Write(data);
                }
            }
        }

        static void WriteEnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue, bool unicode)
        {
            // Strings are counted in characters, binary values in bytes.
            int divisor = unicode ? 2 : 1;
            w.Write((byte)0xE3);
            w.Write((ushort)(3 + newValue.Length + oldValue.Length));
            w.Write(type);
            w.Write((byte)(newValue.Length / divisor));
            w.Write(newValue);
            w.Write((byte)(oldValue.Length / divisor));
            w.Write(oldValue);
        }

        static void WriteError(BinaryWriter w, SqlError error)
        {
            string server = "SqlServer";
            w.Write((byte)0xAA);
            w.Write((ushort)(4 + 1 + 1 + 2 + error.Message.Length * 2 + 1 + server.Length * 2 + 1 + 4));
            w.Write(error.Number);
            w.Write((byte)1);
            w.Write(error.Class);
            w.Write((ushort)error.Message.Length);
            w.Write(Encoding.Unicode.GetBytes(error.Message));
            w.Write((byte)server.Length);
            w.Write(Encoding.Unicode.GetBytes(server));
            w.Write((byte)0);
            w.Write(1);
        }

        static void WriteReturnStatus(BinaryWriter w, int status)
        {
            w.Write((byte)0x79);
            w.Write(status);
        }

        static void WriteDone(BinaryWriter w, byte token, ushort status, ushort command, long rows)
        {
            w.Write(token);
            w.Write(status);
            w.Write(command);
            w.Write(rows);
        }
        #endregion
    }
}
