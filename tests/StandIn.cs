/*
 * Serves as the xUnit class fixture, running the Python SQL Server stub loaded with message.sql on
 * the port named in SQLHelper.Conn. SiteTests also uses its Start and WaitFor.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Message.DBUtility;

namespace Message.Tests
{
    /// <summary>
    /// Starts stubs/sqlserver.py with the real schema on the port of the connection string, and stops it after.
    /// </summary>
    public class StandIn : IDisposable
    {
        /// <summary>
        /// Four levels above the test output folder; relative paths given to Start resolve from
        /// here.
        /// </summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        private readonly Process server;

        public StandIn()
        {
            string port = new SqlConnectionStringBuilder(SQLHelper.Conn).DataSource.Split(',')[1];
            server = Start("python3", "stubs/sqlserver.py Message.SQLServerDAL/message.sql " + port);
            WaitFor(int.Parse(port));
        }

        public static Process Start(string program, string arguments)
        {
            return Process.Start(new ProcessStartInfo(program, arguments) { WorkingDirectory = Root, UseShellExecute = false });
        }

        public static void WaitFor(int port)
        {
            // Retries a refused connection every 100 ms; once tries reaches 600, about a minute,
            // the filter stops catching and the error escapes.
            for (int tries = 0; ; tries++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    return;
                }
                catch (SocketException) when (tries < 600)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            server.Kill();
        }
    }
}
