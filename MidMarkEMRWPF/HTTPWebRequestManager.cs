/*
 * Sends HTTP requests through HttpWebRequest and turns every outcome into an HttpResponseMessage,
 * so callers check StatusCode instead of catching exceptions. HTTPWebRequest writes an optional
 * body and hands a successful response to CopyToHTTPResponseMessage. A WebException becomes a 500
 * whose content is the serialized exception. InstallerRunning uses HTTPWebRequest to probe a fixed
 * list of local ports for a status endpoint.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Text;

namespace MidMarkEMRWPF
{
    public class HTTPWebRequestManager
    {
        public HttpResponseMessage HTTPWebRequest(Uri uri, string Method,
                                                  string ContentType, 
                                                  WebHeaderCollection headers,
                                                  string requestBody = "")
        {
            // Starts as 200 OK and is then overwritten with the real status, or with 500 on
            // failure.
            var response = new HttpResponseMessage(HttpStatusCode.OK);

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(uri);
                request.Method = Method;
                // Replaces the whole header collection; null or empty headers keep the request's
                // defaults.
                if (headers != null && headers.Count > 0) request.Headers = headers;                
                request.ContentType = ContentType;

                // A body is written only when one is given, so plain GET calls never open the
                // request stream.
                if (!string.IsNullOrEmpty(requestBody))
                {
                    using (var sw = new StreamWriter(request.GetRequestStream()))
                    {
                        sw.Write(requestBody);
                    }
                }

                // GetResponse throws WebException for HTTP error statuses as well as connection
                // failures, so those cases reach the catch block and are reported as 500, not
                // their real code.
                using (var resp = (HttpWebResponse)request.GetResponse())
                {

                    CopyToHTTPResponseMessage(resp, ref response);
                }

                return response;
            }
            catch(WebException wex)
            {
                // Only WebException is caught here; any other exception propagates to the caller.
                if (wex.Response != null) wex.Response.Close();
                response.StatusCode = HttpStatusCode.InternalServerError;
                response.Content = new ObjectContent(wex.GetType(), wex, new JsonMediaTypeFormatter());
                return response;
            }

        }

        /// <summary>
        /// Reads the whole body as a string and labels it UTF-8 text/plain, whatever the server's
        /// content type; a read failure becomes a 500 carrying the exception.
        /// </summary>
        static void CopyToHTTPResponseMessage(HttpWebResponse resp,
                                               ref HttpResponseMessage _HttpResponseMessage)
        {
            try
            {
                string respbody = "";
                using (var respStream = resp.GetResponseStream())
                {
                    StreamReader rdrResponse = new StreamReader(respStream);
                    respbody = rdrResponse.ReadToEnd();                    
                }

                _HttpResponseMessage.StatusCode = resp.StatusCode;                
                _HttpResponseMessage.Content = new StringContent(respbody, Encoding.UTF8, "text/plain");

            }
            catch(Exception Ex)
            {
                _HttpResponseMessage.StatusCode = HttpStatusCode.InternalServerError;
                _HttpResponseMessage.Content = new ObjectContent(Ex.GetType(), Ex, new JsonMediaTypeFormatter());
            }
        }

        public int InstallerRunning()
        {
            try
            {
                // Ports are tried in this order and the first that answers OK wins; for example,
                // if 1234 fails and 8080 answers OK, the result is 8080.
                string ports = "1234,8080,8001,8002,8003,8004";
                string[] lPorts = ports.Split(',');

                foreach (string port in lPorts)
                {
                    var endPoint = new Uri("https://client.localserver.example:" + port + "/getstatus");
                    var result = HTTPWebRequest(endPoint, "GET", "application/json", null);

                    if (result.StatusCode == HttpStatusCode.OK) return Convert.ToInt32(port);
                }
            }
            catch (Exception)
            {

            }

            // 0 means no listed port answered OK, or an exception stopped the probe.
            return 0;
        }    
    }   
}
