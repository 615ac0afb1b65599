/*
 * Carries the people named on a report, its indication and user, and a NoSignOff flag that is
 * false unless set.
 */
namespace ZalriDex.Models
{
    public class ReportInfo
    {
        public string ReferredBy { get; set; }
        public string RequestedBy { get; set; }
        public string ReviewedBy { get; set; }
        public string SupervisedBy { get; set; }
        public string Technician { get; set; }
        public string Indication { get; set; }
        public string UserID { get; set; }
        public bool NoSignOff { get; set; }
    }
}
