using DradeRel;
using DradeRel.WindowsFormUI;
using NAudio.Wave;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The recorder, label-printing and PDF windows, and a window opened through its launch route.
    /// </summary>
    public class WindowTests
    {
        private static readonly string service = TrayProgram.DocumentServiceUrl;
        private readonly string documentId = new Random().Next(100000, 999999).ToString();

        public WindowTests()
        {
            ClientStatus.filepaths = Path.Combine(Path.GetTempPath(), "dradarel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(ClientStatus.filepaths, "ClientConfiguration", "DocumentManager"));
        }

        private Dictionary<string, string> Query()
        {
            return new Dictionary<string, string>
            {
                { "param0", service }, { "param1", "srv" }, { "param2", "db" }, { "param3", "imgdb" }, { "param4", "7" },
                { "param5", "42" }, { "param6", documentId }, { "param7", "report.pdf" }
            };
        }

        private byte[] ReadBack()
        {
            return new DMServiceWrapper().LorrovioPDF_Read(service, "srv", "db", "imgdb", "7", "42", documentId, "report.pdf").FileBytes;
        }

        [Fact]
        public void LaunchRoute_OpensTheScannerWindowOnItsOwnThread_AndAnswersAtOnce()
        {
            using (TrayProgram program = new TrayProgram())
            {
                program.WaitForStatus();
                string query = string.Join("&", Query().Select(p => p.Key + "=" + p.Value)) + "&param8=true&param9=1&param10=2&param11=100&param12=false";
                Assert.Equal("true", TrayProgram.Get(1234, "/LaunchScanner?" + query));
                JObject status = null;
                for (int i = 0; i < 40 && (status == null || (string)status["methodStatus"] != "Scanner Launched"); i++, Thread.Sleep(250))
                    status = JObject.Parse(TrayProgram.Get(1234, "/getstatus"));
                Assert.Equal("Scanner Launched", (string)status["methodStatus"]);
            }
        }

        [Fact]
        public void Recorder_SavesTheWavThroughInsertRecording()
        {
            string wav = Path.Combine(ClientStatus.filepaths, "ClientConfiguration", "DocumentManager", "take.wav");
            using (WaveFileWriter writer = new WaveFileWriter(wav, new WaveFormat(8000, 16, 1)))
                writer.Write(new byte[16000], 0, 16000);
            byte[] recorded = File.ReadAllBytes(wav);

            AudioRecorder recorder = new AudioRecorder(Query());
            typeof(AudioRecorder).GetField("outPutFileName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(recorder, wav);
            typeof(AudioRecorder).GetMethod("saveRecording_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(recorder, new object[] { null, EventArgs.Empty });

            Assert.Equal("Uploading Complete", ClientStatus.Instance.methodStatus);
            Assert.Equal(recorded, ReadBack());
            Assert.False(File.Exists(wav));
        }

        [Fact]
        public void PdfWindow_OpensTheStoredPdf_AndSaveWritesItBack()
        {
            byte[] pdf = Encoding.ASCII.GetBytes("%PDF-1.4 stored " + documentId);
            DMServiceWrapper wrapper = new DMServiceWrapper();
            wrapper.FileUploader("srv", "db", "7", "42", service, documentId, "imgdb", pdf);

            AmyuniActiveX window = new AmyuniActiveX(Query());
            window.OpenDocument();
            Assert.Equal("PDF Opened", ClientStatus.Instance.methodStatus);
            wrapper.FileUploader("srv", "db", "7", "42", service, documentId, "imgdb", new byte[] { 1 });
            window.Show();
            ((Button)window.Controls.Find("btnSave", true)[0]).PerformClick();

            Assert.Equal("Uploading Complete", ClientStatus.Instance.methodStatus);
            Assert.Equal(pdf, ReadBack());
        }

        [Fact]
        public void LabelJob_PrintsEachCopyOfTheCallbackPage_AsAPdf()
        {
            string pdfFolder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            string[] before = Directory.Exists(pdfFolder) ? Directory.GetFiles(pdfFolder) : new string[0];
            string label = "LABEL-" + documentId;
            HttpListener page = new HttpListener();
            int port = new Random().Next(20000, 30000);
            page.Prefixes.Add("http://127.0.0.1:" + port + "/");
            page.Start();
            page.BeginGetContext(result =>
            {
                HttpListenerContext context = page.EndGetContext(result);
                byte[] html = Encoding.UTF8.GetBytes(context.Request.Url.Query.Contains("outside=1") ? "<html><body><p>" + label + "</p></body></html>" : "");
                context.Response.OutputStream.Write(html, 0, html.Length);
                context.Response.Close();
            }, null);

            PrintingForm window = new PrintingForm(new Dictionary<string, string>
            {
                { "vtop", "0.2" }, { "vbottom", "0.2" }, { "vleft", "0.3" }, { "vright", "0.3" }, { "bOrientation", "0" },
                { "specimenCounter", "2" }, { "printer", "PDF" }, { "callbackurl", "http://127.0.0.1:" + port + "/label?id=1" }
            });
            window.GetHtmlDataFromURL();
            page.Stop();

            string[] printed = new string[0];
            for (int i = 0; i < 120 && printed.Length < 2; i++, Thread.Sleep(250))
                printed = Directory.Exists(pdfFolder) ? Directory.GetFiles(pdfFolder).Except(before).ToArray() : printed;
            Thread.Sleep(500);
            Assert.Equal(2, printed.Length);
            Assert.All(printed, pdf => Assert.Contains(label, PdfText(pdf)));
        }

        private static string PdfText(string pdf)
        {
            Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            return text;
        }
    }
}
