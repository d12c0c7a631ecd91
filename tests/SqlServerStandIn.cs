/*
 * Starts a database server executable under mono on a free loopback port, then retries a TCP
 * connect until the server accepts, so tests get a live Port and a matching ConnectionString.
 * Dispose kills the process and waits for it to exit.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Tests
{
    /// <summary>
    /// Starts stubs/SqlServer with the sample database on a free loopback port, and ends it.
    /// </summary>
    public class SqlServerStandIn : IDisposable
    {
        readonly Process _process;
        public readonly int Port;

        public SqlServerStandIn()
        {
            // Binding port 0 makes the OS choose an unused port. The listener is stopped before
            // the child starts so that the child can bind that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            _process = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\" SYVALOR SYVALOR YOUR_PASSWORD {2}", Path.Combine(folder, "SqlServer.exe"), Path.Combine(folder, "SYVALOR"), Port)) { UseShellExecute = false, RedirectStandardOutput = true });
            // There are up to 100 attempts 100 ms apart, giving about ten seconds. A refused
            // connect throws SocketException and waits, and the first accepted connect ends the
            // constructor.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", Port).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException("SqlServer stand-in did not start");
        }

        public string ConnectionString
        {
            // Built from the same Port in the host,port form, so it always targets the process
            // started above.
            get { return string.Format("Data Source=127.0.0.1,{0};User ID=SYVALOR;Password=YOUR_PASSWORD;Initial Catalog=SYVALOR", Port); }
        }

        public void Dispose()
        {
            _process.Kill();
            _process.WaitForExit();
        }
    }
}
