namespace EZTwain {
    using System.Runtime.InteropServices;
        
        
    /// <summary>
    /// Declares a COM event sink interface that is dispatch-only. The runtime routes each event
    /// through IDispatch::Invoke using the DispId on each method, so those numbers, not the method
    /// order, must match what the event source fires. The Guid identifies the outgoing interface a
    /// sink connects to and must stay unchanged.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.GuidAttribute("166CA342-EB04-4441-978F-C7DAE8EE80BE")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _IEZTwainEvents {

        /// <summary>
        /// The custom events use positive DispIds from 1 to 15. Renumbering any of them would send
        /// that event to the wrong method or drop it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void EZTwainEvent();

        /// <summary>
        /// -600 is the standard OLE stock DispId for a Click event, so it keeps this fixed value
        /// instead of joining the positive sequence.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-600)]
        void Click();

        /// <summary>
        /// -609 is the stock DispId for ReadyStateChange.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-609)]
        void ReadyStateChange();

        /// <summary>
        /// -608 is the stock DispId for the Error event. Description and CancelDisplay are passed
        /// by reference, so a handler may overwrite them and the new values are marshalled back to
        /// the firing object. Strings cross as BSTRs.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-608)]
        void Error(short Number, [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] ref string Description, int Scode, [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] string Source, [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] string HelpFile, int HelpContext, ref int CancelDisplay);

        [System.Runtime.InteropServices.DispIdAttribute(4)]
        void AcquireDone();

        [System.Runtime.InteropServices.DispIdAttribute(5)]
        void PageCountChanged(int nPages);

        [System.Runtime.InteropServices.DispIdAttribute(6)]
        void PageIndexChanged(int n);

        [System.Runtime.InteropServices.DispIdAttribute(7)]
        void ZoomChanged();

        [System.Runtime.InteropServices.DispIdAttribute(8)]
        void ActiveImageChanged();

        [System.Runtime.InteropServices.DispIdAttribute(9)]
        void Load();

        [System.Runtime.InteropServices.DispIdAttribute(10)]
        void RectangleSelected(int x, int y, int w, int h);

        /// <summary>
        /// The response arrives as a BSTR and is converted to a managed string for the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        void ServerResponse([System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] string response);

        [System.Runtime.InteropServices.DispIdAttribute(12)]
        void UploadFinish();

        [System.Runtime.InteropServices.DispIdAttribute(13)]
        void UploadStart();

        [System.Runtime.InteropServices.DispIdAttribute(14)]
        void UploadProgress(int filePercent, int jobPercent);

        [System.Runtime.InteropServices.DispIdAttribute(15)]
        void UploadFile([System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] string filename);
    }
    
    /// <summary>
    /// ComVisible(false) keeps these delegates out of exported COM type information. Each one
    /// mirrors the parameter list of one _IEZTwainEvents method, including identical MarshalAs and
    /// ref modifiers, so a handler of that type can be invoked with exactly the arguments the sink
    /// receives.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IEZTwainEvents_AcquireDoneEventHandler();
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IEZTwainEvents_ActiveImageChangedEventHandler();
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IEZTwainEvents_ClickEventHandler();
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IEZTwainEvents_EZTwainEventEventHandler();
    
    /// <summary>
    /// Keeps ref on Description and CancelDisplay so that a handler's changes can reach the caller,
    /// matching the interface method exactly.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IEZTwainEvents_ErrorEventHandler(short Number, [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] ref string Description, int Scode, [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] string Source, [System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] string HelpFile, int HelpContext, ref int CancelDisplay);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IEZTwainEvents_LoadEventHandler();
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IEZTwainEvents_PageCountChangedEventHandler(int nPages);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IEZTwainEvents_PageIndexChangedEventHandler(int n);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IEZTwainEvents_ReadyStateChangeEventHandler();
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IEZTwainEvents_RectangleSelectedEventHandler(int x, int y, int w, int h);
    
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IEZTwainEvents_ServerResponseEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] string response);

    /// <summary>
    /// Mirrors UploadFile and keeps the BStr marshalling on the file name argument.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IEZTwainEvents_UploadFileEventHandler([System.Runtime.InteropServices.MarshalAsAttribute(UnmanagedType.BStr)] string filename);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IEZTwainEvents_UploadFinishEventHandler();

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IEZTwainEvents_UploadProgressEventHandler(int filePercent, int jobPercent);

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IEZTwainEvents_UploadStartEventHandler();

    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IEZTwainEvents_ZoomChangedEventHandler();
    
    /// <summary>
    /// A second dispatch-only event interface with a single event at DispId 1. Its own Guid keeps
    /// it separate from the other interfaces, so DispId 1 here does not clash with EZTwainEvent's
    /// DispId 1.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.GuidAttribute("5175AD40-FB18-44F3-8DB5-0742822771F9")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _IImageCollectionEvents {
        
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Changed();
    }
    
    /// <summary>
    /// A parameterless delegate that matches _IImageCollectionEvents.Changed and is hidden from
    /// COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IImageCollectionEvents_ChangedEventHandler();

    /// <summary>
    /// Same shape as _IImageCollectionEvents but with a different Guid, so a sink must connect to
    /// each interface separately. The order of the attributes has no effect.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.GuidAttribute("383903B5-92E6-4EDF-8F05-DF859247CCA2")]
    public interface _IImageEvents {
        
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void Changed();
    }
    
    /// <summary>
    /// A matching delegate for _IImageEvents.Changed, also hidden from COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IImageEvents_ChangedEventHandler();
}
