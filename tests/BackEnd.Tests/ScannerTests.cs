using DradeRel;
using PdfSharp.Pdf.IO;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The three scanner windows, opened as UILauncher opens them, driven through their own buttons:
    /// pages come from the scanner stand-in's feeder folder and go to the document service stand-in.
    /// </summary>
    public class ScannerTests : IDisposable
    {
        private static readonly string service = TrayProgram.DocumentServiceUrl;
        /// <summary>
        /// Each test instance gets its own feeder folder, so pages from another test are never
        /// scanned here.
        /// </summary>
        private readonly string feeder = Path.Combine(Path.GetTempPath(), "feeder-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A six-digit id from 100000 to 999998; it is both the upload target and the id read back.
        /// </summary>
        private readonly string documentId = new Random().Next(100000, 999999).ToString();

        public ScannerTests()
        {
            // ClientStatus.filepaths is static, so every test points it at a fresh data folder
            // with ClientConfiguration already made.
            ClientStatus.filepaths = Path.Combine(Path.GetTempPath(), "dradarel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(ClientStatus.filepaths, "ClientConfiguration"));
            Directory.CreateDirectory(feeder);
            Environment.SetEnvironmentVariable("EZTWAIN_FEEDER", feeder);
        }

        public void Dispose()
        {
            // The variable is process-wide, so it is cleared before the next test class runs.
            Environment.SetEnvironmentVariable("EZTWAIN_FEEDER", null);
        }

        /// <summary>Puts pages into the feeder: a page with a dark block, or a blank one.</summary>
        private void Feed(params bool[] blank)
        {
            for (int i = 0; i < blank.Length; i++)
                using (Bitmap page = new Bitmap(170, 220))
                using (Graphics g = Graphics.FromImage(page))
                {
                    g.Clear(Color.White);
                    // The block moves down 5 px per page (page 0 at y=20, page 2 at y=30), so no
                    // two fed pages are identical; the card test relies on this when it expects
                    // front and back to differ.
                    if (!blank[i]) g.FillRectangle(Brushes.Black, 20, 20 + i * 5, 100, 60);
                    page.Save(Path.Combine(feeder, "page" + i + ".png"), ImageFormat.Png);
                }
        }

        private Dictionary<string, string> Query(string folder)
        {
            // param7 picks the window's mode (documents, photos, insurancecards, temp, batch).
            // param5 goes in encrypted, while ReadBack and ScanSettings use the plain or encrypted
            // "42" as the service expects.
            return new Dictionary<string, string>
            {
                { "param0", service }, { "param1", "srv" }, { "param2", "db" }, { "param3", "imgdb" }, { "param4", "7" },
                { "param5", new DMServiceWrapper().EnCrypt("42") }, { "param6", documentId }, { "param7", folder },
                { "param8", "true" }, { "param9", "1" }, { "param10", "2" }, { "param11", "100" }, { "param12", "false" }
            };
        }

        private static void Click(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
            // Lets messages queued by the click run before the next step.
            Application.DoEvents();
        }

        private static byte[] ReadBack(string id)
        {
            return new DMServiceWrapper().LorrovioPDF_Read(service, "srv", "db", "imgdb", "7", "42", id, "scan").FileBytes;
        }

        /// <summary>The scan settings the document service keeps for the query's user.</summary>
        private static string[] ScanSettings()
        {
            // The service keeps one settings file per user, named after the encrypted user id,
            // under its Debug net10.0 output folder.
            return File.ReadAllLines(Path.Combine(TrayProgram.DocumentServiceFolder, "bin", "Debug", "net10.0", "dmdata", "scansettings", new DMServiceWrapper().EnCrypt("42") + ".txt"));
        }

        private static int PdfPages(byte[] pdf)
        {
            return PdfReader.Open(new MemoryStream(pdf), PdfDocumentOpenMode.Import).PageCount;
        }

        /// <summary>The id the document service gives next, learnt by inserting a marker file.</summary>
        private static int NextDocumentId()
        {
            // Inserting a marker returns the newest id. Adding one gives the next, provided the
            // service numbers ids one by one.
            string marker = Path.GetTempFileName();
            return new DMServiceWrapper().InsertImageInDB("srv", "db", "7", "42", service, "x", ".txt", "imgdb", marker) + 1;
        }

        [Fact]
        public void Scanning_Fast_UploadsOnePdfOfAllPages()
        {
            Feed(false, false, false);
            Scanning window = new Scanning(Query("documents"));
            window.Show();
            ((ComboBox)window.Controls.Find("cmbPageSize", true)[0]).SelectedIndex = 7;
            Click(window, "btnScan");
            Click(window, "btnAccept");

            Assert.Equal(3, PdfPages(ReadBack(documentId)));
            Assert.Contains("pageSize=6", ScanSettings());
            Assert.Equal("Uploading Complete", ClientStatus.Instance.methodStatus);
            // A scan empties the feeder.
            Assert.False(Directory.EnumerateFiles(feeder).Any());
        }

        [Fact]
        public void Scanning_PhotoIsOneJpeg_InsuranceCardUploadsFrontAndBack()
        {
            Feed(false);
            Scanning photo = new Scanning(Query("photos"));
            photo.Show();
            Click(photo, "btnScan");
            PictureBox preview = (PictureBox)photo.Controls.Find("pcResult", true)[0];
            Size page = preview.Image.Size;
            // The preview has no public way to receive a drag, so the protected mouse handlers are
            // invoked directly: down at (10,10), then move and up at (60,30).
            foreach (string mouse in new[] { "OnMouseDown", "OnMouseMove", "OnMouseUp" })
                typeof(Control).GetMethod(mouse, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(preview, new object[] { new MouseEventArgs(MouseButtons.Left, 1, mouse == "OnMouseDown" ? 10 : 60, mouse == "OnMouseDown" ? 10 : 30, 0) });
            Click(photo, "btnCrop");
            Size cropped = preview.Image.Size;
            Click(photo, "btnAccept");
            // A JPEG starts with the bytes FF D8.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, ReadBack(documentId).Take(2));
            using (Image uploaded = Image.FromStream(new MemoryStream(ReadBack(documentId))))
            {
                Assert.Equal(cropped, uploaded.Size);
                Assert.NotEqual(page, uploaded.Size);
            }

            Feed(false, false);
            Scanning card = new Scanning(Query("insurancecards"));
            card.Show();
            ((CheckBox)card.Controls.Find("chkDuplex", true)[0]).Checked = true;
            Click(card, "btnScan");
            Click(card, "btnAccept");
            // The insurance-card mode is stored as pageSize=53.
            Assert.Contains("pageSize=53", ScanSettings());
            // In duplex card mode the back is stored under the encrypted id "0", apart from the
            // front.
            byte[] front = ReadBack(documentId), back = ReadBack(new DMServiceWrapper().EnCrypt("0"));
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, front.Take(2));
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, back.Take(2));
            Assert.NotEqual(front, back);
        }

        [Fact]
        public void ScanningUpdated_Temp_UploadsAllInOne_AndOneFilePerPage()
        {
            Feed(false, false);
            ScanningUpdated allInOne = new ScanningUpdated(Query("temp"));
            allInOne.Show();
            Click(allInOne, "pgSideDouble");
            Click(allInOne, "btnScan");
            // ScanDuplex lives on a private control, so it is read through reflection; 1 means the
            // double-sided choice reached the scanner.
            Assert.Equal(1, ((AxEZTwain.AxEZTwainX)typeof(ScanningUpdated).GetField("axEZTwainX2", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(allInOne)).ScanDuplex);
            Click(allInOne, "btnAccept");
            // methodStatus reads "Uploading Complete|id,...|id,...": the status first, then one
            // entry per file whose first comma field is its id.
            string[] uploaded = ClientStatus.Instance.methodStatus.Split('|');
            Assert.Equal("Uploading Complete", uploaded[0]);
            Assert.Equal(2, PdfPages(ReadBack(uploaded[1].Split(',')[0])));

            Feed(false, false);
            ScanningUpdated perPage = new ScanningUpdated(Query("temp"));
            perPage.Show();
            Click(perPage, "multiplePageScan");
            Click(perPage, "btnScan");
            Click(perPage, "btnAccept");
            // Empty entries are dropped and the status is skipped, leaving only file entries.
            string[] files = ClientStatus.Instance.methodStatus.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Skip(1).ToArray();
            Assert.Equal(2, files.Length);
            Assert.All(files, f => Assert.Equal(1, PdfPages(ReadBack(f.Split(',')[0]))));
        }

        [Fact]
        public void BatchScanning_SplitsDocumentsOnABlankPage_AndAnEmptyFeederUploadsNothing()
        {
            // The blank third page ends the first document: pages 1–2 form one PDF, page 4
            // another, and no third id is used.
            Feed(false, false, true, false);
            // The id is learnt before scanning, because the batch's ids follow it.
            int first = NextDocumentId();
            BatchScanning window = new BatchScanning(Query("batch"));
            window.Show();
            Click(window, "btnScan");

            Assert.Equal("Scanning Completed", ClientStatus.Instance.methodStatus);
            Assert.Equal(2, PdfPages(ReadBack(first.ToString())));
            Assert.Equal(1, PdfPages(ReadBack((first + 1).ToString())));
            // An id that was never stored reads back as no bytes.
            Assert.Empty(ReadBack((first + 2).ToString()));

            int next = NextDocumentId();
            BatchScanning empty = new BatchScanning(Query("batch"));
            empty.Show();
            Click(empty, "btnScan");
            // An empty feeder leaves the status at "Scanner Launched", uploads nothing and leaves
            // btnScan enabled.
            Assert.Equal("Scanner Launched", ClientStatus.Instance.methodStatus);
            Assert.Empty(ReadBack(next.ToString()));
            Assert.True(((Button)empty.Controls.Find("btnScan", true)[0]).Enabled);
            empty.Dispose();
        }
    }
}
