// Stand-in for the product's document service: its storage, on disk. A document is a folder named
// after its id holding the file's bytes (content.bin), what came with them as received
// (properties.txt: dates, extensions, names stay encrypted as the client sends them) and the
// scanned-document information (information.xml). Scan settings are kept per user. A device
// report is reports/<id>.xml, as the report operations receive it.
using System.Xml.Serialization;
using DradeRel.DMWebService;
using SampleReportManager.DocumentManagerWebService;

namespace DMWebService;

public class DocumentStore
{
    private readonly string documents;
    private readonly string scanSettings;
    private readonly string reports;
    private readonly object idLock = new object();

    public DocumentStore(string dataFolder)
    {
        documents = Path.Combine(dataFolder ?? "dmdata", "documents");
        scanSettings = Path.Combine(dataFolder ?? "dmdata", "scansettings");
        reports = Path.Combine(dataFolder ?? "dmdata", "reports");
        Directory.CreateDirectory(documents);
        Directory.CreateDirectory(scanSettings);
        Directory.CreateDirectory(reports);
    }

    private string Folder(string documentId) => Path.Combine(documents, documentId);

    /// <summary>Gives the next free document id and makes its folder.</summary>
    public int NewDocument()
    {
        lock (idLock)
        {
            int id = NextId(Directory.GetDirectories(documents));
            Directory.CreateDirectory(Folder(id.ToString()));
            return id;
        }
    }

    private static int NextId(IEnumerable<string> paths) =>
        paths.Select(p => int.TryParse(Path.GetFileNameWithoutExtension(p), out int n) ? n : 0).DefaultIfEmpty(0).Max() + 1;

    /// <summary>Stores a new report under the next free id, which it returns.</summary>
    public int AddReport(DeviceReportInfo report)
    {
        lock (idLock)
        {
            report.ElectronicReportId = NextId(Directory.GetFiles(reports));
            if (report.ReportDate == default) report.ReportDate = DateTime.Now;
            SaveReport(report);
            return report.ElectronicReportId;
        }
    }

    public void SaveReport(DeviceReportInfo report)
    {
        using FileStream stream = File.Create(Path.Combine(reports, report.ElectronicReportId + ".xml"));
        new XmlSerializer(typeof(DeviceReportInfo)).Serialize(stream, report);
    }

    /// <summary>The stored report; null for an unknown id.</summary>
    public DeviceReportInfo ReadReport(int id)
    {
        string file = Path.Combine(reports, id + ".xml");
        if (!File.Exists(file)) return null;
        using FileStream stream = File.OpenRead(file);
        return (DeviceReportInfo)new XmlSerializer(typeof(DeviceReportInfo)).Deserialize(stream);
    }

    public IEnumerable<DeviceReportInfo> AllReports() =>
        Directory.GetFiles(reports, "*.xml").Select(f => ReadReport(int.Parse(Path.GetFileNameWithoutExtension(f))));

    public void Save(string documentId, byte[] data, params (string key, string value)[] properties)
    {
        Directory.CreateDirectory(Folder(documentId));
        File.WriteAllBytes(Path.Combine(Folder(documentId), "content.bin"), data ?? Array.Empty<byte>());
        File.WriteAllLines(Path.Combine(Folder(documentId), "properties.txt"), properties.Select(p => p.key + "=" + p.value));
    }

    /// <summary>The stored bytes of a document; empty for an unknown id.</summary>
    public byte[] Read(string documentId)
    {
        string file = Path.Combine(Folder(documentId), "content.bin");
        return File.Exists(file) ? File.ReadAllBytes(file) : Array.Empty<byte>();
    }

    /// <summary>Replaces a stored document's bytes, keeping what came with them; false for an unknown id.</summary>
    public bool Replace(string documentId, byte[] data)
    {
        string file = Path.Combine(Folder(documentId), "content.bin");
        if (!File.Exists(file)) return false;
        File.WriteAllBytes(file, data ?? Array.Empty<byte>());
        return true;
    }

    public void SaveInformation(DocumentInformationView information)
    {
        string folder = Folder(information.DocumentID.ToString());
        Directory.CreateDirectory(folder);
        using FileStream stream = File.Create(Path.Combine(folder, "information.xml"));
        new XmlSerializer(typeof(DocumentInformationView)).Serialize(stream, information);
    }

    public DocumentInformationView ReadInformation(string documentId)
    {
        string file = Path.Combine(Folder(documentId), "information.xml");
        if (!File.Exists(file)) return null;
        using FileStream stream = File.OpenRead(file);
        return (DocumentInformationView)new XmlSerializer(typeof(DocumentInformationView)).Deserialize(stream);
    }

    public void SaveScanSettings(string userId, int resolution, int color, int pageSize, bool showInterface)
    {
        File.WriteAllLines(Path.Combine(scanSettings, userId + ".txt"), new[] { "resolution=" + resolution, "color=" + color, "pageSize=" + pageSize, "showInterface=" + showInterface });
    }
}
