// Test host of the device app: starts DeviceManager with the decrypted argument as App.OnStartup
// does. With "reports <patient> <report id>" it adds a report to the sample EMR's list store and
// prints the patient's report ids; with "datafile <report id> <type>" it asks the report manager
// whether the report's data file exists, deletes it and asks again (both stores live beside the
// entry program).
using System;
using System.Linq;
using System.Reflection;
using Melvoria.IQconnect.Models;
using MidMarkEMRWPF;
using SampleEMRWPF.Models;

static class Program
{
    static void Main(string[] args)
    {
        if (args[0] == "reports")
        {
            EMRReport.AddReport(args[1], new EMRReport { PatientId = args[1], ReportId = args[2], DeviceId = Guid.NewGuid().ToString() });
            Console.WriteLine(string.Join(",", EMRReport.GetReportList(args[1]).Select(r => r.ReportId)));
            return;
        }
        if (args[0] == "datafile")
        {
            ReportManager manager = (ReportManager)Activator.CreateInstance(Assembly.LoadFrom("ReportManagers/SampleReportManager.dll").GetType("SampleReportManager.SampleReportManager"));
            Console.WriteLine(manager.DataFileExists(args[1], args[2]) + "," + manager.DeleteDataFile(args[1], args[2]) + "," + manager.DataFileExists(args[1], args[2]));
            return;
        }
        new DeviceManager(CommonFunc.DeCrypt(args[0]));
    }
}
