using DradeRel.HelperClasses.ProxyHelpers;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// What the tray program tells about the client: user, machine and session, processes and VPN
    /// adapters.
    /// </summary>
    public class ClientHelperTests
    {
        [Fact]
        public void UserAndSessionRoutes_NameThisMachine_AndItsConsoleSession()
        {
            // The tray program is queried on port 1234 only after it answers its status, so a slow
            // start does not fail the asserts.
            using (TrayProgram program = new TrayProgram())
            {
                program.WaitForStatus();
                // String answers come as JSON, quoted, while the boolean answers below are bare.
                Assert.Equal("\"" + Environment.MachineName + "\"", TrayProgram.Get(1234, "/DisplayLocalMachineName"));
                Assert.Equal("\"" + Environment.UserName + "\"", TrayProgram.Get(1234, "/DisplayLocalUserName"));
                Assert.Matches("^\"\\d+\\.\\d+\\.\\d+\\.\\d+\"$", TrayProgram.Get(1234, "/DisplayLocalIPAddress"));
                Assert.Equal("false", TrayProgram.Get(1234, "/IsRDPSession"));
                Assert.Equal("\"Console\"", TrayProgram.Get(1234, "/GetRDSSessionType"));
                Assert.Equal("\"0.0.0.0\"", TrayProgram.Get(1234, "/GetRDSSessionIP"));
                Assert.Equal("\"" + Environment.MachineName + "\"", TrayProgram.Get(1234, "/GetRDSSessionDomainName"));
                Assert.Equal("\"" + Environment.MachineName + "\"", TrayProgram.Get(1234, "/GetTerminalServerClientNameWTSAPI"));
            }
        }

        /// <summary>
        /// The process routes find what the test itself runs: a process with its owner, a connection
        /// it holds open to a port it listens on, and a window it shows.
        /// </summary>
        [Fact]
        public void ProcessRoutes_FindTheTestsProcessItsConnectionAndItsWindow()
        {
            Process self = Process.GetCurrentProcess();
            // Mono names another Mono process after its runtime's file (/proc/<id>/exe).
            Process readlink = Process.Start(new ProcessStartInfo("readlink", "-f /proc/" + self.Id + "/exe") { UseShellExecute = false, RedirectStandardOutput = true });
            // The runtime file's name without its extension is the process name the routes are
            // asked for below.
            string name = System.IO.Path.GetFileNameWithoutExtension(readlink.StandardOutput.ReadToEnd().Trim());
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // A fresh GUID in the title means only this test's window can match.
            string title = "Window " + Guid.NewGuid().ToString("N");
            // The sleep process outlives the asserts and is killed at the end, so the routes see
            // it running.
            using (Process sleeper = Process.Start(new ProcessStartInfo("sleep", "60") { UseShellExecute = false }))
            using (TcpClient client = new TcpClient("127.0.0.1", port))
            using (TcpClient accepted = listener.AcceptTcpClient())
            using (Form window = new Form { Text = title })
            using (TrayProgram program = new TrayProgram())
            {
                window.Show();
                // Lets the form be created and shown before the window route looks for it.
                Application.DoEvents();
                program.WaitForStatus();
                // The list is one quoted string joined by " - ". Padding every name with spaces
                // lets " sleep " match only a whole name, not one that merely starts with it.
                Assert.Contains(" sleep ", " " + TrayProgram.Get(1234, "/GetAllProcessesRunning").Trim('"').Replace(" - ", "  ") + " ");
                // Single on the sleeper's id: exactly one entry must be this process, and the
                // unknown name must add none for it.
                JToken running = JArray.Parse(TrayProgram.Get(1234, "/GetProcessRunningStatus?processes=sleep,nosuchprocess")).Single(p => (int)p["ProcessId"] == sleeper.Id);
                Assert.True((bool)running["IsRunning"]);
                Assert.Equal(Environment.MachineName + "\\" + Environment.UserName, (string)running["Owner"]);

                JArray connections = JArray.Parse(TrayProgram.Get(1234, "/GetProcessConnectionProperties?processes=" + name));
                Assert.Contains(connections, c => (int)c["ProcessId"] == self.Id && (string)c["LocalAddress"] == "127.0.0.1:" + port && (string)c["State"] == "ESTABLISHED");

                Assert.Equal("true", TrayProgram.Get(1234, "/isChildWindowOpen?parentProcessName=" + name + "&childWindowName=" + Uri.EscapeDataString(title)));
                Assert.Equal("false", TrayProgram.Get(1234, "/isChildWindowOpen?parentProcessName=" + name + "&childWindowName=nosuchwindow"));
                Assert.StartsWith("[", TrayProgram.Get(1234, "/GetVpnStatusByAdapter"));
                sleeper.Kill();
            }
            listener.Stop();
        }

        /// <summary>
        /// Only name, description, type and status are given, and the status is always Up.
        /// </summary>
        private class Adapter : NetworkInterface
        {
            private readonly string name, description;
            private readonly NetworkInterfaceType type;
            public Adapter(string name, string description, NetworkInterfaceType type) { this.name = name; this.description = description; this.type = type; }
            public override string Name { get { return name; } }
            public override string Description { get { return description; } }
            public override NetworkInterfaceType NetworkInterfaceType { get { return type; } }
            public override OperationalStatus OperationalStatus { get { return OperationalStatus.Up; } }
        }

        [Fact]
        public void VpnAdapters_AreClassifiedByTypeAndDescription()
        {
            List<NetworkInterface> adapters = new List<NetworkInterface>
            {
                new Adapter("wg0", "WireGuard tunnel", (NetworkInterfaceType)53),
                new Adapter("ppp0", "Dial-up", NetworkInterfaceType.Ppp),
                new Adapter("eth1", "Corporate VPN adapter", NetworkInterfaceType.Ethernet),
                new Adapter("tap0", "TAP-Windows Adapter", NetworkInterfaceType.Wireless80211),
                new Adapter("eth0", "Intel Ethernet", NetworkInterfaceType.Ethernet),
            };
            // The method is non-public and is reached by name, so renaming it leaves classify null
            // and Invoke throws.
            MethodInfo classify = typeof(VpnInterfaceInfo).GetMethod("GetVpnInterfacesInfo", BindingFlags.NonPublic | BindingFlags.Instance);
            List<VpnInterfaceView> vpns = (List<VpnInterfaceView>)classify.Invoke(new VpnInterfaceInfo(), new object[] { adapters });

            // Input order is kept, and the plain Ethernet adapter eth0 is left out.
            Assert.Equal(new[] { "wg0", "ppp0", "eth1", "tap0" }, vpns.Select(v => v.interfaceName));
            Assert.Equal(new[] { "High", "Medium", "Medium", "Low" }, vpns.Select(v => v.accuracy));
            Assert.Equal("Corporate VPN adapter", vpns[2].interfaceDescription);
        }
    }
}
