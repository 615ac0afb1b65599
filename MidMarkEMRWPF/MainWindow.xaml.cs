/*
 * Hosts an EMRSDK device session whose result is reported to a local client. On load it sets demo
 * mode, optionally listens for device connections and subscribes to the SDK's report-ready and
 * end-test events. Report-ready stores the report id. End-test cleans up the SDK, finds the
 * client's port, sends the stored id to a report-status endpoint and closes the window. Each SDK
 * handler unsubscribes itself so it runs once. The list-provider and settings helpers read
 * objDeviceReportInfo, which must be assigned before they run.
 */
using Melvoria.IQconnect;
using Melvoria.IQconnect.Models;
using Melvoria.Utilities.IQLogUtility;
using ZalriDex.Models;
using DeviceReportInfo = ZalriDex.Models.DeviceReportInfo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace MidMarkEMRWPF
{
    public partial class MainWindow : Window
    {
        public DeviceReportInfo objDeviceReportInfo { get; set; }
        /// <summary>
        /// Stays null until a report id parses; -999 is sent in its place.
        /// </summary>
        private int? reportId;
        public MainWindow()
        {
            InitializeComponent();

            // MainWindow_Closed detaches both of these handlers.
            Loaded += MainWindow_Loaded;
            Closed += MainWindow_Closed;


        }

        void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            SetDemoMode();

            if (AppConfigHelpers.ListenForConnection) ListenForDeviceConnections();
            EMRSDK.evEndTest += EMRSDK_evEndTest;
            EMRSDK.evReportReady += EMRSDK_evReportReady;

        }

        void EMRSDK_evEndTest()
        {
            try
            {
                // Unsubscribing first means a repeated end-test event cannot send a second status
                // request.
                EMRSDK.evEndTest -= EMRSDK_evEndTest;
                EMRSDK.CleanUp();

                var httpWebRequestManager = new HTTPWebRequestManager();
                var port = httpWebRequestManager.InstallerRunning();
                // With reportId 42 the query is "rptId=42", and with no id it is "rptId=-999". The
                // port is whatever InstallerRunning found, which can be 0.
                var Uri = new System.Uri("https://client.localserver.example:" + port.ToString() + "/midmarkreportstatus?rptId=" + (reportId.HasValue ? reportId: -999));
                var response = httpWebRequestManager.HTTPWebRequest(Uri, "GET",
                                                                     "application/json",null);
                
               // Any non-OK status, including the 500 produced when the request threw, is only
               // logged.
               if(response.StatusCode != System.Net.HttpStatusCode.OK)
                    IQLog.LogInformation(this.GetType().ToString() + " - Request could not be sent to Client Utility. StatusCode = [" + response.StatusCode + "]");
            }
            catch (Exception ex)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".EMRSDK_evEndTest() - Entered Catch Block - Exception: " + Convert.ToString(ex));
            }
            // Runs whether or not the request succeeded; closing raises Closed, which calls
            // CleanUp again.
            Close();
        }

        private void SendRequest()
        {
           
        }

        void EMRSDK_evReportReady(DeviceReport deviceReport)
        {
            try
            {
                // Detaching before parsing limits handling to the first report.
                EMRSDK.evReportReady -= EMRSDK_evReportReady;
                // int.Parse throws on a null or non-numeric id; the empty catch then leaves
                // reportId null, so -999 is reported.
                reportId = int.Parse(deviceReport.ReportId);
           }
            catch 
            {

            }
        }

        void MainWindow_Closed(object sender, EventArgs e)
        {
            this.Loaded -= MainWindow_Loaded;
            Closed -= MainWindow_Closed;
            EMRSDK.CleanUp();
        }


        private void ListenForDeviceConnections()
        {
            EMRSDK.ListenForConnections();
        }

        private void AddPhysicianListProvider()
        {
            var listRetrieverFunc = new ListProvider.ListRetrieverFunc(GetPhysicianList);
            // The SDK calls GetPhysicianList through this delegate, so objDeviceReportInfo must be
            // set by then or a NullReferenceException follows.
            EMRSDK.AddListProvider("Physicians", listRetrieverFunc);
        }

        private void AddTechnicianListProvider()
        {
            var listRetrieverFunc = new ListProvider.ListRetrieverFunc(GetTechList);
            EMRSDK.AddListProvider("Technicians", listRetrieverFunc);
        }
     

        private void SetDemoMode()
        {
            string[] CommandLines = Environment.GetCommandLineArgs();
            // Matches a "demo" argument case-insensitively. Neither this check nor the config flag
            // ever turns demo mode off.
            if (CommandLines.Where(x => x.ToLower() == "demo").ToList().Count > 0)
                EMRSDK.CommonSettings.DemoMode = true;

            if (AppConfigHelpers.DemoMode) EMRSDK.CommonSettings.DemoMode = true;
        }

        private IEnumerable<string> GetTechList()
        {
            return objDeviceReportInfo.Technicians;
        }

        private IEnumerable<string> GetPhysicianList()
        {
            return objDeviceReportInfo.Physicians;
        }

        private void btnClick_Yes(object sender, RoutedEventArgs e)
        {
            try
            {
            }
            catch (Exception)
            {

            }
        }

        private void AddCommonSettings()
        {
            try
            {
                EMRSDK.CommonSettings.My.DemoMode = true;
                // Joins seven values with hyphens; for example A, B, C, 1, 2, 3, 4 gives
                // "A-B-C-1-2-3-4". DemoMode is set before this, so it stays true even if a null
                // member makes the format throw.
                EMRSDK.CommonSettings.My.Database = string.Format("{0}-{1}-{2}-{3}-{4}-{5}-{6}",
                                                                objDeviceReportInfo.ServerCredentials.ServerName,
                                                                objDeviceReportInfo.ServerCredentials.DatabaseName,
                                                                objDeviceReportInfo.ServerCredentials.ServiceURL,
                                                                objDeviceReportInfo.ServerCredentials.PracticeId,
                                                                objDeviceReportInfo.ReportInfo.UserID,
                                                                objDeviceReportInfo.PhysicianId,
                                                                objDeviceReportInfo.TechnicianId);
            }
            catch (Exception)
            {

            }
        }

        private void btnClick_No(object sender, RoutedEventArgs e)
        {

        }
    }
}
