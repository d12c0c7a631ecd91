// Stand-in for SQL Server (not the real server): it listens on loopback, speaks TDS as the
// managed System.Data.SqlClient does, and serves one database loaded from a folder of object
// scripts. It answers only the statements SqlConverter sends. Nothing is written back to the folder.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServer
{
    class Program
    {
        /// <summary>
        /// SqlServer.exe FOLDER DATABASE LOGIN PASSWORD [PORT]
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: SqlServer.exe FOLDER DATABASE LOGIN PASSWORD [PORT]");
                return 2;
            }
            int port = args.Length > 4 ? int.Parse(args[4]) : 1433;
            Database database = new Database(args[1], args[0]);
            Console.WriteLine("SqlServer stand-in: database {0} ({1} objects) on 127.0.0.1:{2}", database.Name, database.Count, port);

            Listen(IPAddress.Loopback, port, database, args[2], args[3], true);
            Listen(IPAddress.IPv6Loopback, port, database, args[2], args[3], false);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        static void Listen(IPAddress address, int port, Database database, string login, string password, bool required)
        {
            TcpListener listener = new TcpListener(address, port);
            try
            {
                listener.Start();
            }
            catch (SocketException)
            {
                // ::1 is optional: a machine without IPv6 serves 127.0.0.1 alone.
                if (required)
                    throw;
                return;
            }
            Thread thread = new Thread(delegate()
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    TdsSession session = new TdsSession(client, database, login, password);
                    new Thread(session.Run) { IsBackground = true }.Start();
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
