/*
 * Wraps calls to the document manager SOAP service. Each service method builds a fresh
 * DocumentManagerWebService, points it at the given base URL plus the fixed .asmx path, and
 * applies proxy settings through GetProxySettings before calling one operation. Several upload
 * paths read a local file into bytes, send it with a timestamp obscured by EnCrypt, and delete the
 * local file once the call returns. Batch and scanned uploads first insert the file, then use the
 * returned document id to send a DocumentInformationView built by BatchScanInformation or
 * ScanInformation. Progress text goes to the shared ClientStatus instance, and some methods log
 * and swallow failures while others let them propagate.
 */
using System;
using System.Drawing;
using System.IO;
using System.Configuration;
using System.Windows.Forms;

using System.Web;
using System.Net;
using DradeRel.DMWebService;

namespace DradeRel
{
    public class DMServiceWrapper
    {
        /// <summary>
        /// Shared by all calls on this instance; GetProxySettings reloads it through
        /// PopulateSettings before each service call, so changed proxy settings take effect on the
        /// next call.
        /// </summary>
        private ProxySetting _proxySettings;
        /// <summary>
        /// ClientStatus singleton whose methodStatus the batch and scanned upload methods set to
        /// report progress.
        /// </summary>
        private ClientStatus _scanningStatus;
        public DMServiceWrapper()
        {
            _proxySettings = new ProxySetting();
            _scanningStatus = ClientStatus.Instance;
        }

        /// <summary>
        /// Returns the same service instance it was given. A WebProxy is attached only when proxy
        /// use is enabled and a server name is set; otherwise the service keeps its default proxy
        /// behaviour.
        /// </summary>
        private DocumentManagerWebService GetProxySettings(DocumentManagerWebService DMWebService)
        {
            try
            {
                _proxySettings.PopulateSettings();
                if (_proxySettings.isProxyEnabled)
                {
                    if (!String.IsNullOrEmpty(_proxySettings.proxyServer))
                    {
                        // A port that Convert.ToInt32 cannot parse throws here; the catch below
                        // logs it and the service is returned without a proxy.
                        var port = Convert.ToInt32(_proxySettings.proxyPort);
                        var proxyObject = new WebProxy(_proxySettings.proxyServer, port);
                        proxyObject.Credentials = new NetworkCredential(_proxySettings.loginName, _proxySettings.password);
                        // Credentials are attached whenever a proxy is set, even if the login name
                        // and password are empty.
                        DMWebService.Proxy = proxyObject;
                    }
                }
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Setting Proxy Settings", ex.Message);
            }
            // Reached on success and on failure, so callers always get back a service object they
            // can call.
            return DMWebService;
        }

        /// <summary>
        /// Pushes the scanner options to the service for the given server, database, practice and
        /// user. Any failure is only logged, so uploadFile carries on to the file upload even if
        /// this step fails.
        /// </summary>
        public void SaveSettings(int color, int resolution, bool dInterfaceSettings, int pageSize, string _serverName, string _databaseName, string _practiseID, string _userID, string _serviceURL)
        {
            try
            {
                DocumentManagerWebService DMWebService = new DocumentManagerWebService();
                DMWebService.Url = _serviceURL + "/DMWebService/DocumentManagerWebService.asmx";
                DMWebService = GetProxySettings(DMWebService);
                DMWebService.UpdateScanSettings(_serverName, _databaseName, _practiseID, _userID, resolution, color, pageSize, dInterfaceSettings);
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Setting Saving Settings", ex.Message);
            }
        }

         /// <summary>
         /// Uploads one scanned image, or a front and back pair, and deletes each local file right
         /// after its SaveFile returns. Unlike most methods here, failures are logged and then
         /// rethrown to the caller.
         /// </summary>
         public void uploadFile(int color, int resolution, bool dInterfaceSettings, int pageSize, string _serverName, string _databaseName, string _practiseID, string _userID, string _serviceURL, string _folderName, bool duplexcheck, string documentID, string _imageDBName,string _outputFileName)
        {
            try
            {
                DocumentManagerWebService DMWebService = new DocumentManagerWebService();
                DMWebService.Url = _serviceURL + "/DMWebService/DocumentManagerWebService.asmx";

                DMWebService = GetProxySettings(DMWebService);
                // SaveSettings creates its own service client, so the one built above is used only
                // for the uploads below.
                SaveSettings(color, resolution, dInterfaceSettings, pageSize, _serverName, _databaseName, _practiseID, _userID, _serviceURL);

                // Folder names are compared case-sensitively. Any value other than these two takes
                // the generic branch, which uses _outputFileName as the full path with no ".jpg"
                // suffix added.
                if (_folderName == "insurancecards")
                {
                    // For a duplex card the back side, stored as "<name>-B.jpg", is saved under
                    // the encrypted insurance id returned by the service. The front below goes
                    // under documentID unchanged.
                    if (duplexcheck == true)
                    {
                        var insuranceId = DMWebService.GetInsuranceCardInformationForScanning(_serverName, _databaseName, _practiseID, _userID, documentID, _imageDBName);
                        DMWebService.SaveFile(_serverName, _databaseName, _imageDBName, _practiseID, _userID, this.EnCrypt(insuranceId.ToString()), GetCurrentDateTime(), ReadFileFromSystem(_outputFileName + "-B.jpg"));
                        // Deleted only after SaveFile returns; if that upload throws, the file
                        // stays on disk and the front side is not sent.
                        File.Delete(_outputFileName + "-B.jpg");
                    }
                    // The front image is sent for every insurance card, with or without duplex.
                    DMWebService.SaveFile(_serverName, _databaseName, _imageDBName, _practiseID, _userID, documentID, GetCurrentDateTime(), ReadFileFromSystem(_outputFileName + ".jpg"));
                    File.Delete(_outputFileName + ".jpg");
                }
                else if (_folderName == "photos")
                {
                    DMWebService.SaveFile(_serverName, _databaseName, _imageDBName, _practiseID, _userID, documentID, GetCurrentDateTime(), ReadFileFromSystem(_outputFileName + ".jpg"));
                    File.Delete(_outputFileName + ".jpg");
                }
                else
                {
                    DMWebService.SaveFile(_serverName, _databaseName, _imageDBName, _practiseID, _userID, documentID,GetCurrentDateTime(), ReadFileFromSystem(_outputFileName));
                    File.Delete(_outputFileName);
                    // Only the generic branch writes a success log entry.
                    ClientStatus.UpdateLogs("Success: ", "File saved & Deleted via WebService");
                }
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Uploading File", ex.Message);
                throw;
            }
        }
        /// <summary>
        /// Reads the whole file into memory and logs its length; a missing or locked file throws to
        /// the caller.
        /// </summary>
        public byte[] ReadFileFromSystem(string fileName)
        {
            byte[] buffer = File.ReadAllBytes(fileName);
            ClientStatus.UpdateLogs("File Reading Length: ", buffer.Length.ToString());
            return buffer;
        }

        /// <summary>
        /// XORs each character with a key stream and hex-encodes the result. The same routine is
        /// used for timestamps, insurance ids and file extensions sent to the service. Empty input
        /// skips both loops and returns an empty string.
        /// </summary>
        public String EnCrypt(String textData)
        {
            char keyChar, textChar;
            string keyStream = "", key = "MinoNia", result = "";

            // The key stream is built from growing prefixes of key, with lengths 0, 1, 2 … 7 and
            // then back to 0. Starting at 1 for inputs of one or two characters keeps the stream
            // long enough: a 2-char input gets prefixes of length 1 and 2, 3 chars in all, whereas
            // starting at 0 would give only 1 char and the Substring below would throw.
            int keyLength = 0;
            if (textData.Length <= 2)
                keyLength = 1;

            // One prefix is appended per input character. For three or more characters the total
            // is at least the input length; for example, 3 chars give prefixes of 0 + 1 + 2 = 3
            // chars, so every index i used below exists.
            for (int i = 0; i < textData.Length; i++)
            {
                keyStream += key.Substring(0, keyLength);
                keyLength++;
                if (keyLength > key.Length)
                    keyLength = 0;
            }

            for (int i = 0; i < textData.Length; i++)
            {
                keyChar = Convert.ToChar(keyStream.Substring(i, 1));
                textChar = Convert.ToChar(textData.Substring(i, 1));
                // XOR of the UTF-16 code units of the key character and the text character.
                int xor = keyChar ^ textChar;
                String hex = xor.ToString("X");
                // Pads single-digit results so each character normally yields two uppercase hex
                // digits, e.g. 0x0A becomes "0A". XOR values above 0xFF give three or four digits,
                // so the output is not always twice the input length.
                if (hex.Length == 1)
                {
                    hex = "0" + hex;
                }
                result += hex;
            }



            return result;
        }
        /// <summary>
        /// Formats the current UTC time with the current culture's default DateTime pattern before
        /// encrypting, so the string sent depends on the machine's culture settings.
        /// </summary>
        private String GetCurrentDateTime()
        {
            return EnCrypt(DateTime.UtcNow.ToString());
        }
        /// <summary>
        /// Only IOException, which covers a missing file or directory, is turned into an empty
        /// array, and callers treat a zero-length result as a failed read. An existing empty file
        /// looks the same. Other exceptions, such as UnauthorizedAccessException, propagate.
        /// </summary>
        public byte[] ReadFileFromSystemForBatchScanning(string path, string fileName)
        {
            try
            {
                string tempPath = _proxySettings.GetLocalPath() + "\\DocumentManager\\" + fileName;
                string combineTempPath = Path.Combine(path, fileName);
                byte[] buffer = File.ReadAllBytes(combineTempPath);
                ClientStatus.UpdateLogs("File Size :", buffer.Length.ToString());
                return buffer;
            }
            catch (IOException ex)
            {
                ClientStatus.UpdateErrorLog("Batch Scan Exception :", ex.Message);
                return new byte[0];
            }

        }
        /// <summary>
        /// Two-step batch upload: InsertFile stores the bytes and returns a new document id, which
        /// is then attached to the metadata from BatchScanInformation. Exceptions are only logged,
        /// leaving methodStatus at "Uploading File to Server".
        /// </summary>
        public void UploadFileForBatchScanning(string _serverName, string _databaseName, string _practiseID, string _userID, string _serviceURL, string _imageDBName, string path, string fileName)
        {
            try
            {
                _scanningStatus.methodStatus = "Uploading File to Server";

                DocumentManagerWebService DMWebService = new DocumentManagerWebService();
                DMWebService.Url = _serviceURL + "/DMWebService/DocumentManagerWebService.asmx";

                DMWebService = GetProxySettings(DMWebService);
                byte[] buffer = ReadFileFromSystemForBatchScanning(path, fileName);
                if (buffer.Length > 0)
                {
                    var insertDocumentId = DMWebService.InsertFile(_serverName, _databaseName, _imageDBName, _practiseID, _userID, GetCurrentDateTime(), buffer);
                    DMWebService.InsertScannedDocumentInformation(_serverName, _databaseName, _imageDBName, _practiseID, _userID, BatchScanInformation(insertDocumentId, fileName, buffer.Length));

                    _scanningStatus.methodStatus = "Uploading Complete";
                }
                else
                {
                    ClientStatus.UpdateErrorLog("Batch Scan Uploading Exception: ", "Zero file size cannot be uploaded.");
                    _scanningStatus.methodStatus = "Uploading Failed";
                }
                // The local file is deleted after both a completed upload and an empty read, but
                // not when a service call throws first.
                File.Delete(Path.Combine(path, fileName));
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in UploadFileForBatchScanning", ex.Message);
            }
        }

        /// <summary>
        /// Builds the metadata record for a batch scan, with zero or empty placeholders for the
        /// patient, plan, insurance and provider links, flagged as a PDF in the current session.
        /// Both dates use local time, whereas the timestamp sent with the file uses UTC.
        /// </summary>
        public DocumentInformationView BatchScanInformation(int documentId, string fileName, int fileSize)
        {
            DocumentInformationView objScan = new DocumentInformationView();
            objScan.DocumentID = documentId;
            objScan.PatientID = 0;
            objScan.PlanID = 0;
            objScan.InsuranceID = 0;
            objScan.Module = "user";
            objScan.SubModule = "batchscan";
            objScan.FileName = fileName;
            objScan.Description = "";
            objScan.IsPDF = true;
            objScan.IsCurrentSession = true;
            objScan.PagesPerFile = 0;
            objScan.FileSize = fileSize;
            objScan.DocumentType = "Scanned";
            objScan.RecordID = 0;
            objScan.DocumentDate = System.DateTime.Now;
            objScan.LogID = 0;
            objScan.SignDate = System.DateTime.Now;
            objScan.HasType = false;
            objScan.ProviderID = 0;
            objScan.DiagnosisID = null;
            objScan.ParentDocumentID = 0;
            objScan.DicomStudyUID = "";
            objScan.SubFolderName = "";

            return objScan;
        }
        /// <summary>
        /// No exception handling, so service or network errors reach the caller. upTime is passed
        /// through as given and is not encrypted here.
        /// </summary>
        public void ThrowFileToDMWebService(string _serverName, string _databaseName, string _databaseImage, string _practiseID, string _userID, string _documentID, string _serviceURL, string upTime, byte[] wavFile, string fileName)
        {
            DocumentManagerWebService DMWebService = new DocumentManagerWebService();
            DMWebService.Url = _serviceURL + "/DMWebService/DocumentManagerWebService.asmx";
            DMWebService = GetProxySettings(DMWebService);
            DMWebService.InsertRecording(_serverName, _databaseName, _databaseImage, _practiseID, _userID, _documentID, upTime, wavFile);
        }

        /// <summary>
        /// Sends bytes already in memory, so no local file is read or deleted; errors propagate to
        /// the caller.
        /// </summary>
        public void FileUploader(string _serverName, string _databaseName, string _practiseID, string _userID, string _serviceURL, string documentID, string _imageDBName, byte[] _outputFile)
        {
            DocumentManagerWebService DMWebService = new DocumentManagerWebService();
            DMWebService.Url = _serviceURL + "/DMWebService/DocumentManagerWebService.asmx";
            DMWebService = GetProxySettings(DMWebService);
            DMWebService.SaveFile(_serverName, _databaseName, _imageDBName, _practiseID, _userID, documentID, GetCurrentDateTime(), _outputFile);
        }

        /// <summary>
        /// Returns the service's ByteObject for the given document id and file name; errors
        /// propagate.
        /// </summary>
        public DMWebService.ByteObject LorrovioPDF_Read(String _serviceURL, String _serverName, String _databaseName, String _databaseImage, String _practiseID, string _userID, string _docID, string vFileName)
        {
            DocumentManagerWebService DMWebService = new DocumentManagerWebService();
            DMWebService.Url = _serviceURL + "/DMWebService/DocumentManagerWebService.asmx";
            DMWebService = GetProxySettings(DMWebService);
            return DMWebService.ReadFiles(_serverName, _databaseName, _databaseImage, _practiseID, _userID, _docID, vFileName);
        }

        /// <summary>
        /// Returns the int result of the service's WriteFile unchanged; errors propagate.
        /// </summary>
        public int LorrovioPDF_Write(String _serviceURL, String _serverName, String _databaseName, String _databaseImage, String _practiseID, string _userID, string _docID, byte[] editedFile)
        {
            DocumentManagerWebService DMWebService = new DocumentManagerWebService();
            DMWebService.Url = _serviceURL + "/DMWebService/DocumentManagerWebService.asmx";
            DMWebService = GetProxySettings(DMWebService);
            return DMWebService.WriteFile(_serverName, _databaseName, _databaseImage, _practiseID, _userID, _docID, editedFile);
        }
        /// <summary>
        /// Sends the file with its extension encrypted and returns the service's int result. The
        /// local file is deleted only after the service call succeeds; on any failure 0 is returned
        /// and the file is left in place.
        /// </summary>
        public int InsertImageInImageDB(string _serverName, string _databaseName, string _practiseID, string _userID, string _serviceURL, string _folderName, string extension, string _imageDBName, string _outputFileName)
        {
            try
            {
                DocumentManagerWebService DMWebService = new DocumentManagerWebService();
                DMWebService.Url = _serviceURL + "/DMWebService/DocumentManagerWebService.asmx";
                DMWebService = GetProxySettings(DMWebService);
                int retVal = DMWebService.CompressAndInsertFile(_serverName, _databaseName, _imageDBName, _practiseID, _userID, GetCurrentDateTime(), EnCrypt(extension), ReadFileFromSystem(_outputFileName));
                File.Delete(_outputFileName);
                return retVal;
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Uploading File", ex.Message);
                return 0;
            }
        }
        /// <summary>
        /// Same upload as InsertImageInImageDB, but the local file is kept, so removing it is up to
        /// the caller. Also returns 0 on failure.
        /// </summary>
        public int InsertImageInDB(string _serverName, string _databaseName, string _practiseID, string _userID, string _serviceURL, string _folderName, string extension, string _imageDBName, string _outputFileName)
        {
            try
            {
                ClientStatus.UpdateLogs("string _serverName, " + _serverName+ " string _databaseName," + _databaseName+ " string _practiseID, " + _practiseID+ " string _userID, " + _userID+ " string _serviceURL, " + _serviceURL+ " string _folderName, " + _folderName+ " string extension, " + extension+ " string _imageDBName, " + _imageDBName+ " string _outputFileName " + _outputFileName, "");
                DocumentManagerWebService DMWebService = new DocumentManagerWebService();
                DMWebService.Url = _serviceURL + "/DMWebService/DocumentManagerWebService.asmx";
                DMWebService = GetProxySettings(DMWebService);
                ClientStatus.UpdateLogs("string _serverName, " + _serverName+ " string _databaseName," + _databaseName+ " string _practiseID, " + _practiseID+ " string _userID, " + _userID+ " string _serviceURL, " + _serviceURL+ " string _folderName, " + _folderName+ " string extension, " + extension+ " string _imageDBName, " + _imageDBName+ " string _outputFileName " + _outputFileName, "");
                int retVal = DMWebService.CompressAndInsertFile(_serverName, _databaseName, _imageDBName, _practiseID, _userID, GetCurrentDateTime(), EnCrypt(extension), ReadFileFromSystem(_outputFileName));
                ClientStatus.UpdateLogs("string _serverName, " + _serverName+ " string _databaseName," + _databaseName+ " string _practiseID, " + _practiseID+ " string _userID, " + _userID+ " string _serviceURL, " + _serviceURL+ " string _folderName, " + _folderName+ " string extension, " + extension+ " string _imageDBName, " + _imageDBName+ " string _outputFileName " + _outputFileName, "");
                return retVal;
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Uploading File", ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Metadata for a patient-module scan, with the folder name carried in SubModule. Unlike
        /// BatchScanInformation, IsPDF and SignDate are not set here.
        /// </summary>
        public DocumentInformationView ScanInformation(int documentId, string fileName, int fileSize, string folderName)
        {
            DocumentInformationView objScan = new DocumentInformationView();
            objScan.DocumentID = documentId;
            objScan.PatientID = 0;
            objScan.PlanID = 0;
            objScan.InsuranceID = 0;
            objScan.Module = "Patient";
            objScan.SubModule = folderName;
            objScan.FileName = fileName;
            objScan.Description = "";
            objScan.IsCurrentSession = true;
            objScan.PagesPerFile = 0;
            objScan.FileSize = fileSize;
            objScan.DocumentType = "Scanned";
            objScan.RecordID = 0;
            objScan.DocumentDate = System.DateTime.Now;
            objScan.LogID = 0;
            objScan.HasType = false;
            objScan.ProviderID = 0;
            objScan.DiagnosisID = null;
            objScan.ParentDocumentID = 0;
            objScan.DicomStudyUID = "";
            objScan.SubFolderName = "";

            return objScan;
        }
        /// <summary>
        /// Uploads a scanned file with InsertScannedFile, then sends its metadata from
        /// ScanInformation, and returns the new document id. 0 comes back for an empty read or a
        /// failure before the insert. If the metadata call throws, the id already obtained is still
        /// returned.
        /// </summary>
        public int UploadFileInformation(string _serverName, string _databaseName, string _practiseID, string _userID, string _serviceURL, string _imageDBName, string path, string fileName, string folderName)
        {
            int insertDocumentId=0;
            try
            {
                _scanningStatus.methodStatus = "Uploading File to Server";
                DocumentManagerWebService DMWebService = new DocumentManagerWebService();
                DMWebService.Url = _serviceURL + "/DMWebService/DocumentManagerWebService.asmx";

                DMWebService = GetProxySettings(DMWebService);
                byte[] buffer = ReadFileFromSystemForBatchScanning(path, fileName);
                if (buffer.Length > 0)
                {
                    insertDocumentId = DMWebService.InsertScannedFile(_serverName, _databaseName, _imageDBName, _practiseID, _userID, GetCurrentDateTime(), fileName, buffer);
                    DMWebService.InsertScannedDocumentInformation(_serverName, _databaseName, _imageDBName, _practiseID, _userID, ScanInformation(insertDocumentId, fileName, buffer.Length, folderName));
                    _scanningStatus.methodStatus = "Uploading Complete";
                }
                else
                {
                    ClientStatus.UpdateErrorLog("Batch Scan Uploading Exception: ", "Zero file size cannot be uploaded.");
                    _scanningStatus.methodStatus = "Uploading Failed";
                }
                ClientStatus.UpdateErrorLog("path + fileName----", path + fileName);
                File.Delete(Path.Combine(path, fileName));
                return insertDocumentId;
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in UploadFileForBatchScanning", ex.Message);
                return insertDocumentId;
            }
        }
    }
}
