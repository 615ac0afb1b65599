// Test host of the device app: starts DeviceManager with the decrypted argument as App.OnStartup
// does. With "reports <patient> <report id>" it adds a report to the sample EMR's list store and
// prints the patient's report ids (the store lives beside the entry program).
using System;
using System.Linq;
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
        new DeviceManager(CommonFunc.DeCrypt(args[0]));
    }
}
