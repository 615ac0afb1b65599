/*
 * Static entry points that forward device listing, test and settings launches, and discrete-data
 * lookup to the shared FrameworkManager instance, identifying devices by DeviceId, while the two
 * setters store callback delegates on the given DeviceInfo.
 */
using Melvoria.IQconnect.Core;
using System.Collections.Generic;

namespace Melvoria.IQconnect
{
    public class DeviceSDK
    {
        public static List<Models.DeviceInfo> GetInstalledDevices()
        {
            return FrameworkManager.Instance.GetInstalledDevices(false);
        }

        public static void StartTest(Models.DeviceInfo device, Models.PatientInfo patInfo, Models.ReportInfo repInfo, object parms = null)
        {
            // Casting parms to dynamic makes the StartTest overload get chosen at run time from
            // the argument's actual type; a null device throws before the call.
            FrameworkManager.Instance.StartTest(device.DeviceId, patInfo, repInfo, (dynamic)parms);
        }
        
        public static Dictionary<string, Models.DiscreteDatum> GetDiscreteData(Models.DeviceReport rpt)
        {
            return FrameworkManager.Instance.GetDiscreteData(rpt);
        }

        public static void StartSettings(Models.DeviceInfo device)
        {
            FrameworkManager.Instance.StartSettings(device.DeviceId);
        }

        public static void SetReportReady(Models.DeviceInfo devInfo, Models.DevicePlugin.ReportReady rptReady)
        {
            // Only assigns the delegate to this DeviceInfo object; FrameworkManager is not called
            // here.
            devInfo.ReportReadyFunc = rptReady;
        }

        public static void SetEndTest(Models.DeviceInfo devInfo, Models.DevicePlugin.EndTest endTest)
        {
            devInfo.EndTestFunc = endTest;
        }
    }
}
