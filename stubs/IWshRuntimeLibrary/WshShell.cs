// Stand-in for the Windows Script Host object model (a COM server): WshShell.CreateShortcut opens a
// shortcut (.lnk, the Shell Link format) and gives its target path. The tray program builds this
// file in, since it implements the program's own embedded IWshShortcut.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink.Replace('\\', Path.DirectorySeparatorChar));
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        private const int HasLinkTargetIDList = 0x1, HasLinkInfo = 0x2, VolumeIDAndLocalBasePath = 0x1;

        public WshShortcut(string pathLink)
        {
            TargetPath = "";
            if (File.Exists(pathLink))
                TargetPath = ReadTarget(File.ReadAllBytes(pathLink));
        }

        public string TargetPath { get; set; }

        /// <summary>
        /// The local base path and common path suffix of the link's LinkInfo; empty when it has none.
        /// </summary>
        private static string ReadTarget(byte[] link)
        {
            int flags = BitConverter.ToInt32(link, 0x14);
            int position = BitConverter.ToInt32(link, 0);
            if ((flags & HasLinkTargetIDList) != 0)
                position += 2 + BitConverter.ToUInt16(link, position);
            if ((flags & HasLinkInfo) == 0 || (BitConverter.ToInt32(link, position + 8) & VolumeIDAndLocalBasePath) == 0)
                return "";
            int headerSize = BitConverter.ToInt32(link, position + 4);
            if (headerSize >= 0x24)
                return UnicodeString(link, position + BitConverter.ToInt32(link, position + 0x1C)) + UnicodeString(link, position + BitConverter.ToInt32(link, position + 0x20));
            return AnsiString(link, position + BitConverter.ToInt32(link, position + 0x10)) + AnsiString(link, position + BitConverter.ToInt32(link, position + 0x18));
        }

        private static string AnsiString(byte[] data, int start)
        {
            int end = Array.IndexOf(data, (byte)0, start);
            return Encoding.Default.GetString(data, start, end - start);
        }

        private static string UnicodeString(byte[] data, int start)
        {
            int end = start;
            while (data[end] != 0 || data[end + 1] != 0) end += 2;
            return Encoding.Unicode.GetString(data, start, end - start);
        }
    }
}
