using DradeRel;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// Uploads through the tray program's routes, DMServiceWrapper and the web reference, against the
    /// running document service stand-in; read back through ReadFiles.
    /// </summary>
    public class DocumentServiceTests
    {
        /// <summary>
        /// Every upload and read-back in this class goes to this one service URL.
        /// </summary>
        private static readonly string service = TrayProgram.DocumentServiceUrl;

        private static byte[] ReadBack(string documentId)
        {
            // srv, db, imgdb, 7 and 42 must match param1 to param5 of UploadQuery, or the read
            // looks up a different document.
            return new DMServiceWrapper().LorrovioPDF_Read(service, "srv", "db", "imgdb", "7", "42", documentId, "file.pdf").FileBytes;
        }

        private static string UploadQuery(string documentId, string localPath)
        {
            // The route takes param7 as a path encrypted by UploadFiles.EnCrypt, not as plain
            // text.
            string encryptedPath = new UploadFiles(new Dictionary<string, string>()).EnCrypt(localPath);
            return "/uploadFile?param0=" + service + "&param1=srv&param2=db&param3=imgdb&param4=7&param5=42&param6=" + documentId + "&param7=" + encryptedPath;
        }

        [Fact]
        public void UploadFile_PutsTheLocalFileIntoTheDocumentService()
        {
            // A random six-digit id keeps a document from an earlier run from matching this one.
            string documentId = new Random().Next(100000, 999999).ToString();
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "uploaded " + documentId);
            using (TrayProgram program = new TrayProgram())
            {
                program.WaitForStatus();
                // The route answers a JSON string, so the expected text includes its quotes.
                Assert.Equal("\"Uploading Completed\"", TrayProgram.Get(1234, UploadQuery(documentId, file)));
            }
            Assert.Equal(File.ReadAllBytes(file), ReadBack(documentId));
            // uploadFile leaves the local file in place, unlike InsertImageInImageDB.
            Assert.True(File.Exists(file));
        }

        [Fact]
        public void UploadFile_OfAMissingFile_LeavesTheFailureStatusAndAnErrorLine()
        {
            using (TrayProgram program = new TrayProgram())
            {
                program.WaitForStatus();
                // A failed upload still answers a status string rather than an HTTP error.
                Assert.Equal("\"Uploading DD_Failed\"", TrayProgram.Get(1234, UploadQuery("1", "/nonexistent/scan.pdf")));
                string errors = File.ReadAllText(Path.Combine(program.DataFolder, "ClientConfiguration", "LogFile.txt"));
                Assert.Contains("Error in opening file", errors);
            }
        }

        [Fact]
        public void InsertImage_ReturnsNewIds_InImageDBDeletesTheLocalFile_InDBKeepsIt()
        {
            string first = Path.GetTempFileName(), second = Path.GetTempFileName();
            File.WriteAllBytes(first, new byte[] { 1, 2, 3 });
            File.WriteAllBytes(second, new byte[] { 4, 5 });
            using (TrayProgram program = new TrayProgram())
            {
                program.WaitForStatus();
                // _outputFileName comes last so the local path can be appended escaped.
                string query = "?_serverName=srv&_databaseName=db&_practiseID=7&_userID=42&_serviceURL=" + Uri.EscapeDataString(service) + "&_folderName=photos&extension=.jpg&_imageDBName=imgdb&_outputFileName=";
                int inImageDB = int.Parse(TrayProgram.Get(1234, "/InsertImageInImageDB" + query + Uri.EscapeDataString(first)));
                int inDB = int.Parse(TrayProgram.Get(1234, "/InsertImageInDB" + query + Uri.EscapeDataString(second)));

                // The second insert must get a larger id than the first.
                Assert.True(inImageDB > 0 && inDB > inImageDB);
                // InsertImageInImageDB removes the local file after storing it; InsertImageInDB
                // keeps it.
                Assert.False(File.Exists(first));
                Assert.True(File.Exists(second));
                Assert.Equal(new byte[] { 1, 2, 3 }, ReadBack(inImageDB.ToString()));
                Assert.Equal(new byte[] { 4, 5 }, ReadBack(inDB.ToString()));
            }
        }
    }
}
