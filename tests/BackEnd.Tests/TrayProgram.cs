using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BackEnd.Tests
{
    /// <summary>
    /// Starts DradeRel.exe under Mono as its users run it, with its own data folder, and talks to
    /// its HTTPS server. Dispose ends the instance by its id.
    /// </summary>
    public sealed class TrayProgram : IDisposable
    {
        public readonly Process Process;
        public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "dradarel-" + Guid.NewGuid().ToString("N"));

        public TrayProgram()
        {
            Directory.CreateDirectory(DataFolder);
            ProcessStartInfo start = new ProcessStartInfo("sh", "-c 'exec mono \"$0\" >\"$1\" 2>&1' \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DradeRel.exe") + "\" \"" + Path.Combine(DataFolder, "output.txt") + "\"");
            start.UseShellExecute = false;
            start.EnvironmentVariables["XDG_CONFIG_HOME"] = DataFolder;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process = Process.Start(start);
        }

        /// <summary>The document service stand-in's address, from its settings (stubs/start starts it).</summary>
        public static string DocumentServiceUrl
        {
            get
            {
                string settings = File.ReadAllText(Path.Combine(DocumentServiceFolder, "appsettings.json"));
                return (string)Newtonsoft.Json.Linq.JObject.Parse(settings)["Urls"];
            }
        }

        /// <summary>The document service stand-in's folder (stubs/DMWebService).</summary>
        public static string DocumentServiceFolder
        {
            get
            {
                DirectoryInfo folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(folder.FullName, "stubs", "DMWebService", "appsettings.json")))
                    folder = folder.Parent;
                return Path.Combine(folder.FullName, "stubs", "DMWebService");
            }
        }

        /// <summary>
        /// Waits (up to 90 s: a first start on a new machine is slow) until this instance answers
        /// /getstatus on one of the given ports.
        /// </summary>
        public string WaitForStatus(params int[] ports)
        {
            for (int i = 0; i < 360; i++)
            {
                foreach (int port in ports.Length == 0 ? new[] { 1234 } : ports)
                {
                    try
                    {
                        string status = Get(port, "/getstatus");
                        if (!Process.HasExited) return status;
                    }
                    catch (WebException) { }
                }
                if (Process.HasExited) break;
                Thread.Sleep(250);
            }
            throw new TimeoutException("DradeRel did not answer /getstatus: " + File.ReadAllText(Path.Combine(DataFolder, "output.txt")));
        }

        /// <summary>GET over HTTPS with the system's trust; a 404 comes back as "404".</summary>
        public static string Get(int port, string pathAndQuery)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("https://client.localserver.example:" + port + pathAndQuery);
            request.Timeout = 10000;
            try
            {
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    return reader.ReadToEnd();
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse)
            {
                return ((int)((HttpWebResponse)ex.Response).StatusCode).ToString();
            }
        }

        public void Dispose()
        {
            if (!Process.HasExited)
            {
                Process.Kill();
                Process.WaitForExit(10000);
            }
        }
    }
}
