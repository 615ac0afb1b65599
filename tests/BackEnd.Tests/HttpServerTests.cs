using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The routes of the tray program's HTTPS server, reached through the program as Main starts it.
    /// </summary>
    public class HttpServerTests
    {
        [Fact]
        public void GetStatus_AnswersTheClientStatusAsJson()
        {
            using (TrayProgram program = new TrayProgram())
            {
                // WaitForStatus returns the body of /getstatus once the server answers.
                JObject status = JObject.Parse(program.WaitForStatus());
                Assert.Equal("6.5", (string)status["version"]);
                Assert.Equal("4.1", (string)status["packageVersion"]);
                Assert.Equal("1234", (string)status["port"]);
            }
        }

        [Fact]
        public void MidmarkReportStatus_IsShownByGetStatus_AndUnknownPathsAre404()
        {
            using (TrayProgram program = new TrayProgram())
            {
                program.WaitForStatus();
                // This must run before /getstatus, which reports the last value set here as
                // methodStatus.
                Assert.Equal("-1", TrayProgram.Get(1234, "/midmarkreportstatus?rptId=-1"));
                Assert.Equal("-1", (string)JObject.Parse(TrayProgram.Get(1234, "/getstatus"))["methodStatus"]);
                // An unknown path answers with the text "404" rather than failing the request.
                Assert.Equal("404", TrayProgram.Get(1234, "/nosuchjob"));
            }
        }

        [Fact]
        public void StopMe_AnswersThenStopsListening_WhileTheProgramRuns()
        {
            using (TrayProgram program = new TrayProgram())
            {
                program.WaitForStatus();
                Assert.Equal("Stopped", TrayProgram.Get(1234, "/StopMe"));
                // The listener needs a moment to close before the next request is refused.
                System.Threading.Thread.Sleep(500);
                Assert.Throws<WebException>(() => TrayProgram.Get(1234, "/getstatus"));
                // StopMe stops only the listener; the process keeps running.
                Assert.False(program.Process.HasExited);
            }
        }

        [Fact]
        public void KillMe_AnswersThenEndsTheProgram()
        {
            using (TrayProgram program = new TrayProgram())
            {
                program.WaitForStatus();
                Assert.Equal("Killed", TrayProgram.Get(1234, "/KillMe"));
                Assert.True(program.Process.WaitForExit(10000));
                Assert.Equal(0, program.Process.ExitCode);
                // output.txt is where the program's unhandled exceptions would show up.
                Assert.DoesNotContain("UNHANDLED EXCEPTION", System.IO.File.ReadAllText(System.IO.Path.Combine(program.DataFolder, "output.txt")));
            }
        }

        /// <summary>With every port of its list taken, the server gives up instead of looping.</summary>
        [Fact]
        public void AllPortsTaken_TheServerStopsTrying()
        {
            System.Collections.Generic.List<TcpListener> taken = new System.Collections.Generic.List<TcpListener>();
            // These are every port of the server's list, so none is left for it.
            foreach (int port in new[] { 1234, 8080, 8001, 8002, 8003, 8004 })
            {
                TcpListener other = new TcpListener(IPAddress.Loopback, port);
                other.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                other.Start();
                taken.Add(other);
                // Its callers are answered by a closed connection.
                new Thread(() => { try { while (true) other.AcceptTcpClient().Close(); } catch (Exception) { } }) { IsBackground = true }.Start();
            }
            try
            {
                using (TrayProgram program = new TrayProgram())
                {
                    string log = Path.Combine(program.DataFolder, "ClientConfiguration", "UserLogFile.txt");
                    // Waits up to 30 s (300 × 100 ms) for the program to log that it is starting.
                    for (int i = 0; i < 300 && !(File.Exists(log) && File.ReadAllText(log).Contains("Starting...")); i++)
                        Thread.Sleep(100);
                    // The extra 2 s give the server time to try every port before the log is
                    // checked.
                    Thread.Sleep(2000);
                    Assert.DoesNotContain("Listener is Active", File.ReadAllText(log));
                    // Giving up on the ports must not end the program.
                    Assert.False(program.Process.HasExited);
                }
            }
            finally
            {
                // The ports are released even when an assert fails, so later tests can bind them.
                taken.ForEach(other => other.Stop());
            }
        }

        [Fact]
        public void SecondStart_TakesOverFromTheFirst()
        {
            using (TrayProgram first = new TrayProgram())
            {
                first.WaitForStatus();
                using (TrayProgram second = new TrayProgram())
                {
                    // Starting a second copy must make the first one exit within 30 s.
                    Assert.True(first.Process.WaitForExit(30000));
                    // The port the first one held may not be free yet: HttpServer then takes the
                    // next port of its list, where callers look for it.
                    JObject status = JObject.Parse(second.WaitForStatus(1234, 8080, 8001, 8002, 8003, 8004));
                    Assert.Contains((string)status["port"], new[] { "1234", "8080", "8001", "8002", "8003", "8004" });
                }
            }
        }
    }
}
