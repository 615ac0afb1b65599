using Newtonsoft.Json.Linq;
using System;
using System.Net;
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
                Assert.Equal("-1", TrayProgram.Get(1234, "/midmarkreportstatus?rptId=-1"));
                Assert.Equal("-1", (string)JObject.Parse(TrayProgram.Get(1234, "/getstatus"))["methodStatus"]);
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
                System.Threading.Thread.Sleep(500);
                Assert.Throws<WebException>(() => TrayProgram.Get(1234, "/getstatus"));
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
                Assert.DoesNotContain("UNHANDLED EXCEPTION", System.IO.File.ReadAllText(System.IO.Path.Combine(program.DataFolder, "output.txt")));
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
