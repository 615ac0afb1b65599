/*
 * Defines the enums that classify a device report, its result codes and the patient's sex and
 * race, plus simple id-and-name holders for page data.
 */
using System.Collections.Generic;

namespace ZalriDex.Models
{
    /// <summary>
    /// Spiro is the first member and so has value 0, making it, not Unknown, the default of an
    /// unset ReportType.
    /// </summary>
    public enum ReportType
    {
        Spiro,
        ECG,
        Unknown
    };

    public enum ReportStatus
    {
        /// <summary>
        /// Only None is zero; every other status has a distinct negative number from -1 to -12.
        /// </summary>
        None = 0,
        ReportSaved = -1,
        ReportUpdated = -2,
        ReportOpened = -3,
        SDKNotInitialized = -4,
        InvalidReportParams = -5,
        DeviceNotInstalled = -6,
        EndTest = -7,
        SaveReportException = -8,
        GetReportHasNoData = -9,
        GetReportDeviceObjConversionFailed = -10,
        GetReportException = -11,
        ReportIDIsNull = -12,        
    };

    public enum Sex
    {
        Unknown = 0,
        Male,
        Female
    };

    public enum Race
    {
        /// <summary>
        /// Later members take 1, 2, 3 and on in order, so inserting one renumbers all below it.
        /// </summary>
        Unspecified = 0,
        Caucasian,
        Black,
        Asian,
        AmericanIndian,
        Hispanic,
        AfricanAmerican,
        AfricanEuropean,
        NortheastAsian,
        SoutheastAsian,
        AmericanIndianOrAlaskaNative,
        AsianIndian,
        Chinese,
        Cuban,
        Declined,
        Filipino,
        HawaiianOrPacificIslander,
        Mexican,
        MexicanAmerican
    };
        
    public class PageInfo
    {
        public int PatientId { get; set; }
        public IEnumerable<ReportUserType> Tehcnicians { get; set; }
        public IEnumerable<ReportUserType> Physicians { get; set; }
    }

    public class ReportUserType
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
