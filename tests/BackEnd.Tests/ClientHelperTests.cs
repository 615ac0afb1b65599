using DradeRel.HelperClasses.ProxyHelpers;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// What the tray program tells about the client: user and machine, processes and VPN adapters.
    /// Windows-only calls answer through their error path while the server goes on.
    /// </summary>
    public class ClientHelperTests
    {
        [Fact]
        public void UserRoutes_NameThisMachine_AndWindowsOnlyOnesAnswerTheirError()
        {
            using (TrayProgram program = new TrayProgram())
            {
                program.WaitForStatus();
                Assert.Equal("\"" + Environment.MachineName + "\"", TrayProgram.Get(1234, "/DisplayLocalMachineName"));
                Assert.Equal("\"" + Environment.UserName + "\"", TrayProgram.Get(1234, "/DisplayLocalUserName"));
                Assert.Matches("^\"\\d+\\.\\d+\\.\\d+\\.\\d+\"$", TrayProgram.Get(1234, "/DisplayLocalIPAddress"));
                Assert.Equal("500", TrayProgram.Get(1234, "/IsRDPSession"));
                Assert.Equal("500", TrayProgram.Get(1234, "/GetRDSSessionIP"));
                Assert.Contains("version", TrayProgram.Get(1234, "/getstatus"));
            }
        }

        [Fact]
        public void ProcessRoutes_NameAProcessThatRuns_AndTheConnectionTableAnswersItsError()
        {
            using (Process sleeper = Process.Start(new ProcessStartInfo("sleep", "60") { UseShellExecute = false }))
            using (TrayProgram program = new TrayProgram())
            {
                program.WaitForStatus();
                Assert.Contains(" sleep ", " " + TrayProgram.Get(1234, "/GetAllProcessesRunning").Trim('"').Replace(" - ", "  ") + " ");
                Assert.Equal("[]", TrayProgram.Get(1234, "/GetProcessRunningStatus?processes=nosuchprocess,another"));
                Assert.Equal("false", TrayProgram.Get(1234, "/isChildWindowOpen?parentProcessName=nosuchprocess&childWindowName=x"));
                Assert.Equal("500", TrayProgram.Get(1234, "/GetProcessConnectionProperties?processes=sleep"));
                Assert.StartsWith("[", TrayProgram.Get(1234, "/GetVpnStatusByAdapter"));
                sleeper.Kill();
            }
        }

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
            MethodInfo classify = typeof(VpnInterfaceInfo).GetMethod("GetVpnInterfacesInfo", BindingFlags.NonPublic | BindingFlags.Instance);
            List<VpnInterfaceView> vpns = (List<VpnInterfaceView>)classify.Invoke(new VpnInterfaceInfo(), new object[] { adapters });

            Assert.Equal(new[] { "wg0", "ppp0", "eth1", "tap0" }, vpns.Select(v => v.interfaceName));
            Assert.Equal(new[] { "High", "Medium", "Medium", "Low" }, vpns.Select(v => v.accuracy));
            Assert.Equal("Corporate VPN adapter", vpns[2].interfaceDescription);
        }
    }
}
