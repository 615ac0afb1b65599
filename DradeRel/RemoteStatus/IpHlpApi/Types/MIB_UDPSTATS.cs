/*
 * Mirrors the UDP statistics structure as five sequential 32-bit counters, and lists UDP table
 * classes numbered 0 to 2.
 */
using System.Runtime.InteropServices;
namespace RemoteStatus.IpHlpApi.Types
{
    [StructLayout(LayoutKind.Sequential)]
    internal struct MIB_UDPSTATS
    {
        public int dwInDatagrams;

        public int dwNoPorts;

        public int dwInErrors;

        public int dwOutDatagrams;

        public int dwNumAddrs;
    }
    internal enum UDP_TABLE_CLASS
    {
        UDP_TABLE_BASIC,
        UDP_TABLE_OWNER_PID,
        UDP_TABLE_OWNER_MODULE
    }
}
