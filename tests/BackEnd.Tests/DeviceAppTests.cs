using Melvoria.IQconnect;
using MidMarkEMRWPF;
using Newtonsoft.Json.Linq;
using SampleReportManager.DocumentManagerWebService;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The device app: DeviceManager started with an encrypted order as App starts it, the device
    /// SDK stand-in running the test through the report manager into the document service, and the
    /// result code reaching the tray program.
    /// </summary>
    public class DeviceAppTests : IDisposable
    {
        private static readonly string host = FindHost();
        /// <summary>
        /// xUnit builds one instance per test, so each test has its own patient. That lets
        /// StoredReport's Single see only this test's report in the shared document service.
        /// </summary>
        private readonly string patientId = "P-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly TrayProgram tray = new TrayProgram();

        public DeviceAppTests()
        {
            tray.WaitForStatus();
            // The same request is sent between runs below, before a run whose code is read.
            TrayProgram.Get(1234, "/midmarkreportstatus?rptId=0");
            Directory.CreateDirectory(Path.Combine(host, "Plugins", "Resting ECG"));
            // The device records the plug-in folder's first file. The patient id in it makes each
            // test's recording differ, and the tests compare these bytes.
            File.WriteAllText(Path.Combine(host, "Plugins", "Resting ECG", "recording.pdf"), "%PDF-1.4 ecg of " + patientId);
        }

        public void Dispose()
        {
            tray.Dispose();
        }

        private static string FindHost()
        {
            DirectoryInfo folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test's bin folder. If no parent holds tests/DeviceAppHost, Parent
            // becomes null and FullName throws.
            while (!Directory.Exists(Path.Combine(folder.FullName, "tests", "DeviceAppHost")))
                folder = folder.Parent;
            return Path.Combine(folder.FullName, "tests", "DeviceAppHost", "bin", "Debug", "net48");
        }

        /// <summary>
        /// An ElectronicReportId of 0 runs a new test, while a stored report's id reviews that
        /// report.
        /// </summary>
        private string Order(string deviceName, int electronicReportId = 0)
        {
            return new JObject
            {
                ["DeviceName"] = deviceName, ["ElectronicReportId"] = electronicReportId, ["PhysicianId"] = "11", ["TechnicianId"] = "12",
                ["Physicians"] = new JArray("Dr. House"), ["Technicians"] = new JArray("Tech A"),
                ["ServerCredentials"] = new JObject { ["ServerName"] = "5352", ["DatabaseName"] = "4442", ["PracticeId"] = "37" },
                ["PatientInfo"] = new JObject { ["PatientId"] = patientId, ["PatientDisplayId"] = "MRN77", ["FirstName"] = "Jane", ["HeightInCm"] = 170, ["PatientSex"] = "Female", ["SystolicBP"] = 120, ["DiastolicBP"] = 80 },
                ["ReportInfo"] = new JObject { ["UserID"] = "797F", ["Indication"] = "chest pain", ["Technician"] = "Tech A" }
            }.ToString();
        }

        /// <summary>Runs the device app with the order, encrypted as the web application sends it.</summary>
        private static string Run(params string[] args)
        {
            // Each argument is quoted, so the encrypted order reaches the app as one argument.
            ProcessStartInfo start = new ProcessStartInfo("mono", "DeviceAppHost.exe " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                WorkingDirectory = host, UseShellExecute = false, RedirectStandardOutput = true
            };
            // MONO_IOMAP=all makes Mono ignore case and backslashes in file paths.
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process app = Process.Start(start))
            {
                // Output is read to its end before waiting, so a full pipe cannot stall the app.
                // The app gets at most 60 s.
                string output = app.StandardOutput.ReadToEnd();
                Assert.True(app.WaitForExit(60000));
                return output.Trim();
            }
        }

        private static string Status()
        {
            return (string)JObject.Parse(TrayProgram.Get(1234, "/getstatus"))["methodStatus"];
        }

        private DeviceReportInfo StoredReport(ReportType type = ReportType.ECG)
        {
            DocumentManagerWebService service = new DocumentManagerWebService { Url = TrayProgram.DocumentServiceUrl + "/DMWebService/DocumentManagerWebService.asmx" };
            // Lists this patient's reports of that type, which must be exactly one, then reads the
            // whole record by its id.
            DeviceReportInfo[] reports = service.MelvoriaReportsByPatientID(new DeviceReportInfo { ReportType = type, PatientInfo = new PatientInfo { PatientId = patientId } });
            return service.MelvoriaReportByID(new DeviceReportInfo { ElectronicReportId = reports.Single().ElectronicReportId });
        }

        [Fact]
        public void Test_OnAnInstalledDevice_SavesTheReportWithThePatient_AndSendsReportSaved()
        {
            // Deleting the log means the check below sees only this run's lines. The patient's
            // display id must not be written there.
            File.Delete(Path.Combine(host, "IQLog.txt"));
            Run(CommonFunc.EnCrypt(Order("ecg")));

            // -1 is the code sent for a saved report.
            Assert.Equal("-1", Status());
            DeviceReportInfo report = StoredReport();
            Assert.Equal("MRN77", report.PatientInfo.PatientDisplayId);
            Assert.Equal(ZalriDex.Models.Sex.Female, report.PatientInfo.PatientSex);
            Assert.Equal(120, report.PatientInfo.SystolicBP);
            Assert.Equal("chest pain", report.ReportInfo.Indication);
            Assert.Equal(File.ReadAllBytes(Path.Combine(host, "Plugins", "Resting ECG", "recording.pdf")), report.ReportData);
            Assert.Equal("True,True,False", Run("datafile", report.ElectronicReportId.ToString(), ".pdf"));
            Assert.DoesNotContain("MRN77", File.ReadAllText(Path.Combine(host, "IQLog.txt")));
        }

        /// <summary>
        /// The report manager as the SDK calls it: a spirometry report saved again after a failed
        /// add (id 0) is added, with its post-bronchodilator status.
        /// </summary>
        [Fact]
        public void SaveReport_AfterAFailedAdd_AddsTheSpirometryReport_AsPostBD()
        {
            SampleReportManager.SampleReportManager manager = new SampleReportManager.SampleReportManager
            {
                CommonSettings = new Melvoria.IQconnect.Models.MySettings { Database = "5352-4442-" + TrayProgram.DocumentServiceUrl + "-37-797F-11-12-170" }
            };
            Melvoria.IQconnect.Models.SpirometryReport spiro = new Melvoria.IQconnect.Models.SpirometryReport
            {
                ReportId = "0", ReportType = "Spirometer SX", PatientId = patientId, PostBDReportDate = DateTime.Now, ReportData = new byte[] { 1, 2 },
                PatientInfo = new Melvoria.IQconnect.Models.PatientInfo { PatientId = patientId }, ReportInfo = new Melvoria.IQconnect.Models.ReportInfo()
            };
            string documentId = "";

            Assert.True(manager.SaveReport(spiro, ref documentId));
            Assert.Equal("Post-BD", StoredReport(ReportType.Spiro).ReportStatus);
        }

        [Fact]
        public void Test_OnASpirometer_SavesTheSpirometryReportWhole_AndReviewsIt()
        {
            Directory.CreateDirectory(Path.Combine(host, "Plugins", "Spirometer SX"));
            File.WriteAllText(Path.Combine(host, "Plugins", "Spirometer SX", "flow.csv"), "FEV1,FVC\n3.1,4.0\n" + patientId);
            Run(CommonFunc.EnCrypt(Order("spiro")));

            Assert.Equal("-1", Status());
            DeviceReportInfo report = StoredReport(ReportType.Spiro);
            Assert.Equal("MRN77", report.PatientInfo.PatientDisplayId);
            Assert.Equal("Pre-BD", report.ReportStatus);
            Assert.Equal(File.ReadAllBytes(Path.Combine(host, "Plugins", "Spirometer SX", "flow.csv")), report.ReportData);
            TrayProgram.Get(1234, "/midmarkreportstatus?rptId=0");
            // Runs the device again on the stored spirometry report's id, as a review.
            Run(CommonFunc.EnCrypt(Order("spiro", report.ElectronicReportId)));
            Assert.Equal("-1", Status());
        }

        /// <summary>The SDK facade (008): callbacks set on an installed device fire when its test ends.</summary>
        [Fact]
        public void DeviceSDK_StartTest_CallsTheReportReadyAndEndTestCallbacksSetOnTheDevice()
        {
            // PlugInsFolder is static and stays set for later tests in this process.
            EMRSDK.PlugInsFolder = Path.Combine(host, "Plugins");
            Melvoria.IQconnect.Models.DeviceInfo ecg = DeviceSDK.GetInstalledDevices().Single(d => d.DeviceName == "Resting ECG");
            Melvoria.IQconnect.Models.DeviceReport ready = null;
            bool ended = false;
            DeviceSDK.SetReportReady(ecg, r => ready = r);
            // ended becomes true only if ReportReady has already fired, so this also checks the
            // order of the two callbacks.
            DeviceSDK.SetEndTest(ecg, () => ended = ready != null);

            // The device is looked up again, so callbacks set on one DeviceInfo must reach the
            // same device when it is found anew.
            DeviceSDK.StartTest(DeviceSDK.GetInstalledDevices().Single(d => d.DeviceName == "Resting ECG"), new Melvoria.IQconnect.Models.PatientInfo { PatientId = patientId }, new Melvoria.IQconnect.Models.ReportInfo());
            Assert.Equal(File.ReadAllBytes(Path.Combine(host, "Plugins", "Resting ECG", "recording.pdf")), ready.ReportData);
            Assert.True(ended);
        }

        [Fact]
        public void Review_OfASavedReport_EndsWithItsCode()
        {
            Run(CommonFunc.EnCrypt(Order("ecg")));
            TrayProgram.Get(1234, "/midmarkreportstatus?rptId=0");

            Run(CommonFunc.EnCrypt(Order("ecg", StoredReport().ElectronicReportId)));
            Assert.Equal("-1", Status());
            // No stored report has this id, and the run ends with -9.
            Run(CommonFunc.EnCrypt(Order("ecg", int.MaxValue)));
            Assert.Equal("-9", Status());
        }

        [Fact]
        public void AnOrderForADeviceNotInstalled_SendsMinus6_AndTextThatIsNotJson_SendsMinus5()
        {
            Run(CommonFunc.EnCrypt(Order("holter")));
            Assert.Equal("-6", Status());
            // The text decrypts but is not JSON, which gives -5.
            Run(CommonFunc.EnCrypt("not an order"));
            Assert.Equal("-5", Status());
        }

        [Fact]
        public void EmrReportListStore_ReadsBackWhatWasAdded_ByPatient()
        {
            Directory.CreateDirectory(Path.Combine(host, "Data"));
            // Each run adds the report to the patient's list and prints that patient's list. R9,
            // stored for another patient, must not appear.
            Run("reports", patientId, "R1");
            Run("reports", "P-other", "R9");
            Assert.Equal("R1,R2", Run("reports", patientId, "R2"));
            string list = Path.Combine(host, "Data", "ReportList.dat");
            byte[] stored = File.ReadAllBytes(list);
            // A list that cannot be read must be left as it is by the next run, and is restored
            // afterwards for the other tests.
            File.WriteAllBytes(list, new byte[] { 1, 2, 3 });
            try
            {
                Run("reports", patientId, "R3");
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(list));
            }
            finally
            {
                File.WriteAllBytes(list, stored);
            }
        }
    }
}
