using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Melvoria.IQconnect.Models;
using System;

namespace SampleEMRWPF.Models
{
    [Serializable]
    public class EMRReport
    {
        public string ReportId { get; set; }
        public string ReportType { get; set; }      //"EKG", "Spirometry", etc.
        public string DeviceId { get; set; }
        public string PatientId { get; set; }
        public DateTime? CreateDate { get; set; }
        public string Technician { get; set; }
        public string DeviceName { get; set; }
        public Image DeviceIcon { get; set; }
        public bool? Archived { get; set; }
        public string ReferredBy { get; set; }
        public string RequestedBy { get; set; }
        public DateTime? ReviewDate { get; set; }
        public DateTime? SignOffDate { get; set; }
        public string SupervisedBy { get; set; }
        public DateTime? UploadDate { get; set; }
        public string DiscreteData { get; set; }
        public string Synopsis { get; set; }
        public ReportInfo ReportInfo { get; set; }

        public static string DATAPATH = @"Data\";
        public static string DATAFILE = @"ReportList.dat";

        public static List<EMRReport> GetReportList()
        {
            try
            {
                //  This is just file from the Data folder of the sample EMR app; you would read your list of PDF reports from storage of your choosing
                string appFolder = GetApplicationDirectory();
                string dataFilePath = Path.Combine(appFolder, DATAPATH + DATAFILE);
                using (Stream stream = File.OpenRead(dataFilePath))
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    return (List<EMRReport>)formatter.Deserialize(stream);
                }
            }
            catch (FileNotFoundException)
            {
                //  If the file isn't there...
            }
            catch (DirectoryNotFoundException)
            {
            }
            //  Return an empty list
            return new List<EMRReport>();
        }

        public static List<EMRReport> GetReportList(String patientId)
        {
            List<EMRReport> allReports = GetReportList();

            //  Filter original list of all reports to just those of the matching patient id
            return allReports.Where(x => x.PatientId == patientId).ToList();
        }

        public static void AddReport(String patientId, EMRReport report)
        {
            if (String.IsNullOrWhiteSpace(patientId)) return;
            //  Read the current list of reports
            List<EMRReport> reportList = GetReportList();
            //  Look for the report we're adding
            int index = reportList.FindIndex(x => x.ReportId == report.ReportId);
            //  If so, update the report with the new data; otherwise, add it to the end
            if (index >= 0) reportList[index] = report; else reportList.Add(report);

            //  Save the new list back to file (replace the existing file)
            string appFolder = GetApplicationDirectory();
            string dataFilePath = Path.Combine(appFolder, DATAPATH + DATAFILE);
            using (Stream stream = File.Open(dataFilePath, FileMode.Create))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(stream, reportList);
            }
        }

        public static string GetApplicationDirectory()
        {
            Assembly assembly = Assembly.GetEntryAssembly();
            return Path.GetDirectoryName(assembly.Location);
        }
        public DeviceReportInfo ToDeviceReportInfo()
        {
            DeviceReportInfo result = new DeviceReportInfo();
            result.ReportId = this.ReportId;
            result.PatientId = this.PatientId;
            result.ReportType = this.ReportType;
            result.DeviceId = new Guid(this.DeviceId);
            result.CreateDate = this.CreateDate;
            result.Technician = this.Technician;
            result.Archived = this.Archived;
            result.ReferredBy = this.ReferredBy;
            result.RequestedBy = this.RequestedBy;
            result.ReviewDate = this.ReviewDate;
            result.SignOffDate = this.SignOffDate;
            result.SupervisedBy = this.SupervisedBy;
            result.UploadDate = this.UploadDate;
            result.ReviewedBy = this.ReportInfo != null ? this.ReportInfo.ReviewedBy : "";
            result.DiscreteData = this.DiscreteData;

            return result;
        }
    }
}
