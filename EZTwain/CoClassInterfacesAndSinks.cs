namespace EZTwain {
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of ImageClass: one scanned page, with the members that the scanner windows
    /// call on it.
    /// </summary>
    [ComImport, Guid("783A259B-A088-480F-BF4F-3A77CB0DED9E"), CoClass(typeof(ImageClass))]
    public interface Image : _IImageEvents_Event {
        [DispId(21)]
        bool WriteToFile([MarshalAs(UnmanagedType.BStr)] string filename);
        /// <summary>
        /// Share of dark pixels on the page, from 0 (blank) to 1.
        /// </summary>
        [DispId(44)]
        double Darkness { get; }
    }

    /// <summary>
    /// Coclass interface of ImagesClass.
    /// </summary>
    [ComImport, Guid("9E886B30-583F-495A-9829-D95A4C31359D"), CoClass(typeof(ImagesClass))]
    public interface Images : IImages, _IImageCollectionEvents_Event {
    }

    /// <summary>
    /// Coclass interface of ScanClass.
    /// </summary>
    [ComImport, Guid("6F8F2C74-DC11-4720-ACC2-D66475B7CAAD"), CoClass(typeof(ScanClass))]
    public interface Scan : IScan {
    }

    /// <summary>
    /// Event interfaces of the coclasses. Their event providers expose the add_/remove_ accessors as
    /// plain methods, so the interfaces declare no members of their own.
    /// </summary>
    [ComVisible(false)]
    public interface _IEZTwainEvents_Event {
    }

    [ComVisible(false)]
    public interface _IImageEvents_Event {
    }

    [ComVisible(false)]
    public interface _IImageCollectionEvents_Event {
    }

    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _IImageEvents_SinkHelper : _IImageEvents {
        public _IImageEvents_ChangedEventHandler m_ChangedDelegate;
        public int m_dwCookie;

        public void Changed() {
            if (m_ChangedDelegate != null) {
                m_ChangedDelegate();
            }
        }

        internal _IImageEvents_SinkHelper() {
            m_dwCookie = 0;
            m_ChangedDelegate = null;
        }
    }

    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class _IImageCollectionEvents_SinkHelper : _IImageCollectionEvents {
        public _IImageCollectionEvents_ChangedEventHandler m_ChangedDelegate;
        public int m_dwCookie;

        public void Changed() {
            if (m_ChangedDelegate != null) {
                m_ChangedDelegate();
            }
        }

        internal _IImageCollectionEvents_SinkHelper() {
            m_dwCookie = 0;
            m_ChangedDelegate = null;
        }
    }
}
