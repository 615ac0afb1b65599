using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Runtime.InteropServices;
using RemoteStatus.IpHlpApi.Enum;
using RemoteStatus.IpHlpApi.Model;
using RemoteStatus.IpHlpApi.Types;

namespace RemoteStatus.IpHlpApi.NativeImports
{
    /// <summary>
    /// The machine's IPv4 TCP and UDP endpoints with their owning processes, from iphlpapi.
    /// </summary>
    public static class IPHlpAPI32Wrapper
    {
        /// <summary>
        /// AF_INET selects IPv4 only, so IPv6 endpoints are not listed.
        /// </summary>
        private const int AF_INET = 2;
        private const int TCP_TABLE_OWNER_PID_ALL = 5;
        private const int UDP_TABLE_OWNER_PID = 1;
        /// <summary>
        /// Indexed by the native TCP state value, 1 to 12, with index 0 unused. A state outside
        /// that range would throw IndexOutOfRangeException.
        /// </summary>
        private static readonly string[] tcpStates = { "", "CLOSED", "LISTEN", "SYN_SENT", "SYN_RCVD", "ESTABLISHED", "FIN_WAIT1", "FIN_WAIT2", "CLOSE_WAIT", "CLOSING", "LAST_ACK", "TIME_WAIT", "DELETE_TCB" };

        private delegate int TableReader(IntPtr table, ref int size, bool sort, int ipVersion, int tableClass, int reserved);

        [DllImport("iphlpapi.dll", SetLastError = true)]
        private static extern int GetExtendedTcpTable(IntPtr pTcpTable, ref int dwOutBufLen, bool sort, int ipVersion, int tblClass, int reserved);

        [DllImport("iphlpapi.dll", SetLastError = true)]
        private static extern int GetExtendedUdpTable(IntPtr pUdpTable, ref int dwOutBufLen, bool sort, int ipVersion, int tblClass, int reserved);

        /// <summary>
        /// Field order and 32-bit widths must match the native row. Ports are stored as DWORDs, and
        /// only their low two bytes are used.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct MIB_TCPROW_OWNER_PID
        {
            public uint state;
            public uint localAddr;
            public uint localPort;
            public uint remoteAddr;
            public uint remotePort;
            public int owningPid;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MIB_UDPROW_OWNER_PID
        {
            public uint localAddr;
            public uint localPort;
            public int owningPid;
        }

        public static void FillConnections(List<ProcessConnectionModel> connections)
        {
            foreach (MIB_TCPROW_OWNER_PID row in ReadTable<MIB_TCPROW_OWNER_PID>(GetExtendedTcpTable, TCP_TABLE_OWNER_PID_ALL))
                connections.Add(Connection(row.owningPid, ConnectionType.Tcp, tcpStates[row.state], Endpoint(row.localAddr, row.localPort), Endpoint(row.remoteAddr, row.remotePort)));
            foreach (MIB_UDPROW_OWNER_PID row in ReadTable<MIB_UDPROW_OWNER_PID>(GetExtendedUdpTable, UDP_TABLE_OWNER_PID))
                connections.Add(Connection(row.owningPid, ConnectionType.Udp, "", Endpoint(row.localAddr, row.localPort), "*:*"));
        }

        /// <summary>Reads a table: a row count followed by the rows.</summary>
        private static List<T> ReadTable<T>(TableReader read, int tableClass)
        {
            int size = 0;
            // This first call passes no buffer and only reports the size it needs, so its result
            // code is ignored.
            read(IntPtr.Zero, ref size, true, AF_INET, tableClass, 0);
            IntPtr table = Marshal.AllocHGlobal(size);
            try
            {
                // If the table grows between the two calls, this call fails for lack of buffer
                // space and throws IpHlpApiException.
                int result = read(table, ref size, true, AF_INET, tableClass, 0);
                if (result != 0)
                    throw new IpHlpApiException(result);
                List<T> rows = new List<T>();
                // Rows start after the 4-byte entry count. Every field is 4 bytes, so the rows
                // have no padding and SizeOf is the exact stride.
                IntPtr row = table + 4;
                for (int i = Marshal.ReadInt32(table); i > 0; i--, row += Marshal.SizeOf(typeof(T)))
                    rows.Add((T)Marshal.PtrToStructure(row, typeof(T)));
                return rows;
            }
            finally
            {
                Marshal.FreeHGlobal(table);
            }
        }

        /// <summary>"address:port"; the port is in network byte order in the low two bytes.</summary>
        private static string Endpoint(uint address, uint port)
        {
            // Swaps the two port bytes. Example: a stored 0x5000 gives 0x0050, which is port 80.
            return new IPAddress(address) + ":" + (((port & 0xFF) << 8) | ((port >> 8) & 0xFF));
        }

        private static ProcessConnectionModel Connection(int processId, ConnectionType kind, string state, string local, string remote)
        {
            ProcessConnectionModel connection = new ProcessConnectionModel { ProcessId = processId, Kind = kind, State = state, LocalAddress = local, RemoteAddress = remote, ProcessName = "" };
            // The process may have exited or may deny access. ProcessName is set before MainModule
            // is read, so a failure on the path keeps the name.
            try
            {
                Process process = Process.GetProcessById(processId);
                connection.ProcessName = process.ProcessName;
                connection.ProcessPath = process.MainModule.FileName;
            }
            catch (Exception)
            {
            }
            return connection;
        }
    }
}
