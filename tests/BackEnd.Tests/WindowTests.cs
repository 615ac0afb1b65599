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
            // This test class also needs the DocumentManager subfolder.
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
                // The scanner route also needs param8 to param12 on top of the shared query.
                string query = string.Join("&", Query().Select(p => p.Key + "=" + p.Value)) + "&param8=true&param9=1&param10=2&param11=100&param12=false";
                // The route answers "true" before the window opens, so the status is polled for up
                // to 40 × 250 ms = 10 s.
                Assert.Equal("true", TrayProgram.Get(1234, "/LaunchScanner?" + query));
                JObject status = null;
                for (int i = 0; i < 40 && (status == null || (string)status["methodStatus"] != "Scanner Launched"); i++, Thread.Sleep(250))
                    status = JObject.Parse(TrayProgram.Get(1234, "/getstatus"));
                Assert.Equal("Scanner Launched", (string)status["methodStatus"]);
            }
        }

        private static void Press(Form form, string button)
        {
            // The recorder lives on the launcher's thread, so clicks and reads go through Invoke
            // onto that thread.
            form.Invoke((Action)(() => ((Button)form.Controls.Find(button, true)[0]).PerformClick()));
        }

        private static T OnItsThread<T>(Form form, Func<T> read)
        {
            return (T)form.Invoke(read);
        }

        /// <summary>
        /// The recorder as UILauncher opens it, its microphone a feed file: Record, Pause, Resume,
        /// Stop and Save store one WAV, the two pieces joined (each piece reads the feed from its start).
        /// </summary>
        [Fact]
        public void Recorder_RecordsPausesResumesStops_AndSaveUploadsThePiecesJoined()
        {
            // At 8000 Hz, 16-bit mono, a second is 16000 bytes, so this is 4 s of sound.
            byte[] sound = new byte[16000 * 4];
            new Random(7).NextBytes(sound);
            string feed = Path.Combine(ClientStatus.filepaths, "microphone.wav");
            using (WaveFileWriter writer = new WaveFileWriter(feed, new WaveFormat(8000, 16, 1)))
                writer.Write(sound, 0, sound.Length);
            Environment.SetEnvironmentVariable("NAUDIO_MICROPHONE", feed);
            Thread launcher = new Thread(() => UILauncher.LaunchRecorder(Query()));
            // WinForms windows need a single-threaded apartment.
            launcher.SetApartmentState(ApartmentState.STA);
            launcher.Start();
            AudioRecorder recorder = null;
            // Waits up to 8 s for the window to exist, have a handle and be visible.
            for (int i = 0; i < 80 && (recorder == null || !recorder.IsHandleCreated || !OnItsThread(recorder, () => recorder.Visible)); i++, Thread.Sleep(100))
                recorder = Application.OpenForms.OfType<AudioRecorder>().FirstOrDefault();

            Press(recorder, "recordAudio");
            // About 0.7 s becomes the first piece; 8000–16000 bytes, i.e. 0.5–1 s, is accepted.
            Thread.Sleep(700);
            // Eleven pieces (0.wav to 10.wav), each longer than the one before.
            List<int> lengths = new List<int>();
            for (int k = 0; k < 11; k++)
            {
                if (k > 0)
                {
                    // Resumes, records 100 ms longer for each k, and pauses again, so each piece
                    // is longer than the one before.
                    Press(recorder, "pauseRecording");
                    Thread.Sleep(100 + 100 * k);
                }
                Press(recorder, "pauseRecording");
                // The piece file is read only once the button shows "Resume", meaning the pause
                // took effect; the wait is up to 5 s.
                for (int i = 0; i < 50 && OnItsThread(recorder, () => recorder.Controls.Find("pauseRecording", true)[0].Text) != "Resume"; i++) Thread.Sleep(100);
                string pieces = (string)typeof(AudioRecorder).GetField("directoryName", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(recorder);
                using (WaveFileReader piece = new WaveFileReader(Path.Combine(pieces, k + ".wav")))
                    lengths.Add((int)piece.Length);
            }
            int first = lengths[0];
            // The final resume records about 0.4 s that is never paused. It ends the joined file,
            // outside the listed pieces, with 3200–9600 bytes (0.2–0.6 s) accepted.
            Press(recorder, "pauseRecording");
            Thread.Sleep(400);
            Press(recorder, "stopRecording");
            Press(recorder, "saveRecording");
            Assert.True(launcher.Join(10000));
            Environment.SetEnvironmentVariable("NAUDIO_MICROPHONE", null);

            Assert.Equal("Uploading Complete", ClientStatus.Instance.methodStatus);
            using (WaveFileReader stored = new WaveFileReader(new MemoryStream(ReadBack())))
            {
                byte[] joined = new byte[stored.Length];
                stored.Read(joined, 0, joined.Length);
                Assert.Equal(new WaveFormat(8000, 16, 1), stored.WaveFormat);
                Assert.InRange(first, 8000, 16000);
                Assert.InRange(joined.Length - lengths.Sum(), 3200, 9600);
                // In the order recorded: each piece starts the microphone's sound again.
                Assert.Equal(lengths.SelectMany(n => sound.Take(n)).Concat(sound.Take(joined.Length - lengths.Sum())), joined);
            }
        }

        [Fact]
        public void PdfWindow_OpensTheStoredPdf_AndSaveWritesItBack()
        {
            // Only the bytes matter here: a short marker that starts like a PDF and carries this
            // test's id.
            byte[] pdf = Encoding.ASCII.GetBytes("%PDF-1.4 stored " + documentId);
            DMServiceWrapper wrapper = new DMServiceWrapper();
            wrapper.FileUploader("srv", "db", "7", "42", service, documentId, "imgdb", pdf);

            AmyuniActiveX window = new AmyuniActiveX(Query());
            window.OpenDocument();
            Assert.Equal("PDF Opened", ClientStatus.Instance.methodStatus);
            // The stored copy is overwritten after opening, so a save that re-read the service
            // would store this one byte instead of the opened PDF.
            wrapper.FileUploader("srv", "db", "7", "42", service, documentId, "imgdb", new byte[] { 1 });
            window.Show();
            ((Button)window.Controls.Find("btnSave", true)[0]).PerformClick();

            Assert.Equal("Uploading Complete", ClientStatus.Instance.methodStatus);
            Assert.Equal(pdf, ReadBack());
        }

        [Fact]
        public void LabelJob_PrintsEachCopyOfTheCallbackPage_AsAPdf()
        {
            // Files already in ~/PDF are noted so that only the new prints are counted.
            string pdfFolder = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            string[] before = Directory.Exists(pdfFolder) ? Directory.GetFiles(pdfFolder) : new string[0];
            string label = "LABEL-" + documentId;
            HttpListener page = new HttpListener();
            int port = new Random().Next(20000, 30000);
            page.Prefixes.Add("http://127.0.0.1:" + port + "/");
            page.Start();
            // This answers a single request. It returns the label only when the query holds
            // outside=1, and an empty page otherwise.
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
            // Waits up to 120 × 250 ms = 30 s for two new files.
            for (int i = 0; i < 120 && printed.Length < 2; i++, Thread.Sleep(250))
                printed = Directory.Exists(pdfFolder) ? Directory.GetFiles(pdfFolder).Except(before).ToArray() : printed;
            Thread.Sleep(500);
            Assert.Equal(2, printed.Length);
            Assert.All(printed, pdf => Assert.Contains(label, PdfText(pdf)));
        }

        private static string PdfText(string pdf)
        {
            // pdftotext must be on the PATH; "-" sends the text to standard output.
            Process pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            // Standard output is read to its end before waiting, so a full pipe cannot stall
            // pdftotext.
            string text = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            return text;
        }
    }
}
