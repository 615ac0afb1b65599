/*
 * Runs an HTTP listener for a local client and hands each accepted TCP connection to an
 * HttpProcessor on its own thread. Startup goes through listen, which sends a KillMe request to
 * each fallback port on the local client host, waits for all of those requests to settle, and only
 * then calls StartListening. StartListening binds the configured port, may kill other running
 * copies of this executable, prepares the roaming-profile configuration files, and tries the
 * fallback ports in order if the first bind failed. The bound port is recorded on the shared
 * ClientStatus singleton, which also holds the delegate given to the constructor.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;
using System.Reflection;
using System.Web;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Management;
using System.Linq;
using System.Security.Principal;

namespace DradeRel
{
    /// <summary>
    /// It manages the http server.
    /// </summary>
    public class HttpServer
    {
        /// <summary>
        /// The configured port; the fallback loop in StartListening does not change it, so Port can
        /// differ from the port actually bound.
        /// </summary>
        private int port;
        private string host;
        /// <summary>
        /// The ClientStatus singleton, shared with the rest of the client; it receives the bound
        /// port and the constructor's delegate.
        /// </summary>
        public ClientStatus statusobj;
        /// <summary>
        /// Gets the port of the http server.
        /// </summary>
        /// <value>The port.</value>
        public int Port
        {
            get
            {
                return port;
            }
        }
        /// <summary>
        /// Gets the host on which the http server is hosted.
        /// </summary>
        /// <value>The host.</value>
        public string Host
        {
            get
            {
                return host;
            }
        }
        /// <summary>
        /// Replaced on every bind attempt and set to null by stopListen.
        /// </summary>
        TcpListener listener;
        /// <summary>
        /// Holds only the most recently accepted client, which is the only one stopListen closes.
        /// </summary>
        TcpClient tcp;
        /// <summary>
        /// Keeps the accept loop running; stopListen clears it.
        /// </summary>
        bool is_active = true;
        /// <summary>
        /// Fallback ports for binding, and also the ports that listen and CloseOngoingProcesses
        /// send KillMe requests to.
        /// </summary>
        int[] portsValues = new int[] { 1234, 8080, 8001, 8002, 8003, 8004 };
        /// <summary>
        /// Initializes a new instance of the <see cref="HttpServer"/> class.
        /// </summary>
        /// <param name="host">the host of the http server</param>
        /// <param name="port">the port of the http server</param>
        public HttpServer(string host, int port, System.Delegate method)
        {
            this.host = host;
            this.port = port;
            statusobj = ClientStatus.Instance;
            // The delegate is kept on the singleton, so code that holds ClientStatus.Instance can
            // reach it.
            statusobj.methodPtr = method;
        }

        /// <summary>
        /// Returns at once: binding happens later on a thread-pool thread, once every KillMe
        /// request has finished.
        /// </summary>
        public void listen()
        {
            ClientStatus.UpdateLogs("HTTP Listener", "Killing2...");
            List<Task> TaskList = new List<Task>();
            TaskFactory taskFactory = new TaskFactory();
            foreach (int p in portsValues)
            {
                try
                {
                    // The try only covers creating and starting the request; connection errors
                    // surface as a faulted task instead.
                    WebRequest kill = WebRequest.Create("https://client.localserver.example:" + p.ToString() + "/KillMe");
                    // ContinueWith runs whether the request succeeds or fails, and closes the
                    // response only on success. A refused connection therefore still completes its
                    // task and cannot hold up ContinueWhenAll.
                    TaskList.Add(Task.Factory.FromAsync<WebResponse>(kill.BeginGetResponse, kill.EndGetResponse, null).ContinueWith(task => { if (task.Status == TaskStatus.RanToCompletion) task.Result.Close(); }));
                }
                catch (Exception ex)
                {
                   ClientStatus.UpdateErrorLog("Exception in killing process", ex.Message);
                }
            }
            taskFactory.ContinueWhenAll(TaskList.ToArray(), (rest) =>
            {
                StartListening();
            });
        }
        /// <summary>
        /// Start listening on the configured port for http request.
        /// </summary>
        public void StartListening()
        {
            // Reset so that a server stopped earlier can run its accept loop again.
            is_active = true;
            bool IsListening = true;
            ClientStatus.UpdateLogs("HTTP Listener", "Starting...");
            // Binds to the first address DNS returns for the host. A resolution failure here is
            // outside the try and propagates to the caller.
            listener = new TcpListener(Dns.GetHostEntry(host).AddressList[0], port);
            try
            {
                listener.Start();
                // Recorded only when the configured port binds.
                statusobj.port = port.ToString();
            }
            catch (Exception ex)
            {
                // A failed bind turns on the fallback loop below.
                IsListening = false;
                ClientStatus.UpdateErrorLog("Error in HTTP Listener while listening", ex.Message);
            }

            int i = 0;
            Process currentProcess = Process.GetCurrentProcess();
            // The count includes this process, because every process launched from the entry
            // assembly's file name matches.
            int count = Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location)).Count();
            if(count>1)
            {
                // Only the first two processes returned are compared. GetProcessOwner returns an
                // empty string on failure, so two failed lookups also count as a match.
                var p1p = GetProcessOwner(Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location))[1].Id);
                var p0p = GetProcessOwner(Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location))[0].Id);
                if (p1p == p0p)
                {
                    foreach(Process p in Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location)))
                    {
                        // Every matching process except the current one is killed.
                        if (p.Id != currentProcess.Id)
                            p.Kill();
                    }
                }
            }
            // Runs before the fallback binding, whether or not the first bind succeeded.
            CheckPreRequisticItemsforRoamingProfile();
            // Tries each fallback port at most once. i is incremented before Start, so a port that
            // fails is skipped. After a success, portsValues[i - 1] is the bound port: if 1234
            // fails and 8080 binds, i ends at 2 and "8080" is recorded.
            while (!IsListening && i < portsValues.Length)
            {
                try
                {
                    listener = new TcpListener(Dns.GetHostEntry(host).AddressList[0], portsValues[i]);
                    i++;
                    listener.Start();
                    IsListening = true;
                    ClientStatus.Instance.port = portsValues[i - 1].ToString();
                }
                catch (Exception ex)
                {
                    IsListening = false;
                }
            }
            // With no port bound there is nothing to accept on.
            while (is_active && IsListening)
            {
                ClientStatus.UpdateLogs("HTTP Listener", "Listener is Active");
                try
                {
                    if (listener != null)
                    {
                        // Blocks until a client connects. When stopListen stops the listener, this
                        // throws a SocketException, which is logged below, and the loop then exits
                        // because is_active is false.
                        tcp = listener.AcceptTcpClient();
                        HttpProcessor processor = new HttpProcessor(tcp, this);
                        // Each connection is processed on its own thread, so the loop can go back
                        // to accepting right away.
                        Thread thread = new Thread(new ThreadStart(processor.process));
                        thread.Start();
                        Thread.Sleep(1);
                    }
                    else { listen(); }
                }
                catch(SocketException ex) { ClientStatus.UpdateErrorLog("Error in HTTP Listener which starting process (SocketException)", ex.Message); }
                catch (Exception ex)
                {
                   ClientStatus.UpdateErrorLog("Error in HTTP Listener which starting process (Exception)", ex.Message);
                }
            }
        }
        /// <summary>
        /// Stops listening for http request.
        /// </summary>
        public void stopListen()
        {
            try
            {
                // The flag is cleared first so the accept loop ends once the blocking accept is
                // interrupted.
                is_active = false;
                if (tcp != null)
                {
                    tcp.Client.Close();
                    tcp.Close();
                }
                if (listener != null)
                    listener.Stop();
                // Cleared so a later StartListening builds a new listener.
                listener = null;
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in HTTP Listener which stopping listening", ex.Message);
            }
        }
        /// <summary>
        /// Stops the ongoing processes.
        /// </summary>
        /// <param name="UriPort">URI port.</param>
        public void StopOngoingProcesses(int UriPort)
        {
            // Synchronous, and has no catch: GetResponse throws on a refused connection or an
            // error status, and the exception reaches the caller. The response body is read and
            // discarded.
            WebRequest request = WebRequest.Create("https://client.localserver.example:" + UriPort.ToString() + "/StopMe");
            using (WebResponse resp = request.GetResponse())
            {
                if (((HttpWebResponse)resp).StatusDescription.ToUpper() == "OK")
                {
                    using (Stream stream = resp.GetResponseStream())
                    {
                        StreamReader sr = new StreamReader(stream);
                        string response = sr.ReadToEnd();
                    }
                }
            }
        }
        /// <summary>
        /// Closes the ongoing processes.
        /// </summary>
        public void CloseOngoingProcesses()
        {
            // A synchronous version of listen's KillMe sweep. A failure on one port is logged with
            // that port number, and the loop moves on to the next port.
            for (int i = 0; i < portsValues.Length; i++)
            {
                try
                {
                WebRequest request = WebRequest.Create("https://client.localserver.example:" + portsValues[i].ToString() + "/KillMe");
                using (WebResponse resp = request.GetResponse())
                {
                    if (((HttpWebResponse)resp).StatusDescription.ToUpper() == "OK")
                    {
                        using (Stream stream = resp.GetResponseStream())
                        {
                            StreamReader sr = new StreamReader(stream);
                            string response = sr.ReadToEnd();
                        }
                    }
                }
                }
                catch (Exception ex)
                {
                    ClientStatus.UpdateErrorLog("Exception in CloseOngoingProcesses at", "Port Number => " + portsValues[i].ToString());
                }
            }
        }
        /// <summary>
        /// Queries WMI for the process and calls GetOwner. InvokeMethod writes output parameters
        /// back into argList, so argList[0] holds the user name when the return code is 0. Returns
        /// an empty string if no process matches or the lookup fails.
        /// </summary>
        public string GetProcessOwner(int processId)
        {
            try
            {
                string query = "Select * From Win32_Process Where ProcessID = " + processId;
                ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
                ManagementObjectCollection processList = searcher.Get();

                foreach (ManagementObject obj in processList)
                {
                    string[] argList = new string[] { string.Empty};
                    int returnVal = Convert.ToInt32(obj.InvokeMethod("GetOwner", argList));
                    if (returnVal == 0)
                    {
                        return argList[0];
                    }
                }
            }
            catch(Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Getting Process Owner", ex.Message);
            }
            return "";
        }
        /// <summary>
        /// Grants rights on the ClientConfiguration folder and creates the data file. If the path
        /// from GetInstallFilePath does not exist, it creates an empty InstallationURL.txt under
        /// ClientConfiguration. Any failure is logged and not rethrown.
        /// </summary>
        public void CheckPreRequisticItemsforRoamingProfile()
        {
            string fileLocationsWithConfiguration = ClientStatus.filepaths;
            string Exceptionmsg = "Exception Encountered checking Roaming Profile Items";
            try
            {
                ClientStatus.GrantRights(System.IO.Path.Combine(fileLocationsWithConfiguration, "ClientConfiguration"));
                ClientStatus.CreateDataFile(fileLocationsWithConfiguration);
                if (!System.IO.File.Exists(ClientStatus.GetInstallFilePath()))
                    File.Create(System.IO.Path.Combine(fileLocationsWithConfiguration, "ClientConfiguration\\InstallationURL.txt")).Dispose();
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog(Exceptionmsg, ex.Message);
            }
        }
        public static bool IsAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
        /// <summary>
        /// When not elevated, relaunches the current executable with the runas verb and a "restart"
        /// argument, then ends this process. If the elevation prompt is declined, Process.Start
        /// throws before the exit is reached.
        /// </summary>
        public void RunProcessAsAdmin()
        {
            if (!IsAdministrator())
            {
                var exeName = Process.GetCurrentProcess().MainModule.FileName;
                Process.Start(new ProcessStartInfo(exeName) { Verb = "runas", Arguments = "restart" });
                System.Environment.Exit(0);
                System.Windows.Forms.Application.Exit();
            }
        }
    }
}
