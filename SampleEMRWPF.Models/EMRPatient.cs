/*
 * Holds a patient's demographics for the sample EMR and turns them into the IQconnect PatientInfo
 * model. The constructor fills in neutral defaults, New adds a fresh GUID id, and Clone copies
 * each value. When converting, sex is matched by numeric value and race by member name.
 */
using Melvoria.IQconnect.Models;
using System;

namespace SampleEMRWPF.Models
{
    [Serializable]
    public class EMRPatient
    {
        public string PatientId { get; set; }
        public string PatientDisplayId { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public DateTime? PatientDOB { get; set; }
        public EMRSex PatientSex { get; set; }
        public EMRRace PatientRaceCode { get; set; }
        public Double PatientWeightInKg { get; set; }
        public Double PatientHeightInCm { get; set; }

        public EMRPatient()
        {
            this.PatientId = "";
            this.PatientDisplayId = "";
            this.FirstName = "";
            this.LastName = "";
            this.MiddleName = "";
            // The birth date defaults to DateTime.MinValue rather than null, so a new patient's
            // PatientDOB.HasValue is true.
            this.PatientDOB = DateTime.MinValue;
            this.PatientSex = EMRSex.Unknown;
            this.PatientRaceCode = EMRRace.Unspecified;
            this.PatientHeightInCm = 0;
            this.PatientWeightInKg = 0;
        }
        /// <summary>
        /// Unlike the constructor, which leaves PatientId empty, this sets it to a new GUID string.
        /// </summary>
        public static EMRPatient New()
        {
            return new EMRPatient() { PatientId = Guid.NewGuid().ToString() };
        }
        /// <summary>
        /// Every property is a string, enum, double or nullable date, so the copy shares no
        /// changeable state with the original.
        /// </summary>
        public EMRPatient Clone()
        {
            EMRPatient result = new EMRPatient();
            result.PatientId = this.PatientId;
            result.PatientDisplayId = this.PatientDisplayId;
            result.FirstName = this.FirstName;
            result.LastName = this.LastName;
            result.MiddleName = this.MiddleName;
            result.PatientDOB = this.PatientDOB;
            result.PatientSex = this.PatientSex;
            result.PatientRaceCode = this.PatientRaceCode;
            result.PatientHeightInCm = this.PatientHeightInCm;
            result.PatientWeightInKg = this.PatientWeightInKg;

            return result;
        }

        public PatientInfo ToPatientInfo()
        {
            PatientInfo result = new PatientInfo();
            result.PatientId = this.PatientId;
            result.PatientDisplayId = this.PatientDisplayId;
            result.FirstName = this.FirstName;
            result.LastName = this.LastName;
            result.MiddleName = this.MiddleName;
            result.DOB = this.PatientDOB;
            // Cast by number: EMRSex.Female (2) becomes whichever Sex value is 2.
            result.PatientSex = (Sex)this.PatientSex;
            // Matched by exact, case-sensitive name: EMRRace.Caucasian becomes Race.Caucasian only
            // if Race has a member with that name, otherwise Race.Unspecified.
            result.PatientRaceCode = Enum.IsDefined(typeof(Race), this.PatientRaceCode.ToString()) ? (Race)Enum.Parse(typeof(Race), this.PatientRaceCode.ToString()) : Race.Unspecified;
            // An unset height of 0 is sent as 0, not null.
            result.HeightInCm = (float?)this.PatientHeightInCm;
            result.WeightInKg = (float?)this.PatientWeightInKg;

            return result;
        }
    }

    public enum EMRSex
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }
    public enum EMRRace
    {
        Unspecified = 0,
        Caucasian = 1,       //Aka, White
        Black = 2,
        Asian = 3,
        AmericanIndian = 4,
        Hispanic = 5,
        AfricanAmerican = 6,
        AfricanEuropean = 7
    }
}
