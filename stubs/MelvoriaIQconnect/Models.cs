// Stand-in for the device SDK's models (Melvoria.IQconnect.Models): the types and members that the
// device app, the sample EMR models and the report manager use.
using System;
using System.Collections.Generic;

namespace Melvoria.IQconnect.Models
{
    public enum Sex
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }

    public enum Race
    {
        Unspecified = 0,
        AmericanIndianOrAlaskaNative,
        AsianIndian,
        Black,
        Chinese,
        Cuban,
        Declined,
        Filipino,
        HawaiianOrPacificIslander,
        Mexican,
        MexicanAmerican
    }

    [Serializable]
    public class ReportInfo
    {
        public string UserID { get; set; }
        public string Indication { get; set; }
        public string ReferredBy { get; set; }
        public string RequestedBy { get; set; }
        public string ReviewedBy { get; set; }
        public string SupervisedBy { get; set; }
        public string Technician { get; set; }
        public bool NoSignOff { get; set; }
    }

    [Serializable]
    public class PatientInfo
    {
        public string PatientId { get; set; }
        public string PatientDisplayId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        public DateTime? DOB { get; set; }
        public string PatientDOB { get; set; }
        public Sex PatientSex { get; set; }
        public Race PatientRaceCode { get; set; }
        public float? WeightInKg { get; set; }
        public float? HeightInCm { get; set; }
        public float? TempInDegC { get; set; }
        public float? TempInDegF { get; set; }
        public int? SystolicBP { get; set; }
        public int? DiastolicBP { get; set; }
        public int? Pulse { get; set; }
        public int? RespRate { get; set; }
        public int? PainScore { get; set; }
        public int? SpO2 { get; set; }
        public int? SmokingStartYear { get; set; }
        public int? SmokingQuitYear { get; set; }
        public int? SmokingQuantity { get; set; }
        public string MedicalHistory { get; set; }
        public string Pacemaker { get; set; }
        public string PatientNotes { get; set; }
        public List<string> LinkedPatientIds { get; set; }
        public List<string> RiskFactors { get; set; }
        public List<Medication> Medications { get; set; }

        [Serializable]
        public class Medication
        {
            public string Name { get; set; }
            public string Dosage { get; set; }
            public string Schedule { get; set; }
        }
    }

    /// <summary>A report a device made, as the SDK hands it to a report manager.</summary>
    public class DeviceReport
    {
        public string ReportId { get; set; }
        public string ReportType { get; set; }
        public string PatientId { get; set; }
        public Guid DeviceId { get; set; }
        public byte[] ReportData { get; set; }
        public string Synopsis { get; set; }
        public string DiscreteData { get; set; }
        public string Technician { get; set; }
        public string ReferredBy { get; set; }
        public string RequestedBy { get; set; }
        public string SupervisedBy { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? ReviewDate { get; set; }
        public DateTime? SignOffDate { get; set; }
        public DateTime? UploadDate { get; set; }
        public bool? Archived { get; set; }
        public bool Saved { get; set; }
        public PatientInfo PatientInfo { get; set; }
        public ReportInfo ReportInfo { get; set; }
    }

    /// <summary>A spirometer's report: a post-bronchodilator test has its date.</summary>
    public class SpirometryReport : DeviceReport
    {
        public DateTime? PostBDReportDate { get; set; }
    }

    /// <summary>A line of a patient's report list.</summary>
    public class DeviceReportInfo
    {
        public string ReportId { get; set; }
        public string PatientId { get; set; }
        public string ReportType { get; set; }
        public Guid DeviceId { get; set; }
        public string Technician { get; set; }
        public string ReferredBy { get; set; }
        public string RequestedBy { get; set; }
        public string SupervisedBy { get; set; }
        public string ReviewedBy { get; set; }
        public string DiscreteData { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? ReviewDate { get; set; }
        public DateTime? SignOffDate { get; set; }
        public DateTime? UploadDate { get; set; }
        public bool? Archived { get; set; }
    }

    /// <summary>One measured value of a report.</summary>
    public class DiscreteDatum
    {
        public string Value { get; set; }
    }

    /// <summary>A device the SDK found in its plug-ins folder.</summary>
    public class DeviceInfo
    {
        public Guid DeviceId { get; set; }
        public string DeviceName { get; set; }
        /// <summary>The device's plug-in folder; its first file is what the device records.</summary>
        public string Folder { get; set; }
        public DevicePlugin.ReportReady ReportReadyFunc { get; set; }
        public DevicePlugin.EndTest EndTestFunc { get; set; }
    }

    public class DevicePlugin
    {
        public delegate void ReportReady(DeviceReport report);

        public delegate void EndTest();
    }

    /// <summary>The settings the SDK shares with report managers.</summary>
    public class MySettings
    {
        public string Database { get; set; }
        public bool DemoMode { get; set; }
    }

    public class CommonSettings
    {
        public CommonSettings()
        {
            My = new MySettings();
        }

        public bool DemoMode { get; set; }
        public MySettings My { get; private set; }
    }

    /// <summary>
    /// Base of a report-manager plug-in: the SDK loads its subclasses from the report managers
    /// folder and saves and reads reports through them.
    /// </summary>
    public abstract class ReportManager
    {
        public delegate PatientInfo QueryPatientInfoFunc(string patientId);

        public MySettings CommonSettings { get; set; }
        public QueryPatientInfoFunc QueryPatientInfo { get; set; }

        public abstract bool SaveReport(DeviceReport devRpt, ref string documentId);
        public abstract DeviceReport GetReport(string reportId, string format = "NATIVE");
        public abstract List<DeviceReportInfo> GetReportList(string patientId);
        public abstract List<DeviceReportInfo> GetReportList(string patientId, string reportType);
        public abstract List<DeviceReportInfo> GetReportList(string patientId, Guid pluginId);
        public abstract bool SaveDocumentId(string reportId, string format, string documentId);
        public abstract bool SaveDataFile(string filename, string reportId, string type);
        public abstract string GetDataFile(string reportId, string type);
        public abstract bool DataFileExists(string reportId, string type);
        public abstract bool DeleteDataFile(string reportId, string type);
    }
}
