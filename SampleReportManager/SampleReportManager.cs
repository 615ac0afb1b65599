/*
 * Saves, fetches and lists device reports through a document-manager ASMX web service, and maps
 * report ids to data-file paths in a local EMR folder. Each web-service path first runs
 * BindCommonSettings, which splits the dash-separated CommonSettings.Database string into instance
 * fields (server, database, URL, practice, user and default ids). It then builds a new service
 * proxy pointed at that URL. A save chooses add or update from the incoming ReportId. An add
 * gathers patient, report and credential objects into one DeviceReportInfo and posts it, while an
 * update posts a smaller record keyed by the existing id. Results travel back on the DeviceReport
 * itself (Saved, and ReportId holding either the new id or a ReportStatus code), because most
 * helpers catch and log their own errors instead of throwing. The file methods all derive their
 * path from GetDataFile, so copying, checking and deleting agree on one name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melvoria.IQconnect.Models;
using SampleEMRWPF.Models;
using Melvoria.Utilities.IQLogUtility;

namespace SampleReportManager
{
    /// <summary>
    /// Holds the parsed connection settings and the service proxy in instance fields, so one
    /// instance carries state from call to call: the update-mode flag, the duplicate guard and the
    /// settings from the last BindCommonSettings all persist.
    /// </summary>
    public class SampleReportManager : Melvoria.IQconnect.Models.ReportManager
    {
        /// <summary>
        /// Returns true only when the report is non-null and its Saved flag ends up true, as set by
        /// the add or update helper from the service reply. Nothing is sent when the report or its
        /// ReportData is null, or when BindCommonSettings finds a required setting blank. In those
        /// cases the incoming Saved value is returned unchanged.
        /// </summary>
        public override bool SaveReport(DeviceReport devRpt, ref String documentId)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside SaveReport()");
            try
            {
                if (devRpt != null && devRpt.ReportData != null)
                {
                    IQLog.LogInformation(this.GetType().ToString() + " - Update mode = [" + isUpdateMode.ToString() + "]");
                    // Passing false lets BindCommonSettings recompute isUpdateMode from this
                    // report's ReportId before the branch below reads it.
                    if(BindCommonSettings(devRpt, false))
                    { 
                        // A fresh proxy is built on every save, so a changed server URL in the
                        // settings takes effect on the next call.
                        documentManagerWebService = new DocumentManagerWebService.DocumentManagerWebService();
                        documentManagerWebService.Url = serverUrl + "/DMWebService/DocumentManagerWebService.asmx";

                        if(!isUpdateMode)
                            AddReport(devRpt);
                        else
                        {
                            // An update-mode report is sent only while isRestrictDuplicate is
                            // false. This class only ever sets that flag to true, after a
                            // successful add or update. So once one save has succeeded on this
                            // instance, later update-mode saves send nothing and return whatever
                            // Saved the report already carries.
                            if(!isRestrictDuplicate)
                                UpdateReport(devRpt);
                        }
                    }
                }
                else
                    IQLog.LogInformation(this.GetType().ToString() + " - Device Report Object or Device Report Data is null");
            }
            catch (Exception ex)
            {
                // The -8 report id marks a failed save.
                devRpt.Saved = false;
                devRpt.ReportId = Convert.ToString((int)ZalriDex.Models.ReportStatus.SaveReportException);
                IQLog.LogInformation(this.GetType().ToString() + ".SaveReport() - Entered Catch Block - Exception: " + Convert.ToString(ex));
            }

            // The null check lets a null report reach the log line and return false.
            bool saved = devRpt != null && devRpt.Saved;
            IQLog.LogInformation(this.GetType().ToString() + " - Device Saved = [" + saved.ToString() + "]");

            return saved;
        }

        /// <summary>
        /// Returns the fields mapped from the service record on success; otherwise it returns an
        /// empty report whose ReportId holds a ReportStatus code. If the settings are incomplete,
        /// the empty report comes back with its default ReportId. If ConvertToDeviceReport throws,
        /// the result is null.
        /// </summary>
        public override DeviceReport GetReport(string electronicReportId, string format = "NATIVE")
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside GetReport()");

            DeviceReport devRpt = new DeviceReport();

            try
            {
                // isGet true leaves isUpdateMode as the last save left it.
                if(BindCommonSettings(devRpt, true))
                { 
                    documentManagerWebService = new DocumentManagerWebService.DocumentManagerWebService();
                    documentManagerWebService.Url = serverUrl + "/DMWebService/DocumentManagerWebService.asmx";

                    try
                    { 
                        DocumentManagerWebService.DeviceReportInfo objDeviceReportInfo = new DocumentManagerWebService.DeviceReportInfo();
                        // A non-numeric id makes int.Parse throw, which the inner catch turns into
                        // the GetReportException code.
                        objDeviceReportInfo.ElectronicReportId = int.Parse(electronicReportId);

                        DocumentManagerWebService.ReportInfo reportInfo = new DocumentManagerWebService.ReportInfo();
                        reportInfo.UserID = encryptedUserId;
                        objDeviceReportInfo.ReportInfo = reportInfo;

                        // The lookup sends only the id, the encrypted user id from settings and
                        // the server credentials.
                        BindServerCredentials(objDeviceReportInfo);
                        DocumentManagerWebService.DeviceReportInfo objMelvoriaReportByID = documentManagerWebService.MelvoriaReportByID(objDeviceReportInfo);
                        if (objMelvoriaReportByID == null)
                        {
                            IQLog.LogInformation(this.GetType().ToString() + " - Could not get the report.");
                            devRpt.ReportId = Convert.ToString((int)ZalriDex.Models.ReportStatus.GetReportHasNoData);
                        }
                        else
                        {
                            IQLog.LogInformation(this.GetType().ToString() + " - Report Information found.");
                            // A returned record with a zero or negative ElectronicReportId is not
                            // converted; for example, a reply carrying id 0 yields the
                            // conversion-failed code.
                            if (objMelvoriaReportByID.ElectronicReportId > 0)
                                devRpt = ConvertToDeviceReport(objMelvoriaReportByID);
                            else
                                devRpt.ReportId = Convert.ToString((int)ZalriDex.Models.ReportStatus.GetReportDeviceObjConversionFailed);
                        }
                    }
                    catch (Exception)
                    {
                        devRpt.ReportId = Convert.ToString((int)ZalriDex.Models.ReportStatus.GetReportException);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the lookup, such as building the proxy, are only logged, and
                // the empty report is returned without a status code.
                IQLog.LogInformation(this.GetType().ToString() + ".GetReport() - Error occurred in GetReport: " + Convert.ToString(ex));
            }
            return devRpt;
        }

        /// <summary>
        /// Builds the request in a fixed order: patient and report parts first, then credentials,
        /// then BindDeviceReportInfo, which copies the report fields and attaches both parts, and
        /// finally the post. Each Bind helper catches its own errors. A failing step therefore
        /// leaves its object partly filled, and the post still goes ahead with it.
        /// </summary>
        private void AddReport(DeviceReport devRpt)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside AddReport()");
            try
            { 
                DocumentManagerWebService.PatientInfo objPatientInfo = new DocumentManagerWebService.PatientInfo();
                DocumentManagerWebService.ReportInfo objReportInfo = new DocumentManagerWebService.ReportInfo();
                DocumentManagerWebService.DeviceReportInfo objDeviceReportInfo = new DocumentManagerWebService.DeviceReportInfo();

                BindPatientInfo(objPatientInfo, devRpt);
                BindReportInfo(objReportInfo, devRpt);
                // Credentials must be set here, since BindDeviceReportInfo does not touch
                // ServerCredentials.
                BindServerCredentials(objDeviceReportInfo);
                BindDeviceReportInfo(objPatientInfo, objReportInfo, objDeviceReportInfo, devRpt);
                SendWebServiceObj(objDeviceReportInfo, devRpt);
            }
            catch (Exception ex)
            {
                devRpt.Saved = false;
                devRpt.ReportId = Convert.ToString((int)ZalriDex.Models.ReportStatus.SaveReportException);
                IQLog.LogInformation(this.GetType().ToString() + ".AddReport() - Entered Catch Block - Exception: " + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Returns true when URL, server name, database name, practice id and user id are all
        /// non-blank after parsing. Segments 0 to 7 are read in that order, followed by physician
        /// id, technician id and default height. Fewer than eight segments, or a non-numeric id,
        /// makes indexing or int.Parse throw; the catch logs it and returns false, yet fields read
        /// before the throw keep their new values. No segment may itself contain a dash, since it
        /// would split and shift every later one.
        /// </summary>
        private bool BindCommonSettings(DeviceReport devRpt, bool isGet)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside BindCommonSettings()");

            try
            {
                IQLog.LogInformation(this.GetType().ToString() + " - CommonSettings = [" + base.CommonSettings.Database + "]");
                var strValues = base.CommonSettings.Database.Split('-');
                if (strValues != null && strValues.Length > 0)
                {
                    encryptedServerName = strValues[0];
                    encryptedDatabaseName = strValues[1];
                    serverUrl = strValues[2];
                    encryptedPracticeId = strValues[3];
                    encryptedUserId = strValues[4];
                    // An empty segment keeps the value from an earlier call (null for the two ids
                    // and 0 for height at first); for example, an empty seventh segment leaves
                    // technicianId as it was.
                    physicianId = !String.IsNullOrEmpty(strValues[5]) ? int.Parse(strValues[5]) : physicianId;
                    technicianId = !String.IsNullOrEmpty(strValues[6]) ? int.Parse(strValues[6]) : technicianId;
                    heightIncm = !String.IsNullOrEmpty(strValues[7]) ? int.Parse(strValues[7]) : heightIncm;
                }

                if(!isGet)
                {
                    Int32 resInt;
                    // A ReportId that parses as a positive Int32 switches SaveReport to update mode.
                    // A null, non-numeric or non-positive id (a failed add's code) means the report
                    // is new and is added. Get calls skip this, so isUpdateMode keeps whatever the
                    // last save set.
                    isUpdateMode = Int32.TryParse(devRpt.ReportId, out resInt) && resInt > 0;
                }

                IQLog.LogInformation(this.GetType().ToString() + " Update Mode = [" + isUpdateMode.ToString() + "]");

                if(!String.IsNullOrWhiteSpace(serverUrl) && !String.IsNullOrWhiteSpace(encryptedServerName) && !String.IsNullOrWhiteSpace(encryptedDatabaseName) &&
                    !String.IsNullOrWhiteSpace(encryptedPracticeId) && !String.IsNullOrWhiteSpace(encryptedUserId))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".BindCommonSettings() - Entered Catch Block - Exception: " + Convert.ToString(ex));
            }

            return false;
        }

        /// <summary>
        /// Sends a reduced record keyed by the existing id: type, status, report data, synopsis,
        /// blood pressure, the encrypted user id and credentials. It carries none of the patient
        /// demographics that an add sends. The returned id only decides Saved (positive means
        /// saved), and ReportId is left as it was. On an exception, Saved keeps its incoming value.
        /// </summary>
        private void UpdateReport(DeviceReport devRpt)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside UpdateReport()");

            try
            {
                // A type name containing "spiro" maps to Spiro, one containing "ecg" or "rhythm"
                // maps to ECG, and anything else stays Unknown. For example, "RhythmStrip" lowers
                // to "rhythmstrip" and maps to ECG. A null ReportType throws here.
                DocumentManagerWebService.ReportType reportType = DocumentManagerWebService.ReportType.Unknown;
                String rptType = devRpt.ReportType.ToLower();
                if (rptType.IndexOf("spiro", StringComparison.OrdinalIgnoreCase) > -1)
                    reportType = DocumentManagerWebService.ReportType.Spiro;
                else if (rptType.IndexOf("ecg", StringComparison.OrdinalIgnoreCase) > -1)
                    reportType = DocumentManagerWebService.ReportType.ECG;
                else if (rptType.IndexOf("rhythm", StringComparison.OrdinalIgnoreCase) > -1)
                    reportType = DocumentManagerWebService.ReportType.ECG;

                Object PostBDReportObj = null;
                // A spirometry report with a PostBDReportDate is sent with status "Post-BD". The
                // reflection call throws if the report type has no PostBDReportDate property.
                if (rptType.IndexOf("spiro", StringComparison.OrdinalIgnoreCase) > -1)
                {
                    PostBDReportObj = devRpt.GetType().GetProperty("PostBDReportDate").GetValue(devRpt);
                }

                DocumentManagerWebService.DeviceReportInfo objDeviceReportInfo = new DocumentManagerWebService.DeviceReportInfo();
                // Parsing cannot fail here, because SaveReport only calls this after
                // BindCommonSettings found the id to be a positive Int32.
                objDeviceReportInfo.ElectronicReportId = int.Parse(devRpt.ReportId);
                objDeviceReportInfo.ReportType = reportType;
                objDeviceReportInfo.ReportStatus = (rptType.IndexOf("spiro", StringComparison.OrdinalIgnoreCase) > -1) ? ((PostBDReportObj != null) ? "Post-BD" : "Pre-BD") : "";
                objDeviceReportInfo.ReportData = devRpt.ReportData;
                objDeviceReportInfo.Synopsis = devRpt.Synopsis;

                objDeviceReportInfo.PatientInfo = new DocumentManagerWebService.PatientInfo();
                // Both pressures start at 0, so a GetBPValues failure sends 0 rather than null.
                int? diastolicBP, systolicBP;
                diastolicBP = 0;
                systolicBP = 0;

                GetBPValues(ref diastolicBP, ref systolicBP, devRpt);

                objDeviceReportInfo.PatientInfo.SystolicBP = systolicBP;
                objDeviceReportInfo.PatientInfo.DiastolicBP = diastolicBP;

                DocumentManagerWebService.ReportInfo objReportInfo = new DocumentManagerWebService.ReportInfo();
                objReportInfo.UserID = encryptedUserId;
                objDeviceReportInfo.ReportInfo = objReportInfo;

                BindServerCredentials(objDeviceReportInfo);

                int updatereportid = documentManagerWebService.MelvoriaReportUpdate(objDeviceReportInfo);
                devRpt.Saved = updatereportid > 0;

                // A successful update arms isRestrictDuplicate, which stops SaveReport from
                // sending further updates.
                if(devRpt.Saved)
                    isRestrictDuplicate = true;
            }
            catch (Exception ex)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".UpdateReport() - Entered Catch Block - Exception: " + Convert.ToString(ex));
            }
        }
        
        /// <summary>
        /// Copies the three encrypted identifiers from the last BindCommonSettings call onto the
        /// request. Every get, list, add and update request carries them, and they are empty
        /// strings if no settings were ever parsed.
        /// </summary>
        private void BindServerCredentials(DocumentManagerWebService.DeviceReportInfo objDeviceReportInfo)
        {
            try
            { 
                DocumentManagerWebService.ServerCredentials serverCredentials = new DocumentManagerWebService.ServerCredentials();
                serverCredentials.ServerName = encryptedServerName;
                serverCredentials.DatabaseName = encryptedDatabaseName;
                serverCredentials.PracticeId = encryptedPracticeId;

                objDeviceReportInfo.ServerCredentials = serverCredentials;
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Fills the add request from the report and the parsed settings, then attaches the already
        /// built patient and report parts. A null ReportType, or a report type without a
        /// PostBDReportDate property, throws before any field is assigned. The empty catch then
        /// leaves the request with no report data and no patient or report parts, and AddReport
        /// still posts it.
        /// </summary>
        private void BindDeviceReportInfo(DocumentManagerWebService.PatientInfo objPatientInfo, DocumentManagerWebService.ReportInfo objReportInfo, 
                                            DocumentManagerWebService.DeviceReportInfo objDeviceReportInfo, DeviceReport devRpt)
        {
            try
            {
                DocumentManagerWebService.ReportType reportType = DocumentManagerWebService.ReportType.Unknown;
                String rptType = devRpt.ReportType.ToLower();
                if (rptType.IndexOf("spiro", StringComparison.OrdinalIgnoreCase) > -1)
                    reportType = DocumentManagerWebService.ReportType.Spiro;
                else if (rptType.IndexOf("ecg", StringComparison.OrdinalIgnoreCase) > -1)
                    reportType = DocumentManagerWebService.ReportType.ECG;
                else if(rptType.IndexOf("rhythm", StringComparison.OrdinalIgnoreCase) > -1)
                    reportType = DocumentManagerWebService.ReportType.ECG;

                Object PostBDReportObj = null;
                if (rptType.IndexOf("spiro", StringComparison.OrdinalIgnoreCase) > -1)
                {
                    PostBDReportObj = devRpt.GetType().GetProperty("PostBDReportDate").GetValue(devRpt);
                }

                objDeviceReportInfo.LastReviewedDate = devRpt.ReviewDate; 
                objDeviceReportInfo.DeviceId = devRpt.DeviceId;
                // Physician and technician ids come from the settings string, not from the report;
                // a null id converts to an empty string.
                objDeviceReportInfo.PhysicianId = Convert.ToString(physicianId);
                objDeviceReportInfo.TechnicianId = Convert.ToString(technicianId);
                objDeviceReportInfo.ReportType = reportType;
                // A spirometry report with a non-null PostBDReportDate gets "Post-BD", one without
                // it gets "Pre-BD", and every other type sends an empty string.
                objDeviceReportInfo.ReportStatus = (rptType.IndexOf("spiro", StringComparison.OrdinalIgnoreCase) > -1) ? ((PostBDReportObj != null) ? "Post-BD" : "Pre-BD") : "";
                objDeviceReportInfo.ReportData = devRpt.ReportData;
                objDeviceReportInfo.Synopsis = devRpt.Synopsis;
                objDeviceReportInfo.PatientInfo = objPatientInfo;

                objDeviceReportInfo.ReportInfo = objReportInfo;
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Posts the add request. The returned id becomes the report's ReportId and decides Saved,
        /// and a positive id arms isRestrictDuplicate. If the call throws, neither ReportId nor
        /// Saved changes, so the report keeps the values it came in with.
        /// </summary>
        private void SendWebServiceObj(DocumentManagerWebService.DeviceReportInfo objDeviceReportInfo, DeviceReport devRpt)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside SendWebServiceObj()");

            try
            { 
                int addreportid = documentManagerWebService.MelvoriaReportAdd(objDeviceReportInfo);
                // ReportId takes the id returned by the service even when it is zero or negative,
                // so a failed add leaves a non-positive numeric id, which keeps the next save in
                // add mode.
                devRpt.ReportId = Convert.ToString(addreportid);
                devRpt.Saved = addreportid > 0;

                if(devRpt.Saved)
                    isRestrictDuplicate = true;
            }
            catch(Exception ex)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".SendWebServiceObj() - Entered Catch Block - Exception: " + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Copies indication, technician and user id from the report's own ReportInfo. An add
        /// therefore sends the caller's user id, while get, list and update requests send the
        /// encrypted one from settings. A null ReportInfo throws on the first read and leaves this
        /// request part empty.
        /// </summary>
        private void BindReportInfo(DocumentManagerWebService.ReportInfo objReportInfo, DeviceReport devRpt)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside BindReportInfo()");

            try
            { 
                objReportInfo.Indication = devRpt.ReportInfo.Indication;
                objReportInfo.Technician = devRpt.ReportInfo.Technician;
                objReportInfo.UserID = devRpt.ReportInfo.UserID;
            }
            catch(Exception ex)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".BindReportInfo() - Entered Catch Block - Exception: " + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Race and sex are converted by enum name: each value's ToString must exactly match,
        /// case-sensitively, a member name of the target enum. Otherwise Enum.Parse throws, and
        /// every field after it stays unset, including height, weight, smoking and blood pressure.
        /// A missing height falls back to heightIncm from settings; for example, a null HeightInCm
        /// with a settings height of 170 sends 170.
        /// </summary>
        private void BindPatientInfo(DocumentManagerWebService.PatientInfo objPatientInfo, DeviceReport devRpt)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside BindPatientInfo()");

            try
            { 
                objPatientInfo.PatientId = devRpt.PatientId;
                objPatientInfo.PatientDisplayId = devRpt.PatientInfo.PatientDisplayId;
                objPatientInfo.PatientRaceCode = (ZalriDex.Models.Race)Enum.Parse(typeof(ZalriDex.Models.Race), devRpt.PatientInfo.PatientRaceCode.ToString());
                objPatientInfo.PatientSex = (ZalriDex.Models.Sex)Enum.Parse(typeof(ZalriDex.Models.Sex), devRpt.PatientInfo.PatientSex.ToString());
                objPatientInfo.HeightInCm = (!devRpt.PatientInfo.HeightInCm.HasValue) ? heightIncm :  devRpt.PatientInfo.HeightInCm;
                objPatientInfo.WeightInKg = devRpt.PatientInfo.WeightInKg;
                objPatientInfo.SmokingStartYear = devRpt.PatientInfo.SmokingStartYear;
                objPatientInfo.SmokingQuitYear = devRpt.PatientInfo.SmokingQuitYear;
                objPatientInfo.SmokingQuantity = devRpt.PatientInfo.SmokingQuantity;

                int? diastolicBP, systolicBP;
                diastolicBP = 0;
                systolicBP = 0;

                GetBPValues(ref diastolicBP, ref systolicBP, devRpt);

                objPatientInfo.SystolicBP = systolicBP;
                objPatientInfo.DiastolicBP = diastolicBP;
            }
            catch(Exception ex)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".BindPatientInfo() - Entered Catch Block - Exception: " + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Takes each pressure from PatientInfo when present; otherwise it reads it by reflection
        /// from the report's EcgTest property, which works only for report types that have one.
        /// Diastolic is resolved first, and any exception ends the method silently. For example, a
        /// report with no diastolic value and no EcgTest property leaves both outputs at the 0 the
        /// caller set, even when PatientInfo has a systolic value.
        /// </summary>
        private void GetBPValues(ref int? DiastolicBP, ref int? SystolicBP, DeviceReport devRpt)
        {
            try
            { 
                if(!devRpt.PatientInfo.DiastolicBP.HasValue)
                {
                    Object EcgTestObj = devRpt.GetType().GetProperty("EcgTest").GetValue(devRpt);
                    // The unboxing cast needs the property to hold an int; a null value throws and
                    // is swallowed like the other failures.
                    DiastolicBP = (Int32)(EcgTestObj.GetType().GetProperty("DiastolicBP").GetValue(EcgTestObj));
                }
                else
                {
                    DiastolicBP = devRpt.PatientInfo.DiastolicBP;
                }

                if (!devRpt.PatientInfo.SystolicBP.HasValue)
                {
                    Object EcgTestObj = devRpt.GetType().GetProperty("EcgTest").GetValue(devRpt);
                    SystolicBP = (Int32)(EcgTestObj.GetType().GetProperty("SystolicBP").GetValue(EcgTestObj));
                }
                else
                {
                    SystolicBP = devRpt.PatientInfo.SystolicBP;
                }
            }
            catch(Exception)
            {
            }
        }
        /// <summary>
        /// Maps a service record to the platform report. Fields the service does not return get
        /// fixed values: not archived, empty referral and supervisor names, no sign-off or upload
        /// date, and a fixed default technician name when none is given. The nested ReportInfo
        /// carries the encrypted user id from settings. A record with null PatientInfo or
        /// ReportInfo throws, and the method then logs and returns null.
        /// </summary>
        private DeviceReport ConvertToDeviceReport(DocumentManagerWebService.DeviceReportInfo deviceReportInfo)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside ConvertToDeviceReport()");

            try
            { 
                return new DeviceReport
                {
                    ReportId = Convert.ToString(deviceReportInfo.ElectronicReportId),
                    PatientId = Convert.ToString(deviceReportInfo.PatientInfo.PatientId),
                    ReportType = deviceReportInfo.ReportType.ToString(),
                    DeviceId = deviceReportInfo.DeviceId,
                    CreateDate = deviceReportInfo.ReportDate,
                    Technician = !String.IsNullOrEmpty(deviceReportInfo.ReportInfo.Technician) ? deviceReportInfo.ReportInfo.Technician : "Technician, MinoNia",
                    ReviewDate = deviceReportInfo.LastReviewedDate,
                    ReportData = deviceReportInfo.ReportData,
                    Archived = false,
                    ReferredBy = "",
                    RequestedBy = "",
                    SupervisedBy = "",
                    SignOffDate = null,
                    UploadDate = null,
                    ReportInfo = new ReportInfo
                    {
                        Technician = !String.IsNullOrEmpty(deviceReportInfo.ReportInfo.Technician) ? deviceReportInfo.ReportInfo.Technician : "Technician, MinoNia",
                        UserID = encryptedUserId
                    }
                };
            }
            catch(Exception ex)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".ConvertToDeviceReport() - Entered Catch Block - Exception: " + Convert.ToString(ex));
            }

            return null;
        }

        /// <summary>
        /// Does the same mapping as ConvertToDeviceReport for list entries, without report data or
        /// a nested ReportInfo. It also returns null when the record's PatientInfo or ReportInfo is
        /// null, so a list built from it can hold null entries.
        /// </summary>
        private DeviceReportInfo ConvertToDeviceReportInfo(DocumentManagerWebService.DeviceReportInfo objDeviceReportInfo)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside ConvertToDeviceReport()");

            try
            { 
                return new DeviceReportInfo
                {
                    ReportId = Convert.ToString(objDeviceReportInfo.ElectronicReportId),
                    PatientId = Convert.ToString(objDeviceReportInfo.PatientInfo.PatientId),
                    ReportType = objDeviceReportInfo.ReportType.ToString(),
                    DeviceId = objDeviceReportInfo.DeviceId,
                    CreateDate = objDeviceReportInfo.ReportDate,
                    Technician = !String.IsNullOrEmpty(objDeviceReportInfo.ReportInfo.Technician) ? objDeviceReportInfo.ReportInfo.Technician : "Technician, MinoNia",
                    ReviewDate = objDeviceReportInfo.LastReviewedDate,
                    Archived = false,
                    ReferredBy = "",
                    RequestedBy = "",
                    SupervisedBy = "",
                    SignOffDate = null,
                    UploadDate = null
                };
            }
            catch(Exception ex)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".ConvertToDeviceReportInfo() - Entered Catch Block - Exception: " + Convert.ToString(ex));
            }

            return null;
        }
        
        /// <summary>
        /// Get a list of reports for the patient.
        /// </summary>
        public override List<DeviceReportInfo> GetReportList(string patientId)
        {
            // inquire of the EMR which reports are saved for this patient
            List<SampleEMRWPF.Models.EMRReport> emrReports = SampleEMRWPF.Models.EMRReport.GetReportList(patientId);

            List<DeviceReportInfo> deviceReports = new List<DeviceReportInfo>();

            return deviceReports;
        }

        /// <summary>
        /// Asks the service for a patient's reports and converts each returned record in reply
        /// order. Incomplete settings, a failed call or a null reply all yield an empty list.
        /// </summary>
        public override List<DeviceReportInfo> GetReportList(string patientId, string reportType)
        {
            IQLog.LogInformation(this.GetType().ToString() + " - Inside GetReportList()");

            DeviceReport devRpt = new DeviceReport();
            List<DeviceReportInfo> objDeviceReportInfoList = new List<DeviceReportInfo>();

            try
            {
                if(BindCommonSettings(devRpt, true))
                { 
                    documentManagerWebService = new DocumentManagerWebService.DocumentManagerWebService();
                    documentManagerWebService.Url = serverUrl + "/DMWebService/DocumentManagerWebService.asmx";

                    try
                    {
                        DocumentManagerWebService.DeviceReportInfo objDeviceReportInfo = new DocumentManagerWebService.DeviceReportInfo();

                        DocumentManagerWebService.ReportInfo reportInfo = new DocumentManagerWebService.ReportInfo();
                        reportInfo.UserID = encryptedUserId;
                        objDeviceReportInfo.ReportInfo = reportInfo;

                        BindServerCredentials(objDeviceReportInfo);

                        // Only "ecg", in any letter case, sets a type filter, and any other value
                        // leaves ReportType at its default. A null reportType throws here, and the
                        // inner catch leaves the list empty.
                        if(reportType.ToLower() == "ecg")
                            objDeviceReportInfo.ReportType = DocumentManagerWebService.ReportType.ECG;

                        objDeviceReportInfo.PatientInfo = new DocumentManagerWebService.PatientInfo();
                        objDeviceReportInfo.PatientInfo.PatientId = patientId;

                        DocumentManagerWebService.DeviceReportInfo[] objMelvoriaReportByPatientId = documentManagerWebService.MelvoriaReportsByPatientID(objDeviceReportInfo);
                        if(objMelvoriaReportByPatientId != null)
                        {
                            foreach (var reportItem in objMelvoriaReportByPatientId)
                            {
                                objDeviceReportInfoList.Add(ConvertToDeviceReportInfo(reportItem));
                            }
                        }
                    }
                    catch (Exception)
                    {
                        devRpt.ReportId = Convert.ToString((int)ZalriDex.Models.ReportStatus.GetReportException);
                    }
                }
            }
            catch (Exception ex)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".GetReportList() - Error occurred in GetReport: " + Convert.ToString(ex));
            }
            return objDeviceReportInfoList;
        }
        
        /// <summary>
        /// Get a list of reports for the patient.
        /// </summary>
        public override List<DeviceReportInfo> GetReportList(string patientId, Guid pluginId)
        {
            // inquire of the EMR which reports are saved for this patient
            List<SampleEMRWPF.Models.EMRReport> emrReports = SampleEMRWPF.Models.EMRReport.GetReportList(patientId);

            List<DeviceReportInfo> deviceReports = new List<DeviceReportInfo>();
            // Matching is an exact string comparison against the Guid's default form (lowercase
            // hex with hyphens, no braces), so a DeviceId stored in another form does not match.
            foreach (SampleEMRWPF.Models.EMRReport emrReport in emrReports)
            {
                if (emrReport.DeviceId == pluginId.ToString())
                    deviceReports.Add(emrReport.ToDeviceReportInfo());
            }

            return deviceReports;
        }

        /// <summary>
        /// Joins first name and last name, then display id, report type and CreateDate, each
        /// preceded by an underscore, with the date as month, day, four-digit year, underscore,
        /// then 24-hour hours, minutes and seconds; fileExt is appended last. A null CreateDate
        /// leaves the name ending in an underscore. Without QueryPatientInfo, the report id is
        /// used, e.g. "42" with ".car" gives "42.car". A null patient lookup throws, and
        /// GetDataFile catches that.
        /// </summary>
        string MakeReportFileName(DeviceReport devRpt, String fileExt)
        {
            String reportFileName = "";
            if (QueryPatientInfo != null)
            {
                // we want the file name for this report to contain the people in the report as well as the date time
                Melvoria.IQconnect.Models.PatientInfo patientInfo = QueryPatientInfo(devRpt.PatientId);
                string dtStr = (devRpt.CreateDate == null) ? "" : ((DateTime)devRpt.CreateDate).ToString("MMddyyyy_HHmmss");

                // we want the file name for this report to contain the people in the report as well as the date time
                reportFileName = patientInfo.FirstName + patientInfo.LastName + "_" + patientInfo.PatientDisplayId
                                    + "_" + devRpt.ReportType + "_" + dtStr;
            }
            else
                reportFileName = devRpt.ReportId;   // if we don't know the patient info, use the report id...

            reportFileName += fileExt;
            return reportFileName;
        }

        public override Boolean SaveDocumentId(string reportId, string format, string documentId)
        {
            return true;
        }

        /// <summary>
        /// Copies the file to the path GetDataFile derives. File.Copy does not overwrite, so an
        /// existing destination returns false, as does a null path from GetDataFile.
        /// </summary>
        public override bool SaveDataFile(string filename, string reportid, string type)
        {
            string destFile = GetDataFile(reportid, type);
            try
            {
                File.Copy(filename, destFile);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the full path of a report's data file with type as its extension, or null if any
        /// step throws. The name comes from MakeReportFileName when the EMR store knows the id,
        /// otherwise from the id alone. ChangeExtension then replaces the ".car" suffix; for
        /// example, an unknown id "42" with type "pdf" gives "42.car" and then "42.pdf" in the
        /// Reports folder.
        /// </summary>
        public override string GetDataFile(string reportId, string type)
        {
            string reportFileName;
            try
            {
                // is there a saved report with this id?
                SampleEMRWPF.Models.EMRReport emrReport = SampleEMRWPF.Models.EMRReport.GetReportList().FirstOrDefault(x => x.ReportId == reportId);
                if (emrReport != null)
                {
                    DeviceReport devRpt = new DeviceReport
                    {
                        ReportId = emrReport.ReportId,
                        PatientId = emrReport.PatientId,
                        ReportType = emrReport.ReportType,
                        DeviceId = new Guid(emrReport.DeviceId),
                        CreateDate = emrReport.CreateDate,
                        Technician = emrReport.Technician,
                        Archived = emrReport.Archived,
                        ReferredBy = emrReport.ReferredBy,
                        RequestedBy = emrReport.RequestedBy,
                        ReviewDate = emrReport.ReviewDate,
                        SignOffDate = emrReport.SignOffDate,
                        SupervisedBy = emrReport.SupervisedBy,
                        UploadDate = emrReport.UploadDate,
                        DiscreteData = emrReport.DiscreteData,
                        Synopsis = emrReport.Synopsis,
                        ReportInfo = emrReport.ReportInfo
                    };
                    reportFileName = MakeReportFileName(devRpt, ".car");
                }
                else
                {   // if we don't find the report in the datastore...
                    // guess the file name from the report id
                    reportFileName = reportId+ ".car";
                }

                string projectRoot = SampleEMRWPF.Models.EMRReport.GetApplicationDirectory();
                string dataPath = Path.Combine(projectRoot, SampleEMRWPF.Models.EMRReport.DATAPATH + "Reports\\");
                // make sure the data folder exists
                Directory.CreateDirectory(dataPath);
                string srcFile = Path.Combine(dataPath, reportFileName);

                // change the extension to what we want
                string final = Path.ChangeExtension(srcFile, type);
                return final;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public override bool DataFileExists(string reportId, string type)
        {
            string file = GetDataFile(reportId, type);
            // A null path from GetDataFile makes File.Exists return false rather than throw.
            return File.Exists(file);
        }

        /// <summary>
        /// File.Delete does not throw for a missing file, so this returns true whether or not a
        /// file was there. Only a null path or an I/O or access error returns false.
        /// </summary>
        public override bool DeleteDataFile(string reportId, string type)
        {
            string file = GetDataFile(reportId, type);
            try
            {
                File.Delete(file);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Recreated with the current server URL by each save, get and list call that passes
        /// BindCommonSettings.
        /// </summary>
        DocumentManagerWebService.DocumentManagerWebService documentManagerWebService;
        /// <summary>
        /// These five strings are filled by BindCommonSettings, must all be non-blank for it to
        /// return true, and persist between calls.
        /// </summary>
        string serverUrl = string.Empty;
        string encryptedServerName = string.Empty;
        string encryptedDatabaseName = string.Empty;
        string encryptedPracticeId = string.Empty;
        string encryptedUserId = string.Empty;
        /// <summary>
        /// Null until a settings string supplies them; a later empty segment keeps the previous
        /// value.
        /// </summary>
        int? physicianId = null;
        int? technicianId = null;
        /// <summary>
        /// Set only by saves, from the report's ReportId; get and list calls just log it.
        /// </summary>
        bool isUpdateMode = false;
        /// <summary>
        /// Default height sent when the report's patient has none; 0 until settings supply one.
        /// </summary>
        int heightIncm = 0;
        /// <summary>
        /// Turns true after a successful add or update and then blocks later updates from
        /// SaveReport; nothing in this class resets it.
        /// </summary>
        bool isRestrictDuplicate = false;
    }
}
