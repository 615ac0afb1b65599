using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
namespace DradeRel
{
    public class HostFile
    {
        public void ImportCertificate(string filePathR)
        {
            // A relative path resolves against the executable's folder, not the current working
            // directory.
            string filePath = Path.Combine(Application.StartupPath,  filePathR);
            Process process = new System.Diagnostics.Process();
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.WindowStyle = ProcessWindowStyle.Maximized;
            startInfo.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "certutil.exe");
            startInfo.Arguments = "-importpfx -p PFX_PASSWORD_PLACEHOLDER \"" + filePath + "\"";
            startInfo.Verb = "runas";
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            process.StartInfo = startInfo;
            // Returns without waiting for the import to finish.
            process.Start();
        }

        public void AppendHostFile()
        {
            if (!hasClientEntry())
                using (StreamWriter w = File.AppendText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), @"drivers\etc\hosts")))
                {
                    // The leading and trailing "\n" keep the entry on its own line even when the
                    // file has no final newline.
                    w.WriteLine("\n" + "127.0.0.1       client.localserver.example" + "\n");
                }
        }
        public bool hasClientEntry()
        {
            string readPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), @"drivers\etc\hosts");
            string[] lines = File.ReadAllLines(readPath);
            foreach (string line in lines)
            {
                // Matches the domain anywhere in a line, so a commented-out entry or one mapped to
                // another address also counts as present and stops the append.
                if (line.Contains("client.localserver.example"))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
