/*
 * Reads details of the current Windows session and of the local machine. The WTS helpers query the
 * calling process's own session, marshal the returned native buffer into a string or struct, then
 * release it with WTSFreeMemory. The remaining methods use Environment, DNS and GetSystemMetrics.
 * Every method is static and stands alone, with no shared state or required call order. The three
 * GetRDSSession methods return an empty string when the session query reports failure.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DradeRel
{
    class Win32User
    {
        [DllImport("Wtsapi32.dll")]
        private static extern bool WTSQuerySessionInformation(System.IntPtr hServer, int sessionId, WTS_INFO_CLASS wtsInfoClass, out System.IntPtr ppBuffer, out uint pBytesReturned);

        /// <summary>
        /// Members take implicit values 0 to 16 in declaration order, which must match the native
        /// information class numbers; inserting or reordering entries would make every query ask
        /// for a different field.
        /// </summary>
        enum WTS_INFO_CLASS
        {
            WTSInitialProgram,
            WTSApplicationName,
            WTSWorkingDirectory,
            WTSOEMId,
            WTSSessionId,
            WTSUserName,
            WTSWinStationName,
            WTSDomainName,
            WTSConnectState,
            WTSClientBuildNumber,
            WTSClientName,
            WTSClientDirectory,
            WTSClientProductId,
            WTSClientHardwareId,
            WTSClientAddress,
            WTSClientDisplay,
            WTSClientProtocolType
        }

        private enum ADDRESSFAMILY
        {
            AF_UNSPEC = 0,                    // unspecified
            AF_INET = 2,                    // internetwork: UDP, TCP, etc.
            AF_IPX = 6,                     // IPX protocols: IPX, SPX, etc.
            AF_NETBIOS = 17,                // NetBios-style address
            AF_INET6 = 23,                  // Internetwork Version 6
        }

        /// <summary>
        /// Sequential layout lets PtrToStructure copy the native block as a 4-byte family followed
        /// by 20 address bytes; SizeConst fixes the array length so that copy fills bAddress.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WTS_CLIENT_ADDRESS
        {
            public int AddressFamily;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
            public byte[] bAddress;
        }

        [DllImport("user32.dll")]
        static extern int GetSystemMetrics(int nIndex);
        [DllImport("wtsapi32.dll")]
        static extern void WTSFreeMemory(IntPtr pMemory);

        public static string GetTerminalServerClientNameWTSAPI()
        {
            IntPtr buffer = IntPtr.Zero;
            uint readBytes;
            string ret = "";
            try
            {
                // A zero server handle and session -1 select the local server and the session this
                // process belongs to.
                WTSQuerySessionInformation(System.IntPtr.Zero, -1, WTS_INFO_CLASS.WTSClientName, out buffer, out readBytes);
                ret = Marshal.PtrToStringAnsi(buffer);
            }
            finally
            {
                // Runs even if marshalling throws, so the native buffer is released.
                if (buffer != IntPtr.Zero)
                {
                    WTSFreeMemory(buffer);
                }
                buffer = IntPtr.Zero;
            }
            return ret;
        }

        public static string DisplayLocalMachineName()
        {
            return Environment.MachineName;
        }

        public static string DisplayLocalUserName()
        {
            return Environment.UserName;
        }

        public static string DisplayLocalIPAddress()
        {
            IPHostEntry host;
            string localIP = string.Empty;
            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress Ipaddress in host.AddressList)
            {
                if (Ipaddress.AddressFamily == AddressFamily.InterNetwork)
                {
                    localIP = Convert.ToString(Ipaddress);
                }
            }
            return localIP;
        }

        public static bool IsRDPSession()
        {
            bool isRDP = false;
            // Any positive result means the process runs in a remote desktop session.
            var appType = GetSystemMetrics(0x1000); //#define SM_REMOTESESSION        0x1000
            if (appType>0)
            {
                isRDP = true;
            }
            return isRDP;
        }

        public static string GetRDSSessionType()
        {
            IntPtr server = IntPtr.Zero;
            string sessionDetail = string.Empty;
            IntPtr buffer = IntPtr.Zero;
            uint bytesReturned = 0;
            // The buffer is read and freed only when the query succeeds; otherwise the empty
            // string is returned.
            if (WTSQuerySessionInformation(server, -1, WTS_INFO_CLASS.WTSWinStationName, out buffer, out bytesReturned))
            {
                sessionDetail = Marshal.PtrToStringAnsi(buffer);
                WTSFreeMemory(buffer);
            }
            return sessionDetail;   
        }

        public static string GetRDSSessionIP()
        {
            IntPtr server = IntPtr.Zero;
            IntPtr buffer = IntPtr.Zero;
            uint bytesReturned = 0;
            WTS_CLIENT_ADDRESS objClt = new WTS_CLIENT_ADDRESS();
            string resultValue = string.Empty;
            if (WTSQuerySessionInformation(server, -1, WTS_INFO_CLASS.WTSClientAddress, out buffer, out bytesReturned))
            {
                objClt = (WTS_CLIENT_ADDRESS)Marshal.PtrToStructure(buffer, objClt.GetType());
                // Bytes 2 to 5 are joined as a dotted quad and bytes 0 and 1 are skipped: bAddress
                // 0,0,192,168,1,20 gives 192.168.1.20.
                resultValue = objClt.bAddress[2] + "." + objClt.bAddress[3] + "." + objClt.bAddress[4] + "." + objClt.bAddress[5];
                WTSFreeMemory(buffer);
            }
            return resultValue;
        }

        public static string GetRDSSessionDomainName()
        {
            IntPtr server = IntPtr.Zero;
            string sessionDetail = string.Empty;
            IntPtr buffer = IntPtr.Zero;
            uint bytesReturned = 0;
            if (WTSQuerySessionInformation(server, -1, WTS_INFO_CLASS.WTSDomainName, out buffer, out bytesReturned))
            {
                sessionDetail = Marshal.PtrToStringAnsi(buffer);
                WTSFreeMemory(buffer);
            }
            return sessionDetail;
        }
    }
}
