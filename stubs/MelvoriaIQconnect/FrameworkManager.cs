// Stand-in for the device SDK (a device host, not rebuilt here): it finds the installed devices,
// loads the report-manager plug-ins and runs a test, a review or a comparison through them. A device
// is a folder in the plug-ins folder, named after the device; the first file in it is what the
// device records. Runs are synchronous: the events are raised before the call returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Melvoria.IQconnect.Models;
using Melvoria.Utilities.IQLogUtility;
using Newtonsoft.Json;

namespace Melvoria.IQconnect
{
    public class ListProvider
    {
        public delegate IEnumerable<string> ListRetrieverFunc();
    }

    /// <summary>The SDK's entry points for an EMR application.</summary>
    public static class EMRSDK
    {
        public delegate void EndTest();

        public static event EndTest evEndTest;
        public static event DevicePlugin.ReportReady evReportReady;

        private static Core.FrameworkManager Framework { get { return Core.FrameworkManager.Instance; } }

        public static string PlugInsFolder { set { Framework.PlugInsFolder = value; } }
        public static string ReportManagersFolder { set { Framework.ReportManagersFolder = value; } }
        public static CommonSettings CommonSettings { get { return Framework.CommonSettings; } }

        public static bool Initialize() { return Framework.Initialize(); }
        public static List<DeviceInfo> GetInstalledDevices(bool refresh) { return Framework.GetInstalledDevices(refresh); }
        public static void AddListProvider(string name, ListProvider.ListRetrieverFunc provider) { Framework.ListProviders[name] = provider; }
        public static void ListenForConnections() { IQLog.LogInformation("EMRSDK - listening for device connections."); }
        public static void CleanUp() { Framework.CleanUp(); }

        public static void StartTest(Guid deviceId, PatientInfo patient, ReportInfo reportInfo, object parms)
        {
            Framework.StartTest(deviceId, patient, reportInfo, parms);
        }

        public static void ReportReview(PatientInfo patient, string reportId, ReportInfo reportInfo)
        {
            Framework.ReportReview(patient, reportId, reportInfo);
        }

        public static void CompareReports(PatientInfo patient, List<string> reportIds, ReportInfo reportInfo, bool sameType)
        {
            Framework.CompareReports(patient, reportIds, reportInfo, sameType);
        }

        internal static void RaiseReportReady(DeviceReport report)
        {
            if (evReportReady != null) evReportReady(report);
        }

        internal static void RaiseEndTest()
        {
            if (evEndTest != null) evEndTest();
        }
    }
}

namespace Melvoria.IQconnect.Core
{
    public class FrameworkManager
    {
        private static readonly FrameworkManager instance = new FrameworkManager();
        private readonly List<ReportManager> reportManagers = new List<ReportManager>();
        private readonly Dictionary<string, DeviceInfo> devices = new Dictionary<string, DeviceInfo>();
        private PatientInfo currentPatient;

        public static FrameworkManager Instance { get { return instance; } }

        public string PlugInsFolder { get; set; }
        public string ReportManagersFolder { get; set; }
        public CommonSettings CommonSettings { get; private set; }
        public Dictionary<string, ListProvider.ListRetrieverFunc> ListProviders { get; private set; }

        private FrameworkManager()
        {
            CommonSettings = new CommonSettings();
            ListProviders = new Dictionary<string, ListProvider.ListRetrieverFunc>();
        }

        /// <summary>
        /// Loads every report manager found in the report managers folder; true when there is one.
        /// </summary>
        public bool Initialize()
        {
            reportManagers.Clear();
            if (ReportManagersFolder == null || !Directory.Exists(ReportManagersFolder)) return false;
            foreach (string file in Directory.GetFiles(ReportManagersFolder, "*.dll"))
            {
                foreach (Type type in Assembly.LoadFrom(file).GetTypes().Where(t => t.IsSubclassOf(typeof(ReportManager)) && !t.IsAbstract))
                {
                    ReportManager manager = (ReportManager)Activator.CreateInstance(type);
                    manager.CommonSettings = CommonSettings.My;
                    manager.QueryPatientInfo = patientId => currentPatient;
                    reportManagers.Add(manager);
                    IQLog.LogInformation("FrameworkManager - report manager loaded: " + type.FullName);
                }
            }
            return reportManagers.Count > 0;
        }

        /// <summary>
        /// The devices in the plug-ins folder (a relative folder is the application's): one
        /// DeviceInfo per device folder, kept, so the callbacks set on it are the ones its test calls.
        /// </summary>
        public List<DeviceInfo> GetInstalledDevices(bool refresh)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, PlugInsFolder ?? "");
            if (PlugInsFolder == null || !Directory.Exists(folder)) return new List<DeviceInfo>();
            return Directory.GetDirectories(folder).OrderBy(d => d, StringComparer.Ordinal).Select(d =>
            {
                DeviceInfo device;
                if (!devices.TryGetValue(d, out device))
                    devices[d] = device = new DeviceInfo
                    {
                        DeviceName = Path.GetFileName(d),
                        DeviceId = new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(Path.GetFileName(d)))),
                        Folder = d
                    };
                return device;
            }).ToList();
        }

        /// <summary>
        /// Records a report on the device for the patient, saves it through the report managers
        /// with its data file, then raises ReportReady and EndTest.
        /// </summary>
        public void StartTest(Guid deviceId, PatientInfo patient, ReportInfo reportInfo, object parms)
        {
            DeviceInfo device = GetInstalledDevices(false).First(d => d.DeviceId == deviceId);
            currentPatient = patient;
            string recording = Directory.GetFiles(device.Folder).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
            // A spirometer makes a spirometry report; any other device a plain one.
            DeviceReport report = device.DeviceName.IndexOf("spiro", StringComparison.OrdinalIgnoreCase) > -1 ? new SpirometryReport() : new DeviceReport();
            report.PatientId = patient.PatientId;
            report.PatientInfo = patient;
            report.ReportInfo = reportInfo;
            report.ReportType = device.DeviceName;
            report.DeviceId = device.DeviceId;
            report.CreateDate = DateTime.Now;
            report.ReportData = recording == null ? new byte[0] : File.ReadAllBytes(recording);
            report.Technician = reportInfo.Technician ?? List("Technicians").FirstOrDefault();
            report.ReferredBy = reportInfo.ReferredBy ?? List("Physicians").FirstOrDefault();
            report.RequestedBy = reportInfo.RequestedBy;
            report.SupervisedBy = reportInfo.SupervisedBy;
            foreach (ReportManager manager in reportManagers)
            {
                string documentId = "";
                if (manager.SaveReport(report, ref documentId))
                {
                    manager.SaveDocumentId(report.ReportId, "NATIVE", documentId);
                    if (recording != null)
                        manager.SaveDataFile(recording, report.ReportId, Path.GetExtension(recording));
                }
            }
            if (device.ReportReadyFunc != null) device.ReportReadyFunc(report);
            EMRSDK.RaiseReportReady(report);
            if (device.EndTestFunc != null) device.EndTestFunc();
            EMRSDK.RaiseEndTest();
        }

        /// <summary>
        /// Opens a stored report and the patient's list of reports of its type, hands the report
        /// to ReportReady (its ReportId carries the report manager's code when it could not be
        /// read), then ends.
        /// </summary>
        public void ReportReview(PatientInfo patient, string reportId, ReportInfo reportInfo)
        {
            currentPatient = patient;
            foreach (ReportManager manager in reportManagers)
            {
                DeviceReport report = manager.GetReport(reportId) ?? new DeviceReport();
                List<DeviceReportInfo> reports = manager.GetReportList(patient.PatientId, report.ReportType ?? "");
                IQLog.LogInformation("FrameworkManager - review of report " + reportId + ": " + reports.Count + " report(s) of the patient.");
                EMRSDK.RaiseReportReady(report);
            }
            EMRSDK.RaiseEndTest();
        }

        /// <summary>Opens the reports to compare, then ends.</summary>
        public void CompareReports(PatientInfo patient, List<string> reportIds, ReportInfo reportInfo, bool sameType)
        {
            currentPatient = patient;
            foreach (ReportManager manager in reportManagers)
                foreach (string reportId in reportIds)
                    IQLog.LogInformation("FrameworkManager - compare: report " + reportId + " is " + (manager.GetReport(reportId) ?? new DeviceReport()).ReportId);
            EMRSDK.RaiseEndTest();
        }

        /// <summary>The measured values of a report: its DiscreteData, a JSON object of name and value.</summary>
        public Dictionary<string, DiscreteDatum> GetDiscreteData(DeviceReport report)
        {
            Dictionary<string, string> values = string.IsNullOrEmpty(report.DiscreteData) ? new Dictionary<string, string>() : JsonConvert.DeserializeObject<Dictionary<string, string>>(report.DiscreteData);
            return values.ToDictionary(v => v.Key, v => new DiscreteDatum { Value = v.Value });
        }

        /// <summary>A device's settings window: none here.</summary>
        public void StartSettings(Guid deviceId)
        {
            IQLog.LogInformation("FrameworkManager - settings of device " + deviceId + ".");
        }

        public void CleanUp()
        {
            currentPatient = null;
        }

        /// <summary>The list a provider gives; empty when it has none or fails.</summary>
        private IEnumerable<string> List(string name)
        {
            try
            {
                ListProvider.ListRetrieverFunc provider;
                return ListProviders.TryGetValue(name, out provider) ? provider() ?? new string[0] : new string[0];
            }
            catch (Exception ex)
            {
                IQLog.LogInformation("FrameworkManager - list " + name + " failed: " + ex.Message);
                return new string[0];
            }
        }
    }
}

namespace Melvoria.Utilities.IQLogUtility
{
    /// <summary>The SDK's log: lines appended to IQLog.txt in the application's folder.</summary>
    public static class IQLog
    {
        private static readonly object fileLock = new object();

        public static void LogInformation(string message)
        {
            lock (fileLock)
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IQLog.txt"), "[" + DateTime.Now + "] " + message + Environment.NewLine);
        }
    }
}
