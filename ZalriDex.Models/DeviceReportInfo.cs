/*
 * Gathers one electronic device report into one object: patient, staff and roles, server details,
 * raw report bytes, and review and creation dates.
 */
using System;
using System.Collections.Generic;

namespace ZalriDex.Models
{
    public class DeviceReportInfo
    {
        /// <summary>
        /// Only the three nested objects and MedicationIds start non-null; Physicians, Technicians,
        /// ReportIDs and ReportData stay null until assigned.
        /// </summary>
        public DeviceReportInfo()
        {
            this.ServerCredentials = new ServerCredentials();
            this.PatientInfo = new PatientInfo();
            this.ReportInfo = new ReportInfo();

            MedicationIds = new List<int>();
        }

        public int ElectronicReportId { get; set; }
        public string DeviceName { get; set; }
        public string PhysicianId { get; set; }
        public string TechnicianId { get; set; }
        public string Synopsis { get; set; }
        public string LastReviewedByUsername { get; set; }
        public DateTime? LastReviewedDate { get; set; }
        public DateTime ReportDate { get; set; }
        public ReportType ReportType { get; set; }
        public List<int> MedicationIds { get; set; }
        public List<string> Physicians { get; set; }
        public List<string> Technicians { get; set; }
        public ServerCredentials ServerCredentials { get; set; }
        public PatientInfo PatientInfo { get; set; }
        public ReportInfo ReportInfo { get; set; }
        public byte[] ReportData { get; set; }
        public string ReportStatus { get; set; }
        public Guid DeviceId { get; set; }
        /// <summary>
        /// Dates and status appear both as typed values and as strings, and nothing in this class
        /// keeps LastReviewedDate and LastReviewDate in step.
        /// </summary>
        public string LastReviewDate { get; set; }
        public string CreationDate { get; set; }

        public List<string> ReportIDs { get; set; }
    }
}
