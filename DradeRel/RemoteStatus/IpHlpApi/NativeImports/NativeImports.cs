using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace RemoteStatus.IpHlpApi.NativeImports
{
    /// <summary>
    /// Remote Desktop Services session queries.
    /// </summary>
    public static class Wtsapi32IDllImports
    {
        /// <summary>
        /// A zero handle names the server this code runs on, so session queries look at the local
        /// machine.
        /// </summary>
        public static readonly IntPtr WTS_CURRENT_SERVER_HANDLE = IntPtr.Zero;
        /// <summary>WTS_INFO_CLASS.WTSUserName.</summary>
        public const int WTS_UserName = 5;

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error read the failure code after a false return.
        /// </summary>
        [DllImport("Wtsapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool WTSQuerySessionInformationW(IntPtr hServer, int sessionId, int wtsInfoClass, out IntPtr ppBuffer, out IntPtr pBytesReturned);

        /// <summary>
        /// Buffers from WTSQuerySessionInformationW are released through this call, not through the
        /// Marshal free methods.
        /// </summary>
        [DllImport("Wtsapi32.dll")]
        public static extern void WTSFreeMemory(IntPtr pMemory);
    }

    /// <summary>
    /// Window enumeration of a thread.
    /// </summary>
    public static class User32DllImports
    {
        /// <summary>
        /// Returning false from the callback stops the enumeration early.
        /// </summary>
        public delegate bool EnumThreadDelegate(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool EnumThreadWindows(int dwThreadId, EnumThreadDelegate lpfn, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(int hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetWindowText(int hWnd, StringBuilder lpString, int nMaxCount);
    }

    public static class Kernel32DllImports
    {
        /// <summary>
        /// The system's message for a Win32 error code (FormatMessage, through Win32Exception).
        /// </summary>
        public static string GetFormatedMessage(int errorCode)
        {
            return new Win32Exception(errorCode).Message;
        }
    }
}
