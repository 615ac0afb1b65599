/*
 * Reports whether a file passes Windows Authenticode verification by calling WinVerifyTrust from
 * Wintrust.dll. The private overload builds a WINTRUST_FILE_INFO for the path, wraps it in
 * WINTRUST_DATA, copies the policy GUID and that data into HGlobal blocks and passes their
 * pointers. IsTrusted turns the returned code into text, and the file-info struct frees its
 * optional subject GUID block on Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace RemoteStatus.IpHlpApi
{
    public static class AuthenticodeTools
    {
        [DllImport("Wintrust.dll", PreserveSig = true, SetLastError = false)]
        private static extern uint WinVerifyTrust(IntPtr hWnd, IntPtr pgActionID, IntPtr pWinTrustData);

        /// <summary>
        /// Returns the raw WinVerifyTrust code, where 0 means the file verified; the GUID block,
        /// the data block and the file info they refer to all stay within the same using scope.
        /// </summary>
        private static uint WinVerifyTrust(string fileName)
        {
            Guid wvtPolicyGUID = new Guid("{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}");

            uint result = 0;
            using (WINTRUST_FILE_INFO fileInfo = new WINTRUST_FILE_INFO(fileName, Guid.Empty))
            using (UnmanagedPointer guidPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid))), AllocMethod.HGlobal))
            using (UnmanagedPointer wvtDataPtr = new UnmanagedPointer(Marshal.AllocHGlobal(Marshal.SizeOf(typeof(WINTRUST_DATA))), AllocMethod.HGlobal))
            {

                WINTRUST_DATA wvtData = new WINTRUST_DATA(fileInfo);
                IntPtr pGuid = (IntPtr)guidPtr;
                IntPtr pWvtData = (IntPtr)wvtDataPtr;
                Marshal.StructureToPtr(wvtPolicyGUID, pGuid, true);
                Marshal.StructureToPtr(wvtData, pWvtData, true);
                // No window handle is passed.
                result = WinVerifyTrust(IntPtr.Zero, pGuid, pWvtData);
            }
            return result;
        }

        public static string IsTrusted(string fileName)
        {
            // Any nonzero code, including failures to open or read the file, reads as Not Signed.
            if (WinVerifyTrust(fileName) == 0)
            {
                return "Signed";
            }
            else
                return "Not Signed";
        }
    }

    /// <summary>
    /// Sequential layout with Unicode strings, so fields marshal in declared order and the path
    /// goes as a wide-string pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct WINTRUST_FILE_INFO : IDisposable
    {
        public UInt32 cbStruct;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string pcwszFilePath;
        public IntPtr hFile;
        public IntPtr pgKnownSubject;

        public WINTRUST_FILE_INFO(string fileName, Guid subject)
        {
            // cbStruct carries the marshalled size of this struct.
            cbStruct = (uint)Marshal.SizeOf(typeof(WINTRUST_FILE_INFO));
            pcwszFilePath = fileName;
            // A subject GUID is copied to unmanaged memory only when one is given;
            // WinVerifyTrust(string) passes Guid.Empty, leaving the pointer zero.
            if (subject != Guid.Empty)
            {
#pragma warning disable 618
                pgKnownSubject = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(Guid)));
                Marshal.StructureToPtr(subject, pgKnownSubject, true);
#pragma warning restore 618
            }
            else
            {
                pgKnownSubject = IntPtr.Zero;
            }
            hFile = IntPtr.Zero;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            // Frees the subject block only when one was allocated, so a zero pointer is skipped.
            if (pgKnownSubject != IntPtr.Zero)
            {
                Marshal.DestroyStructure(this.pgKnownSubject, typeof(Guid));
                Marshal.FreeHGlobal(this.pgKnownSubject);
            }
        }
    }
}
