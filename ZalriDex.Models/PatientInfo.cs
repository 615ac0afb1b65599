/*
 * Holds one patient's demographics, vitals, smoking history, medications and risk factors for a
 * device report; most values are nullable, so an unset reading differs from zero.
 */
using System;
using System.Collections.Generic;

namespace ZalriDex.Models
{
    public class PatientInfo
    {
        /// <summary>
        /// Weight, height and temperature each have two unit fields; nothing here converts between
        /// them, so each is set on its own.
        /// </summary>
        public float? WeightInLb { get; set; }
        public float? HeightInCm { get; set; }
        public float? HeightInInches { get; set; }
        public float? TempInDegC { get; set; }
        public float? TempInDegF { get; set; }
        public int? SystolicBP { get; set; }
        public int? DiastolicBP { get; set; }
        public int? Pulse { get; set; }
        /// <summary>
        /// Get-only, and this class has no constructor to assign it, so it always reads null.
        /// </summary>
        public float? BMI { get; }
        public float? WeightInKg { get; set; }
        public int? RespRate { get; set; }
        public int? PainScore { get; set; }
        public string MedicalHistory { get; set; }
        public string Pacemaker { get; set; }
        /// <summary>
        /// Null until assigned, like the other lists here.
        /// </summary>
        public List<Medication> Medications { get; set; }
        public List<string> RiskFactors { get; set; }
        public List<string> LinkedPatientIds { get; set; }
        public int? SpO2 { get; set; }
        public int? SmokingQuantity { get; set; }
        public int? SmokingStartYear { get; set; }
        public string PatientNotes { get; set; }
        public int? SmokingQuitYear { get; set; }
        public string PatientDisplayId { get; set; }
        public string LastName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string PatientId { get; set; }
        public string PatientDOB { get; set; }
        /// <summary>
        /// Like BMI, it has no setter and no constructor sets it, so it reads 0.
        /// </summary>
        public int Age { get; }
        public Sex PatientSex { get; set; }
        public Race PatientRaceCode { get; set; }
        public DateTime? DOB { get; set; }

        public class Medication
        {
            public string Name { get; set; }
            public string Dosage { get; set; }
            public string Schedule { get; set; }
        }
    }
}
