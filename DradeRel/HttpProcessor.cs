using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using DradeRel.HelperClasses.ProxyHelpers;
using RemoteStatus.IpHlpApi.ViewModels;

namespace DradeRel
{
    /// <summary>
    /// Serves one connection of the http server: TLS, one HTTP/1.x request, one answer.
    /// </summary>
    public class HttpProcessor : IHttpProcessor
    {
        /// <summary>
        /// One certificate is loaded on first use and shared by every connection thread. The lock
        /// keeps two threads from loading it at once.
        /// </summary>
        private static X509Certificate2 certificate;
        private static readonly object certificateLock = new object();

        private TcpClient socket;
        private HttpServer srv;
        private Stream inputStream;
        private StreamWriter outputStream;

        public string http_method;
        public string http_url;
        public string http_protocol_versionstring;
        public string path;
        public Dictionary<string, string> queryString = new Dictionary<string, string>();
        public Dictionary<string, string> httpHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string postBody = "";
        private bool responseStarted;

        public HttpProcessor(TcpClient s, HttpServer srv)
        {
            this.socket = s;
            this.srv = srv;
        }

        private static X509Certificate2 Certificate
        {
            get
            {
                lock (certificateLock)
                {
                    if (certificate == null)
                        certificate = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "client.localserver.example.pfx"), "PFX_PASSWORD_PLACEHOLDER");
                    return certificate;
                }
            }
        }

        /// <summary>
        /// The order is fixed: TLS handshake, then request line, then headers, then the route. An
        /// exception before any answer is written gets a 500; after that the socket is only closed.
        /// </summary>
        public void process()
        {
            try
            {
                SslStream sslStream = new SslStream(socket.GetStream(), false);
                // Allows only TLS 1.2, asks for no client certificate and does no revocation
                // check.
                sslStream.AuthenticateAsServer(Certificate, false, SslProtocols.Tls12, false);
                inputStream = sslStream;
                outputStream = new StreamWriter(sslStream);
                parseRequest();
                readHeaders();
                if (http_method.Equals("GET"))
                    handleGETRequest();
                else if (http_method.Equals("POST"))
                    handlePOSTRequest();
                else
                    writeFailure();
                // StreamWriter buffers, so nothing reaches the client until this flush.
                outputStream.Flush();
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in HTTP Processor", ex.Message);
                if (outputStream != null && !responseStarted)
                    writeError(ex.Message);
            }
            finally
            {
                // Every path closes the connection, which matches the Connection: close answer and
                // means one request per connection.
                socket.Close();
            }
        }

        /// <summary>
        /// Reads byte by byte, so no part of a POST body is buffered away from the later Read. Each
        /// byte becomes one char, so non-ASCII bytes come out as Latin-1. End of stream returns
        /// whatever was read so far.
        /// </summary>
        private string streamReadLine()
        {
            StringBuilder data = new StringBuilder();
            int next_char;
            while ((next_char = inputStream.ReadByte()) != -1)
            {
                if (next_char == '\n') break;
                if (next_char != '\r') data.Append((char)next_char);
            }
            return data.ToString();
        }

        public void parseRequest()
        {
            string request = streamReadLine();
            string[] tokens = request.Split(' ');
            // The line must be exactly method, URL and version. A URL containing a space fails
            // here.
            if (tokens.Length != 3)
                throw new Exception("invalid http request line");
            http_method = tokens[0].ToUpper();
            http_url = tokens[1];
            http_protocol_versionstring = tokens[2];

            int queryStart = http_url.IndexOf('?');
            // /getDirectoryFiles?path=C%3A gives the path /getDirectoryFiles and the query
            // path=C%3A.
            path = queryStart < 0 ? http_url : http_url.Substring(0, queryStart);
            if (queryStart >= 0)
                parseParameters(http_url.Substring(queryStart + 1));
        }

        /// <summary>
        /// Splits "a=1&amp;b=2" into the query dictionary. Values stay as sent: the windows decode
        /// what they need themselves.
        /// </summary>
        private void parseParameters(string parameters)
        {
            foreach (string pair in parameters.Split('&'))
            {
                // The empty pair in "a=1&&b=2" is skipped. A later duplicate key overwrites an
                // earlier one, and a name without "=" maps to empty.
                if (pair.Length == 0) continue;
                int separator = pair.IndexOf('=');
                if (separator < 0)
                    queryString[pair] = "";
                else
                    queryString[pair.Substring(0, separator)] = pair.Substring(separator + 1);
            }
        }

        public void readHeaders()
        {
            string line;
            // An empty line ends the headers. End of stream also reads as empty, so a truncated
            // request stops here.
            while ((line = streamReadLine()) != "")
            {
                int separator = line.IndexOf(':');
                if (separator < 0)
                    throw new Exception("invalid http header line: " + line);
                // The line splits at the first colon only, so "Host: x:8080" keeps "x:8080". A
                // repeated header keeps its last value.
                httpHeaders[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
            }
        }

        public void handleGETRequest()
        {
            route();
        }

        public void handlePOSTRequest()
        {
            string contentLength;
            if (httpHeaders.TryGetValue("Content-Length", out contentLength))
            {
                // Reads exactly Content-Length bytes and throws on a short stream rather than
                // using part of the body. Without the header, the body stays empty.
                int length = Convert.ToInt32(contentLength);
                byte[] body = new byte[length];
                int read = 0;
                while (read < length)
                {
                    int count = inputStream.Read(body, read, length - read);
                    if (count == 0) throw new Exception("client disconnected during post");
                    read += count;
                }
                postBody = Encoding.UTF8.GetString(body);
            }
            handlePOST();
        }

        /// <summary>
        /// A posted form adds its fields to the query parameters; the route is the same as for GET.
        /// </summary>
        public void handlePOST()
        {
            // Body fields overwrite query fields of the same name.
            parseParameters(postBody);
            route();
        }

        /// <summary>
        /// Each route is named after the job it reaches.
        /// </summary>
        private void route()
        {
            ClientStatus statusobj = ClientStatus.Instance;
            switch (path)
            {
                case "/getstatus":
                    writeJson(new
                    {
                        statusobj.version,
                        statusobj.packageVersion,
                        statusobj.port,
                        statusobj.processStatus,
                        statusobj.methodStatus,
                        statusobj.currentMethod
                    });
                    break;
                case "/KillMe":
                    // The answer is written and flushed before Environment.Exit, so the caller
                    // still gets "Killed".
                    writeSuccess();
                    outputStream.Write("Killed");
                    outputStream.Flush();
                    srv.stopListen();
                    ClientStatus.UpdateLogs("HTTP Listener", "Closed by another instance");
                    Environment.Exit(0);
                    break;
                case "/StopMe":
                    writeSuccess();
                    outputStream.Write("Stopped");
                    outputStream.Flush();
                    srv.stopListen();
                    break;
                case "/midmarkreportstatus":
                    // A missing rptId throws KeyNotFoundException, which becomes a 500.
                    statusobj.methodStatus = queryString["rptId"];
                    writeSuccess();
                    outputStream.Write(statusobj.methodStatus);
                    break;
                case "/uploadFile":
                    new UploadFiles(queryString).uploadFile();
                    writeJson(statusobj.methodStatus);
                    break;
                default:
                    Type type;
                    // Drops the leading slash, so /LaunchScanner looks up LaunchScanner. Job names
                    // are case-sensitive.
                    string job = path.Substring(1);
                    if (!jobs.TryGetValue(job, out type))
                        writeFailure();
                    else if (type == typeof(UILauncher))
                    {
                        // The answer is true as soon as the delegate returns; it does not report
                        // the window's outcome.
                        statusobj.methodPtr.DynamicInvoke(Delegate.CreateDelegate(typeof(Action<Dictionary<string, string>>), type.GetMethod(job)), queryString);
                        writeJson(true);
                    }
                    else
                        writeJson(call(type, job));
                    break;
            }
        }

        /// <summary>
        /// The public jobs that the web application reaches, each by the route named after its
        /// method. A window launcher is handed to the start's delegate, which opens it on its own
        /// thread, and the request answers at once.
        /// </summary>
        private static readonly Dictionary<string, Type> jobs = new Dictionary<string, Type>
        {
            { "InsertImageInImageDB", typeof(DMServiceWrapper) }, { "InsertImageInDB", typeof(DMServiceWrapper) },
            { "LaunchScanner", typeof(UILauncher) }, { "LaunchUpdatedScanner", typeof(UILauncher) }, { "LaunchAmyuniPDF", typeof(UILauncher) },
            { "LaunchBatchScanner", typeof(UILauncher) }, { "LaunchRecorder", typeof(UILauncher) }, { "LaunchPrinter", typeof(UILauncher) },
            { "DisplayLocalMachineName", typeof(Win32User) }, { "DisplayLocalUserName", typeof(Win32User) }, { "DisplayLocalIPAddress", typeof(Win32User) },
            { "IsRDPSession", typeof(Win32User) }, { "GetRDSSessionType", typeof(Win32User) }, { "GetRDSSessionIP", typeof(Win32User) },
            { "GetRDSSessionDomainName", typeof(Win32User) }, { "GetTerminalServerClientNameWTSAPI", typeof(Win32User) },
            { "GetVpnStatusByAdapter", typeof(VpnInterfaceInfo) },
            { "GetProcessConnectionProperties", typeof(ProcessScnnner) }, { "GetProcessRunningStatus", typeof(ProcessScnnner) },
            { "GetAllUserProcessesRunning", typeof(ProcessScnnner) }, { "GetAllProcessesRunning", typeof(ProcessScnnner) },
            { "isChildWindowOpen", typeof(ProcessScnnner) },
            { "getLocalDrives", typeof(FileExplorer) }, { "GetThisPCFolders", typeof(FileExplorer) }, { "getDrivesFolders", typeof(FileExplorer) },
            { "getDirectoryFiles", typeof(FileExplorer) }, { "DeleteFile", typeof(FileExplorer) }, { "RenameFile", typeof(FileExplorer) },
            { "getMachinePrinterList", typeof(Printer) }, { "getDefaultPrinter", typeof(Printer) }, { "setDefaultPrinter", typeof(Printer) },
            { "setmargins", typeof(Printer) }, { "setOrientation", typeof(Printer) },
            { "LaunchOncologyClient", typeof(OncologyLauncher) }, { "LaunchOncologyClientUpdated", typeof(OncologyLauncher) },
            { "LaunchOncologyClientET", typeof(OncologyLauncher) },
            { "UpdateInstallationURL", typeof(ClientStatus) }, { "UpdateClientInstallationDLL_file", typeof(ClientStatus) },
            { "UpdateClientInstallationDLL_Cloud", typeof(ClientStatus) },
            { "AppendHostFile", typeof(HostFile) }, { "ImportCertificate", typeof(HostFile) },
        };

        /// <summary>
        /// Calls the public method of that name, on a new instance unless it is static, with its
        /// parameters taken from the query by name (values unescaped; a list is comma-separated; a
        /// missing optional one takes its default), or with the whole query where it takes the
        /// parameter dictionary.
        /// </summary>
        private object call(Type type, string method)
        {
            MethodInfo info = type.GetMethod(method);
            // A missing required parameter throws KeyNotFoundException, which becomes a 500.
            // Values are unescaped before splitting, so names=a%2Cb gives ["a", "b"].
            object[] arguments = info.GetParameters().Select(p => p.ParameterType == typeof(Dictionary<string, string>) ? queryString
                : p.IsOptional && !queryString.ContainsKey(p.Name) ? p.DefaultValue
                : p.ParameterType == typeof(string[]) ? Uri.UnescapeDataString(queryString[p.Name]).Split(',')
                : Convert.ChangeType(Uri.UnescapeDataString(queryString[p.Name]), p.ParameterType)).ToArray();
            try
            {
                // Passing true to CreateInstance also allows a non-public parameterless
                // constructor.
                return info.Invoke(info.IsStatic ? null : Activator.CreateInstance(type, true), arguments);
            }
            catch (TargetInvocationException ex)
            {
                // Unwrapping lets the 500 carry the job's own message rather than the reflection
                // wrapper's.
                throw ex.InnerException;
            }
        }

        private void writeJson(object result)
        {
            writeSuccess("application/json");
            outputStream.Write(JsonConvert.SerializeObject(result));
        }

        public void writeSuccess(string content_type = "text/html")
        {
            writeHeaders("200 OK", content_type);
        }

        private void writeHeaders(string status, string content_type)
        {
            // Once set, process will not write a 500 over headers already sent.
            responseStarted = true;
            outputStream.Write("HTTP/1.0 " + status + "\r\n");
            outputStream.Write("Content-Type: " + content_type + "\r\n");
            // Lets a page from any origin read the answer.
            outputStream.Write("Access-Control-Allow-Origin: *\r\n");
            outputStream.Write("Connection: close\r\n\r\n");
        }

        public void writeFailure()
        {
            responseStarted = true;
            // Answers both unknown routes and any method other than GET or POST.
            outputStream.Write("HTTP/1.0 404 File not found\r\n");
            outputStream.Write("Connection: close\r\n\r\n");
        }

        /// <summary>
        /// A job that failed answers 500 with its error as JSON.
        /// </summary>
        private void writeError(string message)
        {
            try
            {
                writeHeaders("500 Internal Server Error", "application/json");
                outputStream.Write(JsonConvert.SerializeObject(new { error = message }));
                outputStream.Flush();
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in HTTP Processor while answering", ex.Message);
            }
        }
    }
}
