using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The local helpers that the web application reaches through the tray program's routes:
    /// file explorer, printers, the oncology client, installation URL and client update.
    /// </summary>
    public class LocalHelperTests
    {
        private static string Escape(string value)
        {
            return Uri.EscapeDataString(value);
        }

        /// <summary>A shortcut (Shell Link) whose LinkInfo holds the target's local path.</summary>
        private static void WriteShortcut(string file, string target)
        {
            byte[] volumeId = { 0x11, 0, 0, 0, 3, 0, 0, 0, 0, 0, 0, 0, 0x10, 0, 0, 0, 0 };
            byte[] basePath = Encoding.Default.GetBytes(target + "\0");
            // 0x1C of header fields, the volume ID, the path with its terminator, and one zero
            // byte for an empty suffix. A 40-character target gives 28 + 17 + 41 + 1 = 87.
            int linkInfoSize = 0x1C + volumeId.Length + basePath.Length + 1;
            using (BinaryWriter link = new BinaryWriter(File.Create(file)))
            {
                link.Write(0x4C);
                link.Write(new Guid("00021401-0000-0000-C000-000000000046").ToByteArray());
                link.Write(0x2);
                // 4 + 16 + 4 = 0x18 bytes are written so far; this pads the header out to the 0x4C
                // it declares.
                link.Write(new byte[0x4C - 0x18]);
                // Seven 4-byte fields make the 0x1C header. The offsets put the volume ID right
                // after it, the path after the volume ID, and the last field at the final zero
                // byte.
                foreach (int field in new[] { linkInfoSize, 0x1C, 0x1, 0x1C, 0x1C + volumeId.Length, 0, linkInfoSize - 1 })
                    link.Write(field);
                link.Write(volumeId);
                link.Write(basePath);
                link.Write((byte)0);
            }
        }

        [Fact]
        public void FileExplorer_ListsFoldersShortcutsAndFiles_RenamesAndDeletesIntoTheTrash()
        {
            string root = Path.Combine(Path.GetTempPath(), "tree-" + Guid.NewGuid().ToString("N"));
            string target = root + "-target";
            Directory.CreateDirectory(Path.Combine(root, "Scans"));
            Directory.CreateDirectory(Path.Combine(root, ".hidden"));
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(root, "note.txt"), "n");
            File.WriteAllText(Path.Combine(root, "report.pdf"), "p");
            File.WriteAllText(Path.Combine(root, "tool.exe"), "x");
            WriteShortcut(Path.Combine(root, "Archive.lnk"), target);
            // The web application sends a folder as getDrivesFolders gave it, with "/" after it.
            string folder = Escape(root + "\\/");

            using (TrayProgram program = new TrayProgram())
            {
                program.WaitForStatus();
                JArray folders = JArray.Parse(TrayProgram.Get(1234, "/getDrivesFolders?directory=" + folder));
                // The dot-folder is not listed, and the shortcut appears by its name without .lnk.
                Assert.Equal(new[] { "Archive", "Scans" }, folders.Select(f => (string)f["ChildDirectory"]).OrderBy(n => n));
                // A shortcut is listed under its target's path, not its own.
                Assert.Equal(target + "\\", (string)folders.First(f => (string)f["ChildDirectory"] == "Archive")["DirectoryPath"]);

                JArray files = JArray.Parse(TrayProgram.Get(1234, "/getDirectoryFiles?directory=" + folder));
                // tool.exe is left out, and the shortcut is not listed among the files.
                Assert.Equal(new[] { "note.txt", "report.pdf" }, files.Select(f => (string)f["FileName"]).OrderBy(n => n));

                Assert.Equal("\"rename\"", TrayProgram.Get(1234, "/RenameFile?oldpath=" + Escape(Path.Combine(root, "note.txt")) + "&newpath=" + Escape(Path.Combine(root, "kept.txt"))));
                Assert.True(File.Exists(Path.Combine(root, "kept.txt")));
                Assert.Equal("\"deleted\"", TrayProgram.Get(1234, "/DeleteFile?path=" + Escape(Path.Combine(root, "report.pdf"))));
                Assert.False(File.Exists(Path.Combine(root, "report.pdf")));
                string trash = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".local", "share", "Trash");
                // Deleting goes to the freedesktop trash. An info file records the original path,
                // and the trashed copy has the info file's name without its .trashinfo extension.
                string info = Directory.GetFiles(Path.Combine(trash, "info")).Single(f => File.ReadAllText(f).Contains("Path=" + Path.Combine(root, "report.pdf") + "\n"));
                Assert.Equal("p", File.ReadAllText(Path.Combine(trash, "files", Path.GetFileNameWithoutExtension(info))));
                Assert.StartsWith("[{", TrayProgram.Get(1234, "/getLocalDrives"));
            }
        }

        /// <summary>
        /// A value of the current user's registry as Mono keeps it on disk: another process's
        /// writes reach the disk a moment later, and this process would read its own cached copy.
        /// </summary>
        private static string StoredPageSetup(string name)
        {
            string values = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".mono", "registry", "CurrentUser", "software", "microsoft", "internet explorer", "pagesetup", "values.xml");
            XElement value = File.Exists(values) ? XElement.Load(values).Elements("value").FirstOrDefault(v => (string)v.Attribute("name") == name) : null;
            return value == null ? null : value.Value;
        }

        [Fact]
        public void Printers_ListTheCupsPrinter_AndMarginsAndOrientationReachTheRegistry()
        {
            // Both values are reset first, so the values read at the end can only come from the
            // program. Flush puts them on disk, where the program's process reads them.
            using (RegistryKey pageSetup = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\PageSetup"))
            {
                pageSetup.SetValue("margin_left", "0");
                pageSetup.SetValue("PageOrientation", "0");
                pageSetup.Flush();
            }
            using (TrayProgram program = new TrayProgram())
            {
                program.WaitForStatus();
                Assert.Contains("\"PDF\"", TrayProgram.Get(1234, "/getMachinePrinterList"));
                Assert.Equal("\"PDF\"", TrayProgram.Get(1234, "/getDefaultPrinter"));
                Assert.Equal("null", TrayProgram.Get(1234, "/setmargins?left=0.25&right=0.5&top=0.75&bottom=1"));
                Assert.Equal("null", TrayProgram.Get(1234, "/setOrientation?mode=2"));
                // This route answers "500" here.
                Assert.Equal("500", TrayProgram.Get(1234, "/setDefaultPrinter?printerName=PDF"));
                // Waits up to 20 s for the program's last write to reach the disk.
                for (int i = 0; i < 80 && StoredPageSetup("PageOrientation") != "2"; i++) Thread.Sleep(250);
            }
            Assert.Equal("0.25", StoredPageSetup("margin_left"));
            Assert.Equal("1", StoredPageSetup("margin_bottom"));
            Assert.Equal("2", StoredPageSetup("PageOrientation"));
        }

        [Fact]
        public void OncologyLaunch_RunsSmartRunnerFromTheRegisteredFolder_AndWithoutTheEntryIsFalse()
        {
            string install = Path.Combine(Path.GetTempPath(), "oncology-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(install);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SmartRunner.exe"), Path.Combine(install, "SmartRunner.exe"));
            string query = "?param0=jane&param1=S1&param2=P7&param3=https://onc.example&param4=true&param5=tok&param6=" + Escape("{\"a\":1}");
            using (TrayProgram program = new TrayProgram())
            {
                program.WaitForStatus();
                // false means no error when the key is already missing, so the first launch sees
                // no entry.
                Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Oncology", false);
                Assert.Equal("false", TrayProgram.Get(1234, "/LaunchOncologyClientET" + query));
                using (RegistryKey oncology = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Oncology"))
                {
                    // The launch runs SmartRunner.exe from the folder named by this value, and the
                    // copy placed there writes SmartRunner.log.
                    oncology.SetValue("MinoNia", install);
                    oncology.Flush();
                }
                Assert.Equal("true", TrayProgram.Get(1234, "/LaunchOncologyClientET" + query));
            }
            string log = Path.Combine(install, "SmartRunner.log");
            // The runner starts on its own, so its log is polled for up to 10 s.
            for (int i = 0; i < 40 && !File.Exists(log); i++) Thread.Sleep(250);
            // param4 does not appear in the arguments the runner receives.
            Assert.Equal("UserName=jane SessionID=S1 PatientID=P7 ServerURL=https://onc.example ExchangeToken=tok JSONString={\"a\":1}", File.ReadAllText(log).Trim());
        }

        [Fact]
        public void InstallationUrlAndClientDll_AreKeptInTheDataFolder_AndACertificateIsImportedIntoTheMachineStore()
        {
            byte[] dll = Encoding.ASCII.GetBytes("MZ client " + Guid.NewGuid());
            HttpListener server = new HttpListener();
            // A random port from 30000 to 39999 makes a clash with another listener unlikely.
            string url = "http://127.0.0.1:" + new Random().Next(30000, 40000) + "/";
            server.Prefixes.Add(url);
            server.Start();
            // Only one request is answered: the client DLL download below.
            server.BeginGetContext(result =>
            {
                HttpListenerContext context = server.EndGetContext(result);
                context.Response.OutputStream.Write(dll, 0, dll.Length);
                context.Response.Close();
            }, null);
            using (TrayProgram program = new TrayProgram())
            {
                program.WaitForStatus();
                TrayProgram.Get(1234, "/UpdateInstallationURL?param0=https://install.example/app");
                // The DLL URL points at the listener above, so the saved bytes must equal dll.
                TrayProgram.Get(1234, "/UpdateClientInstallationDLL_file?param0=" + url + "DradeRel.dll");
                string data = Path.Combine(program.DataFolder, "ClientConfiguration");
                Assert.Equal("https://install.example/app", File.ReadAllText(Path.Combine(data, "InstallationURL.txt")));
                Assert.Equal(dll, File.ReadAllBytes(Path.Combine(data, "DradeRel.dll")));
                Assert.Equal("500", TrayProgram.Get(1234, "/AppendHostFile"));

                // certutil (its stand-in on PATH) imports a PFX the test made into LocalMachine\My.
                string pfx = Path.Combine(program.DataFolder, "import.pfx");
                // sh -c binds the PFX path to $0, so the key and certificate are written next to
                // it as .key and .crt.
                System.Diagnostics.Process.Start("sh", "-c 'openssl req -x509 -newkey rsa:2048 -nodes -subj /CN=import-" + Guid.NewGuid().ToString("N") + " -keyout \"$0.key\" -out \"$0.crt\" 2>/dev/null && openssl pkcs12 -export -legacy -in \"$0.crt\" -inkey \"$0.key\" -out \"$0\" -passout pass:PFX_PASSWORD_PLACEHOLDER' " + pfx).WaitForExit();
                // The thumbprint comes from the .crt, so the store can be searched for exactly
                // this certificate.
                X509Certificate2 made = new X509Certificate2(pfx + ".crt");
                TrayProgram.Get(1234, "/ImportCertificate?filePathR=" + Escape(pfx));
                X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadWrite);
                // The store is reopened on each try so another process's import is read fresh;
                // this waits up to 15 s.
                for (int i = 0; i < 60 && store.Certificates.Find(X509FindType.FindByThumbprint, made.Thumbprint, false).Count == 0; i++)
                {
                    Thread.Sleep(250);
                    store.Close();
                    store.Open(OpenFlags.ReadWrite);
                }
                Assert.Single(store.Certificates.Find(X509FindType.FindByThumbprint, made.Thumbprint, false));
                // The test certificate is removed so the machine store does not collect them
                // across runs.
                store.Remove(made);
                store.Close();
            }
            server.Stop();
        }
    }
}
