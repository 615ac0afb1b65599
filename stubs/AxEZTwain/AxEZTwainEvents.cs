// Stand-in for the EZTwainX control's wrapper: the event-argument classes and handler delegates
// that the event multicaster (001) creates and the control raises.
namespace AxEZTwain
{
    public delegate void _IEZTwainEvents_ErrorEventHandler(object sender, _IEZTwainEvents_ErrorEvent e);
    public delegate void _IEZTwainEvents_PageCountChangedEventHandler(object sender, _IEZTwainEvents_PageCountChangedEvent e);
    public delegate void _IEZTwainEvents_PageIndexChangedEventHandler(object sender, _IEZTwainEvents_PageIndexChangedEvent e);
    public delegate void _IEZTwainEvents_RectangleSelectedEventHandler(object sender, _IEZTwainEvents_RectangleSelectedEvent e);
    public delegate void _IEZTwainEvents_ServerResponseEventHandler(object sender, _IEZTwainEvents_ServerResponseEvent e);
    public delegate void _IEZTwainEvents_UploadProgressEventHandler(object sender, _IEZTwainEvents_UploadProgressEvent e);
    public delegate void _IEZTwainEvents_UploadFileEventHandler(object sender, _IEZTwainEvents_UploadFileEvent e);

    public class _IEZTwainEvents_ErrorEvent
    {
        public short number;
        public string description;
        public int scode;
        public string source;
        public string helpFile;
        public int helpContext;
        public int cancelDisplay;

        public _IEZTwainEvents_ErrorEvent(short number, string description, int scode, string source, string helpFile, int helpContext, int cancelDisplay)
        {
            this.number = number;
            this.description = description;
            this.scode = scode;
            this.source = source;
            this.helpFile = helpFile;
            this.helpContext = helpContext;
            this.cancelDisplay = cancelDisplay;
        }
    }

    public class _IEZTwainEvents_PageCountChangedEvent
    {
        public int nPages;
        public _IEZTwainEvents_PageCountChangedEvent(int nPages) { this.nPages = nPages; }
    }

    public class _IEZTwainEvents_PageIndexChangedEvent
    {
        public int n;
        public _IEZTwainEvents_PageIndexChangedEvent(int n) { this.n = n; }
    }

    public class _IEZTwainEvents_RectangleSelectedEvent
    {
        public int x;
        public int y;
        public int w;
        public int h;
        public _IEZTwainEvents_RectangleSelectedEvent(int x, int y, int w, int h) { this.x = x; this.y = y; this.w = w; this.h = h; }
    }

    public class _IEZTwainEvents_ServerResponseEvent
    {
        public string response;
        public _IEZTwainEvents_ServerResponseEvent(string response) { this.response = response; }
    }

    public class _IEZTwainEvents_UploadProgressEvent
    {
        public int filePercent;
        public int jobPercent;
        public _IEZTwainEvents_UploadProgressEvent(int filePercent, int jobPercent) { this.filePercent = filePercent; this.jobPercent = jobPercent; }
    }

    public class _IEZTwainEvents_UploadFileEvent
    {
        public string filename;
        public _IEZTwainEvents_UploadFileEvent(string filename) { this.filename = filename; }
    }
}
