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

namespace DradeRel
{
    /// <summary>
    /// Serves one connection of the http server: TLS, one HTTP/1.x request, one answer.
    /// </summary>
    public class HttpProcessor : IHttpProcessor
    {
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

        public void process()
        {
            try
            {
                SslStream sslStream = new SslStream(socket.GetStream(), false);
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
                outputStream.Flush();
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in HTTP Processor", ex.Message);
            }
            finally
            {
                socket.Close();
            }
        }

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
            if (tokens.Length != 3)
                throw new Exception("invalid http request line");
            http_method = tokens[0].ToUpper();
            http_url = tokens[1];
            http_protocol_versionstring = tokens[2];

            int queryStart = http_url.IndexOf('?');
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
            while ((line = streamReadLine()) != "")
            {
                int separator = line.IndexOf(':');
                if (separator < 0)
                    throw new Exception("invalid http header line: " + line);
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
                    statusobj.methodStatus = queryString["rptId"];
                    writeSuccess();
                    outputStream.Write(statusobj.methodStatus);
                    break;
                case "/uploadFile":
                    new UploadFiles(queryString).uploadFile();
                    writeJson(statusobj.methodStatus);
                    break;
                case "/InsertImageInImageDB":
                case "/InsertImageInDB":
                    writeJson(call(new DMServiceWrapper(), path.Substring(1)));
                    break;
                default:
                    writeFailure();
                    break;
            }
        }

        /// <summary>
        /// Calls the public method of that name with its parameters taken from the query by name
        /// (values unescaped), or with the whole query where it takes the parameter dictionary.
        /// </summary>
        private object call(object target, string method)
        {
            MethodInfo info = target.GetType().GetMethod(method);
            object[] arguments = info.GetParameters().Select(p => p.ParameterType == typeof(Dictionary<string, string>)
                ? (object)queryString
                : Convert.ChangeType(Uri.UnescapeDataString(queryString[p.Name]), p.ParameterType)).ToArray();
            return info.Invoke(target, arguments);
        }

        private void writeJson(object result)
        {
            writeSuccess("application/json");
            outputStream.Write(JsonConvert.SerializeObject(result));
        }

        public void writeSuccess(string content_type = "text/html")
        {
            outputStream.Write("HTTP/1.0 200 OK\r\n");
            outputStream.Write("Content-Type: " + content_type + "\r\n");
            outputStream.Write("Access-Control-Allow-Origin: *\r\n");
            outputStream.Write("Connection: close\r\n\r\n");
        }

        public void writeFailure()
        {
            outputStream.Write("HTTP/1.0 404 File not found\r\n");
            outputStream.Write("Connection: close\r\n\r\n");
        }
    }
}
