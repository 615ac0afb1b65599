using System;
using System.Runtime.InteropServices;

namespace DradeRel
{
    /// <summary>
    /// File operations of the Windows shell.
    /// </summary>
    public static class FileOperationAPIWrapper
    {
        /// <summary>
        /// These values go straight into SHFILEOPSTRUCT: FO_DELETE is wFunc, and the FOF_ flags are
        /// OR-ed into fFlags.
        /// </summary>
        private const int FO_DELETE = 0x0003;
        private const short FOF_SILENT = 0x0004;
        private const short FOF_NOCONFIRMATION = 0x0010;
        private const short FOF_ALLOWUNDO = 0x0040;
        private const short FOF_NOERRORUI = 0x0400;

        /// <summary>
        /// The CharSet must match the DllImport's so the strings marshal in the width
        /// SHFileOperation expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct SHFILEOPSTRUCT
        {
            public IntPtr hwnd;
            public int wFunc;
            public string pFrom;
            public string pTo;
            public short fFlags;
            public bool fAnyOperationsAborted;
            public IntPtr hNameMappings;
            public string lpszProgressTitle;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern int SHFileOperation(ref SHFILEOPSTRUCT FileOp);

        /// <summary>
        /// Moves the file to the recycle bin without asking; false when the shell could not.
        /// </summary>
        public static bool MoveToRecycleBin(string path)
        {
            // pFrom is a list of paths ended by an empty entry, so the two appended NULs end the
            // list after this one path.
            SHFILEOPSTRUCT operation = new SHFILEOPSTRUCT
            {
                wFunc = FO_DELETE,
                pFrom = path + '\0' + '\0',
                fFlags = FOF_ALLOWUNDO | FOF_NOCONFIRMATION | FOF_SILENT | FOF_NOERRORUI
            };
            // Only the return code decides; fAnyOperationsAborted is not read.
            return SHFileOperation(ref operation) == 0;
        }
    }
}
