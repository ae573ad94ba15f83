using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace CREAMMailInterop.UnitTest
{
    /// <summary>
    /// A real SMTP server on loopback for the test's lifetime: Debian's aiosmtpd, keeping each message it receives in a maildir.
    /// </summary>
    class SmtpServer : IDisposable
    {
        private readonly Process _server;
        private readonly string _mailDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public SmtpServer(int port)
        {
            // The Mailbox handler keeps each received message as a file under _mailDir.
            _server = Process.Start(new ProcessStartInfo("/usr/bin/aiosmtpd",
                string.Format("-n -l 127.0.0.1:{0} -c aiosmtpd.handlers.Mailbox {1}", port, _mailDir)) { UseShellExecute = false });
            // Connecting is tried up to 100 times, 100 ms apart, so the wait is about 10 s. Each
            // probe connection is closed at once.
            for (int attempt = 0; attempt < 100; attempt++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            // The process is killed here, because the caller's using never gets an object to
            // dispose.
            Dispose();
            throw new InvalidOperationException("aiosmtpd did not start on port " + port);
        }

        /// <summary>
        /// The messages received so far, as text
        /// </summary>
        public string[] Messages()
        {
            // The maildir places delivered messages in its "new" folder.
            return Directory.GetFiles(Path.Combine(_mailDir, "new")).Select(File.ReadAllText).ToArray();
        }

        public void Dispose()
        {
            // Waiting for exit frees the port before the next test binds it.
            _server.Kill();
            _server.WaitForExit();
            if (Directory.Exists(_mailDir)) Directory.Delete(_mailDir, true);
        }
    }
}
