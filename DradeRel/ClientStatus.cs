/*
 * Holds process-wide client state in one lazily created, lock-guarded instance and offers static
 * helpers that manage a per-user "ClientConfiguration" folder under roaming AppData.
 * CheckDirectoryPath sets that folder up the first time: it creates it, grants the current user
 * rights on it, and creates an SQLite settings file with a proxy table. The two log writers append
 * timestamped lines to text files there, and UpdateLogs falls back to UpdateErrorLog when it
 * fails. The download helpers fetch a DLL into the same folder, but only when no copy exists yet.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Security.AccessControl;
using System.Net;
using System.Reflection;
using System.Security.Principal;
using System.Threading;

namespace DradeRel
{
    public sealed class ClientStatus
    {
        /// <summary>
        /// Created on first access to Instance and never replaced afterwards, so every caller
        /// shares the same status fields.
        /// </summary>
        private static ClientStatus instance = null;
        private static readonly object padlock = new object();

        public readonly string version = "6.5";
        public readonly string packageVersion = "4.1";
        private ClientStatus()
        {
            processStatus = "";
        }

        public static ClientStatus Instance
        {
            get
            {
                // The lock covers both the null check and the creation, so two threads reading
                // Instance at once still end up with one object.
                lock (padlock)
                {
                    if (instance == null)
                    {
                        instance = new ClientStatus();
                    }
                    return instance;
                }
            }
        }

        private string _currentMethod;
        public string currentMethod
        {
            get
            {
                return _currentMethod;
            }
            set
            {
                _currentMethod = value;
            }
        }

        private string _methodStatus;
        public string methodStatus
        {
            get
            {
                return _methodStatus;
            }
            set
            {
                _methodStatus = value;
            }
        }

        private string _processStatus;
        public string processStatus
        {
            get
            {
                return _processStatus;
            }
            set
            {
                _processStatus = value;
            }
        }

        private string _port;
        public string port
        {
            get
            {
                return _port;
            }
            set
            {
                _port = value;
            }
        }

        /// <summary>
        /// Public and unchecked by this class, so callers must check it for null before invoking
        /// it.
        /// </summary>
        public Delegate methodPtr;
        /// <summary>
        /// Resolved once when the type is first used, and every path helper below builds on it.
        /// </summary>
        public static string filepaths = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        /// <summary>
        /// Turns the assembly's CodeBase URI into a local path, unescaping sequences such as %20
        /// into spaces, and returns its folder.
        /// </summary>
        public static String GetAssemblyLocation()
        {
            String codebase = Assembly.GetExecutingAssembly().CodeBase;
            UriBuilder uri = new UriBuilder(codebase);
            String path = Uri.UnescapeDataString(uri.Path);

            return Path.GetDirectoryName(path);
        }

        public static string GetErrorLogFilePath()
        {
            return Path.Combine(filepaths, "ClientConfiguration\\LogFile.txt");
        }

        public static string GetLogFilePath()
        {
            return Path.Combine(filepaths, "ClientConfiguration\\UserLogFile.txt");
        }

        public static string GetInstallFilePath()
        {
            return Path.Combine(filepaths, "ClientConfiguration\\InstallationURL.txt");
        }

        public static string GetClientDLLFilePath()
        {
            return Path.Combine(filepaths, "ClientConfiguration\\DradeRel.dll");
        }

        /// <summary>
        /// Setup runs only when the folder is missing. If the folder already exists, settings.data
        /// is not created here even if that file is absent.
        /// </summary>
        public static void CheckDirectoryPath()
        {
            string logsDirectory = Path.Combine(filepaths, "ClientConfiguration");
            if (!Directory.Exists(logsDirectory))
            {
                try
                {
                    // Try to create the directory.
                    Directory.CreateDirectory(logsDirectory);
                    // Both of these steps run inside the try, so a failure in either is logged and
                    // not thrown to the caller.
                    GrantRights(logsDirectory);
                    CreateDataFile(filepaths);
                }
                catch (Exception e)
                {
                    UpdateErrorLog("Exception occurred while creating directory path", e.Message);
                }
            }
        }

        /// <summary>
        /// Adds a Full Control allow rule for the current Windows user. The inheritance flags pass
        /// the rule to subfolders and files, and NoPropagateInherit limits that to the folder's
        /// immediate children.
        /// </summary>
        public static void GrantRights(string directoryPath)
        {
            // Create a new DirectoryInfo object.
            DirectoryInfo dInfo = new DirectoryInfo(directoryPath);

            // Get a DirectorySecurity object that represents the current security settings.
            DirectorySecurity dSecurity = dInfo.GetAccessControl();

            // Add the FileSystemAccessRule to the security settings.
            dSecurity.AddAccessRule(new FileSystemAccessRule(WindowsIdentity.GetCurrent().User, FileSystemRights.FullControl, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.NoPropagateInherit, AccessControlType.Allow));

            // Set the new access settings.
            dInfo.SetAccessControl(dSecurity);
        }

        /// <summary>
        /// Takes the AppData root, not the ClientConfiguration folder, since it appends that folder
        /// name itself. An existing file is left untouched.
        /// </summary>
        public static void CreateDataFile(string path)
        {
            string dataLocation = Path.Combine(path, "ClientConfiguration\\settings.data");
            if (!File.Exists(dataLocation))
            {
                SQLiteConnection connection = new SQLiteConnection("Data Source=" + dataLocation + ";Version=3;New=true;Compress=True");
                CreateDBStructure(connection);
            }
        }

        /// <summary>
        /// Opens the connection, runs the statement and closes it again. IF NOT EXISTS means a
        /// second run against the same file changes nothing.
        /// </summary>
        private static void CreateDBStructure(SQLiteConnection conn)
        {
            string proxy_settings = "CREATE TABLE IF NOT EXISTS ProxySettings (" +
                                     "ID INTEGER PRIMARY KEY AUTOINCREMENT," +
                                     "isProxyEnabled TEXT," +
                                     "ProxyServer TEXT," +
                                     "ProxyPort TEXT," +
                                     "LoginName TEXT," +
                                     "Password TEXT)";

            conn.Open();

            SQLiteCommand proxy = new SQLiteCommand(proxy_settings, conn);
            proxy.ExecuteNonQuery();

            conn.Close();
        }

        /// <summary>
        /// Swallows every exception because this is the last place errors are written. A failure to
        /// log therefore never reaches the caller.
        /// </summary>
        public static void UpdateErrorLog(string exceptionHeader = "", string exceptionMessage = "")
        {
            try
            {
                string filePath = GetErrorLogFilePath();
                // Waits only once, for 500 ms, and then appends whether or not the file is still
                // held.
                if (IsFileLocked(filePath) == true)
                {
                    Thread.Sleep(500);
                }

                if (!File.Exists(filePath))
                    File.Create(filePath).Dispose();
                // Each entry is one line, shaped like "[<local time>] ---- header ---- message".
                File.AppendAllText(GetErrorLogFilePath(), "[" + DateTime.Now.ToString() + "] ---- " + exceptionHeader + " ---- " + exceptionMessage + System.Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Uses the same line format as UpdateErrorLog but writes to UserLogFile.txt. Its own
        /// failures go to the error log instead of being dropped.
        /// </summary>
        public static void UpdateLogs(string header = "", string message = "")
        {
            try
            {
                string filePath = GetLogFilePath();
                if (IsFileLocked(filePath) == true)
                {
                    Thread.Sleep(800);
                }

                if (!File.Exists(filePath))
                    File.Create(filePath).Dispose();
                File.AppendAllText(GetLogFilePath(), "[" + DateTime.Now.ToString() + "] ---- " + header + " ---- " + message + System.Environment.NewLine);
            }
            catch (Exception exception)
            {
                UpdateErrorLog("Error in UpdateLogs: ", exception.Message);
            }
        }

        /// <summary>
        /// Tries an exclusive read/write open. Because the mode is OpenOrCreate, a missing file is
        /// created as a side effect. Only an IOException counts as locked; other exceptions reach
        /// the caller.
        /// </summary>
        public static bool IsFileLocked(string filename)
        {
            bool isFileLocked = false;
            try
            {
                FileStream fs = File.Open(filename, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                fs.Close();
            }
            catch (IOException)
            {
                isFileLocked = true;
            }

            return isFileLocked;
        }

        /// <summary>
        /// Overwrites the file with the value under "param0". A dictionary without that key throws
        /// KeyNotFoundException.
        /// </summary>
        public static void UpdateInstallationURL(Dictionary<string, string> clientParameters)
        {
            if (!File.Exists(GetInstallFilePath()))
            {
                File.Create(GetInstallFilePath()).Dispose();
            }
            File.WriteAllText(GetInstallFilePath(), clientParameters["param0"]);
        }

        /// <summary>
        /// Downloads from a fixed HTTPS address only when no DLL exists in the configuration
        /// folder. A failed download returns null, so nothing is written.
        /// </summary>
        public static void UpdateClientInstallationDLL_Cloud()
        {
            string DLLFileLocationCloud = "https://clientutility.example//ClientDLL//Secured5-0Plus//DradeRel.dll";
            if (!File.Exists(GetClientDLLFilePath()))
            {
                byte[] downloadedData = downloadFromSource(DLLFileLocationCloud);
                if (downloadedData != null)
                    File.WriteAllBytes(GetClientDLLFilePath(), downloadedData);
            }
        }

        /// <summary>
        /// Always downloads from the "param0" address first. It writes the result only if no DLL
        /// exists yet; otherwise it calls the cloud method, which also skips the write while a file
        /// exists.
        /// </summary>
        public static void UpdateClientInstallationDLL_file(Dictionary<string, string> clientParameters)
        {
            byte[] downloadedData = downloadFromSource(clientParameters["param0"]);
            if (!File.Exists(GetClientDLLFilePath()) && downloadedData != null)
            {
                File.WriteAllBytes(GetClientDLLFilePath(), downloadedData);
            }
            else
            {
                UpdateClientInstallationDLL_Cloud();
            }
        }

        /// <summary>
        /// Returns the downloaded bytes, or null after logging the exception, so callers only need
        /// a null check.
        /// </summary>
        private static byte[] downloadFromSource(string path)
        {
            string headerMessage = "";
            byte[] downloadedData = null;
            using (var webClient = new System.Net.WebClient())
            {
                try
                {
                    headerMessage = "Exception Encountered while downloading latest file";
                    downloadedData = webClient.DownloadData(path);
                }
                catch (Exception e)
                {
                    UpdateErrorLog(headerMessage, e.Message);
                }
            }
            return downloadedData;
        }
    }
}
