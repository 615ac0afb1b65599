/*
 * Drives one device test or report session with the EMR SDK from a JSON request string, and
 * reports outcomes to a local client utility over HTTPS. Construction does all the work: it sets
 * the SDK's plugin and report-manager folders, initializes the SDK, parses the request and checks
 * the named device is installed. It then registers list providers and event handlers and starts a
 * review, a comparison or a new test. The parsed request is kept in a field so later callbacks can
 * read it, and the report ID from evReportReady is held until evEndTest turns it into a status
 * code. Every step catches and logs its own exceptions, so failures show only in the log or as a
 * posted status.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using ZalriDex.Models;
using Microsoft.Win32;
using Melvoria.IQconnect;
using Newtonsoft.Json;
using SampleEMRWPF.Models;
using Melvoria.IQconnect.Models;
using EMRSDK = Melvoria.IQconnect.EMRSDK;
using DeviceReportInfo = ZalriDex.Models.DeviceReportInfo;
using Melvoria.Utilities.IQLogUtility;
using System.Net.Http;

namespace MidMarkEMRWPF
{
    public class DeviceManager
    {
        /// <summary>
        /// Parsed request, set by ToggleWindow before OpenWindow runs. AddCommonSettings and the
        /// technician and physician list callbacks read it later, so it must be non-null by the
        /// time they run.
        /// </summary>
        private DeviceReportInfo _objDeviceReportInfo { get; set; }

        /// <summary>
        /// Report ID taken from evReportReady. It starts at 0 and stays 0 if no report arrives,
        /// which evEndTest maps to ReportIDIsNull.
        /// </summary>
        private int? reportId = 0;

        /// <summary>
        /// The folder properties are set before EMRSDK.Initialize runs. Any exception is logged and
        /// swallowed, so the caller gets an object even when no session started.
        /// </summary>
        public DeviceManager(string strDecrypt)
        {
            try
            {
                IQLog.LogInformation(this.GetType().ToString() + " - Inside DeviceManager().");

                SetPluginsFolder();
                SetReportManagersFolder();
                Initialize(strDecrypt);
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".DeviceManager() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }
        }

        /// <summary>
        /// Parsing happens only after the SDK initializes, so a failed SDK start posts
        /// SDKNotInitialized and never InvalidReportParams.
        /// </summary>
        private void Initialize(string strDecrypt)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside Initialize().");

            try
            {
                if (!EMRSDK.Initialize())
                    MidmarkReportStatus((int)ReportStatus.SDKNotInitialized);
                else
                    ToggleWindow(strDecrypt);
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".Initialize() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }
        }

        private void SetReportManagersFolder()
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside SetReportManagersFolder().");

            try
            {
                // Path.Combine with a trailing backslash yields, for example,
                // "C:\App\ReportManagers\" for an application directory "C:\App".
                string assemblyDir = EMRReport.GetApplicationDirectory();
                string reportManagersFolder = Path.Combine(assemblyDir, @"ReportManagers\");

                IQLog.LogInformation(this.GetType().ToString() + " - Report Manager Folder = [" + reportManagersFolder + "]");

                EMRSDK.ReportManagersFolder = reportManagersFolder;
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".SetReportManagersFolder() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }
        }

        private string GetInstallLocation()
        {
            string installLocation = string.Empty;

            IQLog.LogInformation(this.GetType().ToString() + " - Inside GetInstallLocation().");

            try
            {
                // Opens the first product's key under the 32-bit Uninstall view and falls back to
                // the second. A missing fallback key or a missing InstallLocation value throws
                // inside the try, so the method returns an empty string rather than failing.
                RegistryKey localKey = Registry.LocalMachine;
                localKey = localKey.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{D4C20E69-F108-4BEE-8973-10FF38E82A8A}", true);
                if (localKey == null)
                {
                    RegistryKey localKeyx = Registry.LocalMachine;
                    localKeyx = localKeyx.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\{F8DB3681-2210-40FA-B214-6C2196703EE1}", true);
                    installLocation = localKeyx.GetValue("InstallLocation").ToString();
                }
                else
                    installLocation = localKey.GetValue("InstallLocation").ToString();
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".GetInstallLocation() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }

            IQLog.LogInformation(this.GetType().ToString() + " - InstallLocation = [" + installLocation + "]");

            return installLocation;
        }

        private string GetFormattedInstallLocation()
        {
            string installLocation = string.Empty;

            IQLog.LogInformation(this.GetType().ToString() + " - Inside GetFormattedInstallLocation().");

            try
            {
                // Example: "C:\A\Plugins\B\C\" has directory "C:\A\Plugins\B\C", which splits into
                // C:, A, Plugins, B, C and rebuilds as "C:\A\Plugins\". With no Plugins segment,
                // the whole directory comes back with a trailing backslash. An empty install path
                // makes this step throw, so an empty result is logged.
                var installPath = GetInstallLocation();
                string[] installFolders = Path.GetDirectoryName(installPath).Split(Path.DirectorySeparatorChar);

                foreach (string splitDir in installFolders)
                {
                    installLocation = installLocation + splitDir + "\\";

                    if(splitDir == "Plugins")
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".GetFormattedInstallLocation() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }

            IQLog.LogInformation(this.GetType().ToString() + " - Plugins Folder Path = [" + installLocation + "]");

            return installLocation;
        }

        private void SetPluginsFolder()
        {
            try
            {
                IQLog.LogInformation(this.GetType().ToString() + " - Inside SetPluginsFolder(). InstallLocation = [" + AppConfigHelpers.InstallLocation + "]");
                // Only a non-empty configured path is assigned to the SDK's plugins folder;
                // otherwise the property is left untouched.
                if (!string.IsNullOrEmpty(AppConfigHelpers.InstallLocation))
                    EMRSDK.PlugInsFolder = AppConfigHelpers.InstallLocation;
                else
                    IQLog.LogInformation(this.GetType().ToString() + " - Plugins Folder Path is empty.");
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".SetPluginsFolder() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }
        }

        private void ToggleWindow(string strDecrypt)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside ToggleWindow().");

            try
            {
                // On malformed JSON, ParseDeviceInfo has already posted InvalidReportParams and
                // returned null. An uninstalled device posts DeviceNotInstalled inside
                // IsDeviceInstalled, so neither branch reports anything here.
                DeviceReportInfo objDeviceReportInfo = ParseDeviceInfo(strDecrypt);
                _objDeviceReportInfo = objDeviceReportInfo;

                if (objDeviceReportInfo != null)
                {
                    if (IsDeviceInstalled(objDeviceReportInfo))
                    {
                        OpenWindow(objDeviceReportInfo);
                    }
                }
                else
                    IQLog.LogInformation(this.GetType().ToString() + " - Device Report Info Object is null.");
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".ToggleWindow() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }
        }

        private void OpenWindow(DeviceReportInfo objDeviceReportInfo)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside OpenWindow().");

            try
            {
                // Handlers are subscribed before the session is started so that events raised by
                // it reach them; each handler unsubscribes itself when it fires.
                SetDemoMode();

                if (AppConfigHelpers.ListenForConnection)
                    ListenForDeviceConnections();

                EMRSDK.evEndTest += new EMRSDK.EndTest(EMRSDK_evEndTest);
                EMRSDK.evReportReady += EMRSDK_evReportReady;

                // AddCommonSettings and both list providers read _objDeviceReportInfo, which
                // ToggleWindow set just before calling this method.
                AddCommonSettings();

                AddTechnicianListProvider();
                AddPhysicianListProvider();

                // Chooses the session type. A positive ElectronicReportId opens that report for
                // review. Otherwise a non-empty ReportIDs list compares those reports, and
                // anything else starts a new test. For example, ElectronicReportId 0 with an empty
                // ReportIDs list goes to StartTest.
                if (objDeviceReportInfo.ElectronicReportId > 0)
                {
                    IQLog.LogInformation(this.GetType().ToString() + " - Starting Report Review.");
                    EMRSDK.ReportReview(PatientInfo(objDeviceReportInfo.PatientInfo), objDeviceReportInfo.ElectronicReportId.ToString(), ReportInfo(objDeviceReportInfo.ReportInfo));
                }
                else
                {
                    // IsDeviceInstalled ran this same lookup and returned true before OpenWindow
                    // was called.
                    var deviceInfo = GetInstalledDeviceInfo(objDeviceReportInfo.DeviceName);

                    IQLog.LogInformation(this.GetType().ToString() + " - Starting Test.");

                    if (objDeviceReportInfo.ReportIDs != null && objDeviceReportInfo.ReportIDs.Count > 0)
                    {
                        // The comparison gets an empty ReportInfo rather than a mapped copy of the
                        // request's ReportInfo.
                        var reportInfo = new Melvoria.IQconnect.Models.ReportInfo();

                        EMRSDK.CompareReports(PatientInfo(objDeviceReportInfo.PatientInfo), objDeviceReportInfo.ReportIDs,
                                    reportInfo,
                                    true);                        
                    }
                    else
                        EMRSDK.StartTest(deviceInfo.DeviceId, PatientInfo(objDeviceReportInfo.PatientInfo), ReportInfo(objDeviceReportInfo.ReportInfo), null);
                }
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".OpenWindow() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }
        }

        private Melvoria.IQconnect.Models.ReportInfo ReportInfo(ZalriDex.Models.ReportInfo _objReportInfo)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside ReportInfo().");

            // Copies eight fields one by one. A null source throws on the first copy; the catch
            // logs it and the method returns null, which callers pass straight to the SDK.
            Melvoria.IQconnect.Models.ReportInfo objReportInfo = new Melvoria.IQconnect.Models.ReportInfo();

            try
            {
                objReportInfo.UserID = _objReportInfo.UserID;
                objReportInfo.Indication = _objReportInfo.Indication;
                objReportInfo.NoSignOff = _objReportInfo.NoSignOff;
                objReportInfo.ReferredBy = _objReportInfo.ReferredBy;
                objReportInfo.RequestedBy = _objReportInfo.RequestedBy;
                objReportInfo.ReviewedBy = _objReportInfo.ReviewedBy;
                objReportInfo.SupervisedBy = _objReportInfo.SupervisedBy;
                objReportInfo.Technician = _objReportInfo.Technician;

                return objReportInfo;
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".ReportInfo() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }
            return null;
        }

        private Melvoria.IQconnect.Models.PatientInfo PatientInfo(ZalriDex.Models.PatientInfo _objPatientInfo)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside PatientInfo().");

            // Scalar fields are assigned directly, while sex, race and medications go through
            // helpers that translate between the two enum sets and list types. A null source makes
            // the method log and return null.
            Melvoria.IQconnect.Models.PatientInfo objPatientInfo = new Melvoria.IQconnect.Models.PatientInfo();

            try
            {
                objPatientInfo.FirstName = _objPatientInfo.FirstName;
                objPatientInfo.LastName = _objPatientInfo.LastName;
                objPatientInfo.MiddleName = _objPatientInfo.MiddleName;
                objPatientInfo.DOB = _objPatientInfo.DOB;
                objPatientInfo.WeightInKg = _objPatientInfo.WeightInKg;
                objPatientInfo.HeightInCm = _objPatientInfo.HeightInCm;
                objPatientInfo.SystolicBP = _objPatientInfo.SystolicBP;
                objPatientInfo.DiastolicBP = _objPatientInfo.DiastolicBP;
                objPatientInfo.SmokingStartYear = _objPatientInfo.SmokingStartYear;
                objPatientInfo.SmokingQuitYear = _objPatientInfo.SmokingQuitYear;
                objPatientInfo.SmokingQuantity = _objPatientInfo.SmokingQuantity;
                objPatientInfo.LinkedPatientIds = _objPatientInfo.LinkedPatientIds;
                objPatientInfo.MedicalHistory = _objPatientInfo.MedicalHistory;
                objPatientInfo.Pacemaker = _objPatientInfo.Pacemaker;
                objPatientInfo.PainScore = _objPatientInfo.PainScore;
                objPatientInfo.PatientDisplayId = _objPatientInfo.PatientDisplayId;
                objPatientInfo.PatientDOB = _objPatientInfo.PatientDOB;
                objPatientInfo.PatientId = _objPatientInfo.PatientId;
                objPatientInfo.PatientNotes = _objPatientInfo.PatientNotes;
                objPatientInfo.Pulse = _objPatientInfo.Pulse;
                objPatientInfo.RespRate = _objPatientInfo.RespRate;
                objPatientInfo.RiskFactors = _objPatientInfo.RiskFactors;
                objPatientInfo.SpO2 = _objPatientInfo.SpO2;
                objPatientInfo.TempInDegC = _objPatientInfo.TempInDegC;
                objPatientInfo.TempInDegF = _objPatientInfo.TempInDegF;

                BindPatientSex(objPatientInfo, _objPatientInfo);

                BindPatientRaceCode(objPatientInfo, _objPatientInfo);

                BindMedications(objPatientInfo, _objPatientInfo);

                return objPatientInfo;
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".PatientInfo() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }
            return null;
        }

        private void BindMedications(Melvoria.IQconnect.Models.PatientInfo objPatientInfo, ZalriDex.Models.PatientInfo _objPatientInfo)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside BindMedications().");

            try
            {
                // A null source list still produces an empty list rather than null.
                var listMedications = new List<Melvoria.IQconnect.Models.PatientInfo.Medication>();
                if (_objPatientInfo.Medications != null)
                {
                    foreach (ZalriDex.Models.PatientInfo.Medication objMedication in _objPatientInfo.Medications)
                    {
                        var medication = new Melvoria.IQconnect.Models.PatientInfo.Medication();
                        medication.Schedule = objMedication.Schedule;
                        medication.Name = objMedication.Name;
                        medication.Dosage = objMedication.Dosage;
                        listMedications.Add(medication);
                    }
                }

                objPatientInfo.Medications = listMedications;
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".BindMedications() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }
        }

        private void BindPatientSex(Melvoria.IQconnect.Models.PatientInfo objPatientInfo, ZalriDex.Models.PatientInfo _objPatientInfo)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside BindPatientSex().");

            try
            {
                // Any value other than Male or Female, including an unset one, becomes Unknown.
                if (_objPatientInfo.PatientSex == ZalriDex.Models.Sex.Male)
                    objPatientInfo.PatientSex = Melvoria.IQconnect.Models.Sex.Male;
                else if (_objPatientInfo.PatientSex == ZalriDex.Models.Sex.Female)
                    objPatientInfo.PatientSex = Melvoria.IQconnect.Models.Sex.Female;
                else
                    objPatientInfo.PatientSex = Melvoria.IQconnect.Models.Sex.Unknown;
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".BindPatientSex() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }
        }

        private void BindPatientRaceCode(Melvoria.IQconnect.Models.PatientInfo objPatientInfo, ZalriDex.Models.PatientInfo _objPatientInfo)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside BindPatientRaceCode().");

            try
            {
                // Only the ten listed race values are translated. Any other value leaves
                // PatientRaceCode at the new SDK object's default.
                if (_objPatientInfo.PatientRaceCode == ZalriDex.Models.Race.AmericanIndianOrAlaskaNative)
                    objPatientInfo.PatientRaceCode = Melvoria.IQconnect.Models.Race.AmericanIndianOrAlaskaNative;
                else if (_objPatientInfo.PatientRaceCode == ZalriDex.Models.Race.AsianIndian)
                    objPatientInfo.PatientRaceCode = Melvoria.IQconnect.Models.Race.AsianIndian;
                else if (_objPatientInfo.PatientRaceCode == ZalriDex.Models.Race.Black)
                    objPatientInfo.PatientRaceCode = Melvoria.IQconnect.Models.Race.Black;
                else if (_objPatientInfo.PatientRaceCode == ZalriDex.Models.Race.Chinese)
                    objPatientInfo.PatientRaceCode = Melvoria.IQconnect.Models.Race.Chinese;
                else if (_objPatientInfo.PatientRaceCode == ZalriDex.Models.Race.Cuban)
                    objPatientInfo.PatientRaceCode = Melvoria.IQconnect.Models.Race.Cuban;
                else if (_objPatientInfo.PatientRaceCode == ZalriDex.Models.Race.Declined)
                    objPatientInfo.PatientRaceCode = Melvoria.IQconnect.Models.Race.Declined;
                else if (_objPatientInfo.PatientRaceCode == ZalriDex.Models.Race.Filipino)
                    objPatientInfo.PatientRaceCode = Melvoria.IQconnect.Models.Race.Filipino;
                else if (_objPatientInfo.PatientRaceCode == ZalriDex.Models.Race.HawaiianOrPacificIslander)
                    objPatientInfo.PatientRaceCode = Melvoria.IQconnect.Models.Race.HawaiianOrPacificIslander;
                else if (_objPatientInfo.PatientRaceCode == ZalriDex.Models.Race.Mexican)
                    objPatientInfo.PatientRaceCode = Melvoria.IQconnect.Models.Race.Mexican;
                else if (_objPatientInfo.PatientRaceCode == ZalriDex.Models.Race.MexicanAmerican)
                    objPatientInfo.PatientRaceCode = Melvoria.IQconnect.Models.Race.MexicanAmerican;
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".BindPatientRaceCode() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }
        }

        private DeviceReportInfo ParseDeviceInfo(string strDecrypt)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside ParseDeviceInfo().");

            DeviceReportInfo objDeviceReportInfo = null;
            try
            {
                // Malformed JSON throws and is reported as InvalidReportParams. A JSON null
                // literal returns null without any status being posted.
                objDeviceReportInfo = JsonConvert.DeserializeObject<DeviceReportInfo>(strDecrypt);
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".ParseDeviceInfo() - Entered Catch Block - Exception: " + Convert.ToString(e));

                MidmarkReportStatus((int)ReportStatus.InvalidReportParams);
            }

            return objDeviceReportInfo;
        }

        private bool IsDeviceInstalled(DeviceReportInfo objDeviceReportInfo)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside IsDeviceInstalled().");

            try
            {
                // A missing device and an exception both return false, but only the missing-device
                // case posts DeviceNotInstalled.
                DeviceInfo deviceInfo = GetInstalledDeviceInfo(objDeviceReportInfo.DeviceName);

                if (deviceInfo == null)
                {
                    IQLog.LogInformation(this.GetType().ToString() + " - Device is not installed. Device Name = [" + objDeviceReportInfo.DeviceName + "]");

                    MidmarkReportStatus((int)ReportStatus.DeviceNotInstalled);
                    return false;
                }
                    
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".IsDeviceInstalled() - Entered Catch Block - Exception: " + Convert.ToString(e));

                return false;
            }

            IQLog.LogInformation(this.GetType().ToString() + " - Device is installed. Device Name = [" + objDeviceReportInfo.DeviceName + "]");

            return true;
        }

        private DeviceInfo GetInstalledDeviceInfo(string deviceName)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside GetInstalledDeviceInfo().");

            try
            {
                // Matching is case-insensitive and by substring, and the first match in SDK order
                // wins. A request name "holter" matches an installed "Holter Recorder", and an
                // empty name matches the first device.
                var listDevices = EMRSDK.GetInstalledDevices(false);

                if (listDevices != null && listDevices.Count > 0)
                {
                    IQLog.LogInformation(this.GetType().ToString() + " - Device information found. Device Name = [" + deviceName + "]");

                    return listDevices.Where(x => x.DeviceName.ToLower().Contains(deviceName.ToLower())).FirstOrDefault();
                }
                else
                {
                    IQLog.LogInformation(this.GetType().ToString() + " - No Device information found. Device Name = [" + deviceName + "]");

                    return null;
                }
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".GetInstalledDeviceInfo() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }
            return null;
        }

        private void AddPhysicianListProvider()
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside AddPhysicianListProvider().");

            //Physicians
            ListProvider.ListRetrieverFunc ptf = GetPhysicianList;
            // Registers GetPhysicianList under the "Physicians" key; the names come from the
            // parsed request, not from the SDK.
            EMRSDK.AddListProvider("Physicians", ptf);
        }

        private void AddTechnicianListProvider()
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside AddTechnicianListProvider().");

            //Technicians
            ListProvider.ListRetrieverFunc ttf = GetTechList;
            EMRSDK.AddListProvider("Technicians", ttf);
        }

        private IEnumerable<string> GetTechList()
        {
            // Returns the request's list unchanged; the log shows only the first name, or nothing
            // for an empty list. A null list makes FirstOrDefault throw to the caller, since this
            // method has no try block.
            IQLog.LogInformation(this.GetType().ToString() + " - Inside GetTechList(). Technician = [" + _objDeviceReportInfo.Technicians.FirstOrDefault() + "]");

            return _objDeviceReportInfo.Technicians;
        }

        private IEnumerable<string> GetPhysicianList()
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside GetPhysicianList(). Physician = [" + _objDeviceReportInfo.Physicians.FirstOrDefault() + "]");

            return _objDeviceReportInfo.Physicians;
        }

        private void AddCommonSettings()
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside AddCommonSettings().");

            try
            {
                // The configured ServiceUri overwrites the URL from the request before it is
                // packed. The Database setting is eight values joined by hyphens in the order
                // listed, e.g. "S1-DB-U-12-5-3-4-170". A null ServerCredentials, ReportInfo or
                // PatientInfo throws, is logged and leaves the setting unchanged.
                _objDeviceReportInfo.ServerCredentials.ServiceURL = AppConfigHelpers.ServiceUri;
                EMRSDK.CommonSettings.My.Database = string.Format("{0}-{1}-{2}-{3}-{4}-{5}-{6}-{7}", _objDeviceReportInfo.ServerCredentials.ServerName,
                                                                                                     _objDeviceReportInfo.ServerCredentials.DatabaseName,
                                                                                                     _objDeviceReportInfo.ServerCredentials.ServiceURL,
                                                                                                     _objDeviceReportInfo.ServerCredentials.PracticeId,
                                                                                                     _objDeviceReportInfo.ReportInfo.UserID,
                                                                                                     _objDeviceReportInfo.PhysicianId,
                                                                                                     _objDeviceReportInfo.TechnicianId,
                                                                                                     _objDeviceReportInfo.PatientInfo.HeightInCm);

                IQLog.LogInformation(this.GetType().ToString() + " - CommonSettings = [" + EMRSDK.CommonSettings.My.Database + "]");
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".AddCommonSettings() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }
        }

        private void ListenForDeviceConnections()
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside ListenForDeviceConnections().");

            EMRSDK.ListenForConnections();
        }

        private void SetDemoMode()
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside SetDemoMode().");

            try
            {
                // Any argument equal to "demo", compared case-insensitively, or the DemoMode
                // config flag turns demo mode on. Nothing here turns it off.
                string[] argv = Environment.GetCommandLineArgs();

                if (argv.Where(x => x.ToLower() == "demo").ToList().Count > 0)
                    EMRSDK.CommonSettings.DemoMode = true;

                if (AppConfigHelpers.DemoMode)
                    EMRSDK.CommonSettings.DemoMode = true;

                IQLog.LogInformation(this.GetType().ToString() + " - Demo mode is = [" + EMRSDK.CommonSettings.DemoMode.ToString() + "]");
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".SetDemoMode() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }
        }

        #region EventHandlersEnd

        private void EMRSDK_evEndTest()
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside EMRSDK_evEndTest().");

            try
            {
                // Unsubscribes itself so a later end-of-test event does not run this again, then
                // cleans up the SDK before posting the final status.
                EMRSDK.evEndTest -= new EMRSDK.EndTest(EMRSDK_evEndTest);
                EMRSDK.CleanUp();

                // A positive ID becomes the ReportSaved code, and 0 or null then become
                // ReportIDIsNull. For example, 57 posts ReportSaved and 0 posts ReportIDIsNull,
                // while a negative ID is posted unchanged.
                reportId = reportId > 0 ? (int)ReportStatus.ReportSaved : reportId;

                IQLog.LogInformation(this.GetType().ToString() + " - Report ID = [" + reportId + "]");

                int rptId = (reportId == null || reportId == 0) ? (int)ReportStatus.ReportIDIsNull : reportId.Value;
                MidmarkReportStatus(rptId);
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".EMRSDK_evEndTest() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }
        }

        private void EMRSDK_evReportReady(DeviceReport deviceReport)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside EMRSDK_evReportReady().");

            try
            {
                // Unsubscribes before parsing, so only the first report is seen. A non-numeric
                // ReportId throws in int.Parse, is logged and leaves reportId at 0.
                EMRSDK.evReportReady -= EMRSDK_evReportReady;

                reportId = int.Parse(deviceReport.ReportId);

                IQLog.LogInformation(this.GetType().ToString() + " - Report ID = [" + reportId + "]");
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".EMRSDK_evReportReady() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }
        }
        #endregion

        private void MidmarkReportStatus(int reportStatus)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside MidmarkReportStatus(). Report Status = [" + reportStatus + "]");

            try
            {
                // InstallerRunning supplies the local client utility's port, and the status code
                // travels as the rptId query value of a GET. A non-OK reply or an exception is
                // only logged; there is no retry.
                var objHttpWebRequestManager = new HTTPWebRequestManager();
                var installerPortNumber = objHttpWebRequestManager.InstallerRunning();

                using (HttpResponseMessage response = objHttpWebRequestManager.HTTPWebRequest(
                                                                                      new Uri(@"https://client.localserver.example:" +
                                                                                              installerPortNumber + "/midmarkreportstatus?rptId=" + reportStatus),
                                                                                      "GET", "application/json", null, null))
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        IQLog.LogInformation(this.GetType().ToString() + " - Request Sent to Client Utility.");
                    }
                    else
                        IQLog.LogInformation(this.GetType().ToString() + " - Request could not be sent to Client Utility. StatusCode = [" + response.StatusCode + "]");
                }
            }
            catch (Exception e)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".MidmarkReportStatus() - Entered Catch Block - Exception: " + Convert.ToString(e));
            }
        }
    }
}
