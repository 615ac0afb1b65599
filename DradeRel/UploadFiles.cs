/*
 * Uploads one file described by a parameter dictionary and reports progress through the shared
 * ClientStatus instance. Keys param0 to param7 hold the service base URL, server, database, image
 * database, practice, user, document id and an encrypted file path. uploadFile reads the bytes
 * through ReadFileFromSystem, which decrypts the path with DeCrypt, and then hands them with the
 * other parameters to DMServiceWrapper.FileUploader. Errors are written to methodStatus and the
 * error log rather than thrown. EnCrypt and DeCrypt XOR each character with a stream built from
 * growing prefixes of a fixed key and use hex text.
 */
using DradeRel.HelperClasses;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace DradeRel
{
    class UploadFiles
    {
        /// <summary>
        /// Singleton status object; each stage below overwrites its methodStatus text.
        /// </summary>
        ClientStatus _uploadingStatus;

        string _FileName;

        Dictionary<string, string> parameters;
        ProxySetting _proxySettings;
        DMServiceWrapper _DMWebService;

        /// <summary>
        /// Each getter indexes the dictionary directly, so a missing key throws
        /// KeyNotFoundException.
        /// </summary>
        private string GetFilePath()
        {
            return parameters["param7"];
        }
        private string GetDocumentId()
        {
            return parameters["param6"];
        }
        private string GetUserId()
        {
            return parameters["param5"];
        }
        private string GetPracticeId()
        {
            return parameters["param4"];
        }
        private string GetImageDBName()
        {
            return parameters["param3"];
        }
        private string GetDBName()
        {
            return parameters["param2"];
        }
        private string GetServerName()
        {
            return parameters["param1"];
        }
        private string GetServiceBaseURL()
        {
            return parameters["param0"];
        }

        /// <summary>
        /// The current UTC time, formatted in the current culture and passed through EnCrypt.
        /// </summary>
        private string GetCurrentDateTime()
        {
            return EnCrypt(DateTime.UtcNow.ToString());
        }

        public string EnCrypt(string textData)
        {
            char keyChar, textChar;
            string key = "ENCRYPTION_KEY";
            string keyStream = "";
            string result = "";

            int keyLength = 0;

            // Texts of one or two characters start the prefix length at 1. Longer texts start at
            // 0, so their first key-stream segment is empty.
            if (textData.Length <= 2)
            {
                keyLength = 1;
            }

            // Appends ever-longer prefixes of the key and wraps to length 0 after the whole key.
            // For a 4-character text the segments have lengths 0, 1, 2 and 3, so the first four
            // stream characters are key[0], key[0], key[1], key[0].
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
                int xor = keyChar ^ textChar;
                string hex = xor.ToString("X");
                // Pads to two digits, so an XOR of 10 gives "0A". An XOR above 0xFF produces more
                // than two digits.
                if (hex.Length == 1)
                {
                    hex = "0" + hex;
                }
                result += hex;
            }

            return result;
        }

        /// <summary>
        /// Keeps a reference to the caller's dictionary, not a copy, and creates its own
        /// ProxySetting and DMServiceWrapper.
        /// </summary>
        public UploadFiles(Dictionary<string, string> _parameter)
        {
            _proxySettings = new ProxySetting();
            parameters = _parameter;
            _uploadingStatus = ClientStatus.Instance;
            _DMWebService = new DMServiceWrapper();
        }

        /// <summary>
        /// Status moves from "Uploading File" to "Uploading Completed" once FileUploader returns.
        /// It becomes "Uploading DD_Failed" when no bytes were read, which covers both an empty
        /// file and a read error, and this overwrites the status ReadFileFromSystem set. Exceptions
        /// from FileUploader or the parameter lookups are caught here.
        /// </summary>
        public void uploadFile()
        {
            try
            {
                _uploadingStatus.methodStatus = "Uploading File";
                byte[] _fileString = ReadFileFromSystem();
                if (_fileString.Length > 0)
                {
                    _DMWebService.FileUploader(GetServerName(), GetDBName(), GetPracticeId(), GetUserId(), GetServiceBaseURL(), GetDocumentId(), GetImageDBName(), _fileString);
                    _uploadingStatus.methodStatus = "Uploading Completed";
                }
                else _uploadingStatus.methodStatus = "Uploading DD_Failed";
            }
            catch (Exception _ex)
            {
                _uploadingStatus.methodStatus = "Error in uploading: " + _ex.Message;
                ClientStatus.UpdateErrorLog("Error in Uploading", _ex.Message);
            }
        }

        /// <summary>
        /// Any failure (missing param7, bad hex, an unreadable file) sets the status, logs it and
        /// returns an empty array instead of throwing.
        /// </summary>
        public byte[] ReadFileFromSystem()
        {
            try
            {
                string fileName = GetFilePath();
                fileName = DeCrypt(fileName);
                byte[] rgDocPdf = File.ReadAllBytes(fileName);
                return rgDocPdf;
            }
            catch (Exception e)
            {
                _uploadingStatus.methodStatus = "Error in opening file : " + e.Message;
                ClientStatus.UpdateErrorLog("Error in opening file", e.Message);
                return new byte[0];
            }
        }

        #region Decrypting String...
        /// <summary>
        /// Reads the input as two-digit hex pairs, so 2n characters yield n characters and an odd
        /// trailing character is ignored. The prefix length always starts at 1 here, so 3 pairs use
        /// key[0], key[0], key[1]. A non-hex pair makes int.Parse throw FormatException.
        /// </summary>
        public string DeCrypt(string encrypedText)
        {
            char keyChar, textChar;
            int xor;
            string result = "";
            string keyStream = "";
            string key = "ENCRYPTION_KEY";

            int len = encrypedText.Length / 2;
            int keyLength = 1;
            for (int i = 0; i < len; i++)
            {
                keyStream += key.Substring(0, keyLength);
                keyLength++;
                if (keyLength > key.Length)
                    keyLength = 0;
            }
            for (int i = 0; i < len; i++)
            {
                keyChar = Convert.ToChar(keyStream.Substring(i, 1));
                textChar = Convert.ToChar(int.Parse(encrypedText.Substring(i * 2, 2), NumberStyles.HexNumber));
                xor = keyChar ^ textChar;
                result = result + Convert.ToChar(xor);
            }
            return result;
        }
        #endregion Decrypting String...
    }
}
