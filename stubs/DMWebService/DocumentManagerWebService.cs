// Stand-in for the product's document service: the SOAP operations that the tray program's web
// reference calls, with the same names, parameters and namespace, doing their work in DocumentStore.
using System.ServiceModel;
using DradeRel.DMWebService;
using SampleReportManager.DocumentManagerWebService;

namespace DMWebService;

[ServiceContract(Namespace = "http://tempuri.org/")]
public class DocumentManagerWebService
{
    private readonly DocumentStore store;

    public DocumentManagerWebService(DocumentStore store)
    {
        this.store = store;
    }

    [OperationContract]
    public void UpdateScanSettings(string serverName, string databaseName, string practiceId, string userId, int resolution, int color, int pageSize, bool showInterface)
        => store.SaveScanSettings(userId, resolution, color, pageSize, showInterface);

    /// <summary>The insurance id recorded with the document's scan information; 0 when none is.</summary>
    [OperationContract]
    public int GetInsuranceCardInformationForScanning(string serverName, string databaseName, string practiceId, string userId, string documentId, string imageDBName)
        => store.ReadInformation(documentId)?.InsuranceID ?? 0;

    [OperationContract]
    public void SaveFile(string serverName, string databaseName, string imageDBName, string practiceId, string userId, string documentId, string uploadTime, byte[] fileData)
        => store.Save(documentId, fileData, ("uploadTime", uploadTime));

    [OperationContract]
    public int InsertFile(string serverName, string databaseName, string imageDBName, string practiceId, string userId, string uploadTime, byte[] fileData)
    {
        int id = store.NewDocument();
        store.Save(id.ToString(), fileData, ("uploadTime", uploadTime));
        return id;
    }

    [OperationContract]
    public void InsertScannedDocumentInformation(string serverName, string databaseName, string imageDBName, string practiceId, string userId, DocumentInformationView documentInformation)
        => store.SaveInformation(documentInformation);

    [OperationContract]
    public void InsertRecording(string serverName, string databaseName, string imageDBName, string practiceId, string userId, string documentId, string uploadTime, byte[] fileData)
        => store.Save(documentId, fileData, ("uploadTime", uploadTime), ("kind", "recording"));

    [OperationContract]
    public ByteObject ReadFiles(string serverName, string databaseName, string imageDBName, string practiceId, string userId, string documentId, string fileName)
        => new ByteObject { FileBytes = store.Read(documentId), FileName = fileName };

    /// <summary>Replaces the document's bytes; 1 when the document was there, 0 when not.</summary>
    [OperationContract]
    public int WriteFile(string serverName, string databaseName, string imageDBName, string practiceId, string userId, string documentId, byte[] fileData)
        => store.Replace(documentId, fileData) ? 1 : 0;

    [OperationContract]
    public int CompressAndInsertFile(string serverName, string databaseName, string imageDBName, string practiceId, string userId, string uploadTime, string extension, byte[] fileData)
    {
        int id = store.NewDocument();
        store.Save(id.ToString(), fileData, ("uploadTime", uploadTime), ("extension", extension));
        return id;
    }

    [OperationContract]
    public int InsertScannedFile(string serverName, string databaseName, string imageDBName, string practiceId, string userId, string uploadTime, string fileName, byte[] fileData)
    {
        int id = store.NewDocument();
        store.Save(id.ToString(), fileData, ("uploadTime", uploadTime), ("fileName", fileName));
        return id;
    }

    [OperationContract]
    public int MelvoriaReportAdd(DeviceReportInfo deviceReportInfo) => store.AddReport(deviceReportInfo);

    /// <summary>
    /// Replaces a stored report's data, synopsis, type, status and blood pressure; its id when the
    /// report was there, 0 when not.
    /// </summary>
    [OperationContract]
    public int MelvoriaReportUpdate(DeviceReportInfo deviceReportInfo)
    {
        DeviceReportInfo stored = store.ReadReport(deviceReportInfo.ElectronicReportId);
        if (stored == null) return 0;
        stored.ReportData = deviceReportInfo.ReportData;
        stored.Synopsis = deviceReportInfo.Synopsis;
        stored.ReportType = deviceReportInfo.ReportType;
        stored.ReportStatus = deviceReportInfo.ReportStatus;
        stored.PatientInfo ??= new SampleReportManager.DocumentManagerWebService.PatientInfo();
        stored.PatientInfo.SystolicBP = deviceReportInfo.PatientInfo?.SystolicBP;
        stored.PatientInfo.DiastolicBP = deviceReportInfo.PatientInfo?.DiastolicBP;
        store.SaveReport(stored);
        return stored.ElectronicReportId;
    }

    [OperationContract]
    public DeviceReportInfo MelvoriaReportByID(DeviceReportInfo deviceReportInfo) => store.ReadReport(deviceReportInfo.ElectronicReportId);

    /// <summary>The patient's reports of the asked type.</summary>
    [OperationContract]
    public DeviceReportInfo[] MelvoriaReportsByPatientID(DeviceReportInfo deviceReportInfo) =>
        store.AllReports().Where(r => r.PatientInfo?.PatientId == deviceReportInfo.PatientInfo?.PatientId && r.ReportType == deviceReportInfo.ReportType).ToArray();
}
