/*
 * Stores and loads per-application settings and per-hardware calibration data as files under a
 * shared application-data folder, all through one lazily created instance. Each method builds a
 * folder path from site, application or plugin, user and hardware IDs, and validatePath creates
 * that folder before any read or write, so reading with new IDs leaves an empty folder rather than
 * failing. The byte-array saves first move the folder's existing files into a History subfolder
 * and then write the new file. The object overload of SaveSettings serializes straight to
 * Settings.mset without that step. The generic getters read the bytes and deserialize them as XML
 * through a reader that refuses DTDs.
 */
using System;
using System.Text;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

namespace Melvoria.Utilities.SettingsManager
{
    public class SettingsManager
    {
        //private class variables
        private static SettingsManager _instance;

        /// <summary>
        /// Forms part of the root path, so changing it after use sends later reads and writes to a
        /// different folder.
        /// </summary>
        public string ApplicationName = "IQconnect";
        public string SettingsFileExt = ".mset";
        /// <summary>
        /// GetCalibration only picks up files with this extension, so changing it hides
        /// calibrations saved earlier.
        /// </summary>
        public string CalibrationFileExt = ".mcal";

        #region Constructor and Initializers
        //private constructor
        private SettingsManager()
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Create and return a Singleton instance of the 
        /// SettingsManager object.
        /// </summary>
        public static SettingsManager Instance
        {
            get
            {
                try
                {
                    if (_instance == null)
                    {
                        _instance = new SettingsManager();
                    }
                    return _instance;
                }
                catch
                {
                    throw;
                }
            }
        }

        public int SaveCalibration(string PluginID, string HardwareID, byte[] CalibrationData, string SiteID = null, string UserID = null)
        {
            // With SiteID null, PluginID "P1" and HardwareID "H1", this gives root +
            // "Site\Plugins\P1\Calibration\H1\". The path depends only on SiteID, PluginID and
            // HardwareID.
            string AppDataPath = string.Format("{0}{1}\\Plugins\\{2}\\{3}\\{4}\\", this.getSettingsRootPath(), SiteID ?? "Site", PluginID, "Calibration", HardwareID);

            // The name carries the time to the second. A second save within the same second reuses
            // the name, but the earlier file has already been moved to History, so the write does
            // not clash.
            string filename = "Calibration" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + this.CalibrationFileExt;

            AppDataPath = this.validatePath(AppDataPath);

            string historyPath = this.validatePath(AppDataPath + "\\History\\");

            // GetFiles is not recursive, so History's own contents stay put, while every top-level
            // file is moved, whatever its extension.
            string[] filesToMove = Directory.GetFiles(AppDataPath);

            foreach (string file in filesToMove)
            {
                // An earlier copy of the same name in History is replaced, as SaveSettings does.
                string historyFile = historyPath + Path.GetFileName(file);
                // File.Move throws if the target exists, so any older copy with the same name is
                // removed first. History therefore keeps one file per name.
                if (File.Exists(historyFile))
                    File.Delete(historyFile);
                File.Move(file, historyFile);
            }

            File.WriteAllBytes(AppDataPath + filename, CalibrationData);

            return 0;
        }

        public byte[] GetCalibration(string PluginID, string HardwareID, string SiteID = null, string UserID = null)
        {
            string AppDataPath = string.Format("{0}{1}\\Plugins\\{2}\\{3}\\{4}\\", this.getSettingsRootPath(), SiteID ?? "Site", PluginID, "Calibration", HardwareID);

            AppDataPath = this.validatePath(AppDataPath);

            // After a save, the previous files sit in History, so normally the only top-level
            // match is the newest calibration. If several exist, the first one returned is used.
            string[] resources = Directory.GetFiles(AppDataPath, "*" + this.CalibrationFileExt);

            if (resources.Length == 0)
            {
                return null;
            }

            return File.ReadAllBytes(resources[0]);
        }

        public T GetCalibration<T>(string PluginID, string HardwareID, string SiteID = null, string UserID = null)
        {
            T toReturn;
            byte[] calData = this.GetCalibration(PluginID, HardwareID, SiteID, UserID);

            if (calData == null)
            {
                // With no stored data, reference types come back as null and value types as their
                // zero value.
                return default(T);
            }
            else
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                StreamReader sr = new StreamReader(new MemoryStream(calData), Encoding.UTF8);

                toReturn = (T)serializer.Deserialize(this.createSafeReader(sr));
            }

            return toReturn;
        }

        public int SaveSettings(string AppName, byte[] settingsByte, string SiteID = null, string UserID = null)
        {
            try
            {

                // With SiteID and UserID null, this gives root + "Site\AppName\DefaultUser\".
                string AppDataPath = string.Format("{0}{1}\\{2}\\{3}\\", this.getSettingsRootPath(), SiteID ?? "Site", AppName, UserID ?? "DefaultUser");

                string filename = "Settings" + this.SettingsFileExt;

                AppDataPath = this.validatePath(AppDataPath);

                string historyPath = this.validatePath(AppDataPath + "\\History\\");

                string[] filesToMove = Directory.GetFiles(AppDataPath);

                foreach(string file in filesToMove)
                {
                    string historyFile = historyPath + Path.GetFileName(file);
                    if (File.Exists(historyFile))
                    {
                        File.Delete(historyFile);
                    }
                    File.Move(file, historyFile);
                }

                // The file name is fixed, so History only ever holds the single previous
                // Settings.mset.
                File.WriteAllBytes(AppDataPath + filename, settingsByte);
            
                return 0;
            }
            catch
            {
                throw;
            }
        }

        public int SaveSettings(string AppName, object settingsClass, string SiteID = null, string UserID = null)
        {
            try
            {

                string AppDataPath = string.Format("{0}{1}\\{2}\\{3}\\", this.getSettingsRootPath(), SiteID ?? "Site", AppName, UserID ?? "DefaultUser");

                string filename = "Settings" + this.SettingsFileExt;

                AppDataPath = this.validatePath(AppDataPath);

                //save file to appdata for settings storage
                XmlSerializer serializer = new XmlSerializer(settingsClass.GetType());
                // This overwrites Settings.mset in place and archives nothing. The StreamWriter
                // writes UTF-8, which matches how GetSettings<T> decodes the bytes.
                using (StreamWriter sw = new StreamWriter(AppDataPath + filename))
                {
                    serializer.Serialize(sw, settingsClass);
                }

                return 0;
            }
            catch
            {
                throw;
            }
        }

        public byte[] GetSettings(string AppName, string SiteID = null, string UserID = null)
        {
            try
            {

                string AppDataPath = string.Format("{0}{1}\\{2}\\{3}\\", this.getSettingsRootPath(), SiteID ?? "Site", AppName, UserID ?? "DefaultUser");

                AppDataPath = validatePath(AppDataPath);

                // Any top-level file counts, not just .mset files. History is a subfolder and is
                // not listed.
                string[] userResources = Directory.GetFiles(AppDataPath);

                if (userResources.Length == 0)
                {
                    // If a user's folder is empty, the call falls back to the DefaultUser folder.
                    // The retry passes a null UserID, so the recursion stops after one level.
                    if (UserID != null)
                    {
                        return this.GetSettings(AppName, SiteID, null);
                    }
                    else
                    {
                        return null;
                    }
                }

                return File.ReadAllBytes(userResources[0]);
            }
            catch
            {
                throw;
            }
        }

        public T GetSettings<T>(string AppName, string SiteID = null, string UserID = null)
        {
            T toReturn;
            byte[] settingsByte = this.GetSettings(AppName, SiteID, UserID);

            if (settingsByte == null)
            {
                return default(T);
            }
            else
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                StreamReader sr = new StreamReader(new MemoryStream(settingsByte), Encoding.UTF8);

                toReturn = (T)serializer.Deserialize(this.createSafeReader(sr));
            }

            return toReturn;
        }
        #endregion

        #region Private Methods
        private string getSettingsRootPath()
        {
            // The root folder is created on demand, each time a path is built.
            return this.validatePath(this.getApplicationRootPath());
        }

        private string getApplicationRootPath()
        {
            return System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Melvoria\\" + this.ApplicationName + "\\";
        }

        /// <summary>
        /// CreateDirectory does nothing if the folder already exists. It also creates any missing
        /// parent folders.
        /// </summary>
        private string validatePath(string path)
        {
            //Validate Directory exists
            Directory.CreateDirectory(path);
            //Append Trailing slash if not appended
            if (!path.EndsWith("\\"))
            {
                // Callers join file names directly onto the result, so it must end in a separator.
                path += "\\";
            }

            return path;
        }

        private XmlReader createSafeReader(TextReader reader)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // A document that contains a DTD raises an XmlException instead of being parsed.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            // With no resolver, no external entities or schemas are fetched while reading.
            settings.XmlResolver = null;
            return XmlReader.Create(reader, settings);
        }
        #endregion
    }
}
