namespace EZTwain {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    ///     Wraps the automation type library for the OLE control.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("D8C8A33A-F336-437A-926B-1A688B18D93C")]
    [ComImport()]
    public interface IEZTwain {
        
        /// <summary>
        ///     Lets the user choose the system TWAIN device.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ChooseSystemTwainDevice();
        
        /// <summary>
        ///     Acquires a single image from the TWAIN device.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AcquireSingleImage();
        
        /// <summary>
        ///     Acquire multiple images as one new multipage file.
        /// </summary>
        /// <param name="filename">Name of file to create.</param>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AcquireMultipageFile([In()] [MarshalAs(UnmanagedType.BStr)] string filename);
        
        /// <summary>
        ///     Rotate the image 90 degrees clockwise.
        /// </summary>
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RotateClockwise90();
        
        /// <summary>
        ///     Flip the image horizontal, left to right.
        /// </summary>
        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void FlipHorizontal();
        
        /// <summary>
        ///     Flip the image vertical, top to bottom.
        /// </summary>
        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void FlipVertical();
        
        /// <summary>
        ///     Rotate the image 180 degrees.
        /// </summary>
        [DispId(20)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Rotate180();
        
        /// <summary>
        ///     Save the image in memory as a file.
        /// </summary>
        /// <param name="filename">Name of file.</param>
        [DispId(21)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SaveToFile([In()] [MarshalAs(UnmanagedType.BStr)] string filename);
        
        /// <summary>
        ///     Loads an image from disk.
        /// </summary>
        /// <param name="filename">Name of file.</param>
        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool LoadFromFile([MarshalAs(UnmanagedType.BStr)] string filename);
        
        /// <summary>
        ///     Print the image in memory.
        /// </summary>
        /// <param name="jobname">Name of print job.</param>
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Print([MarshalAs(UnmanagedType.BStr)] string jobname);
        
        /// <summary>
        ///     Print to the default printer.
        /// </summary>
        /// <param name="jobname">Name of print job.</param>
        [DispId(27)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool PrintToDefault([MarshalAs(UnmanagedType.BStr)] string jobname);
        
        /// <summary>
        ///     Flip to the next page in the image.
        /// </summary>
        [DispId(28)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool NextPage();
        
        /// <summary>
        ///     Switch to the previous page of the image.
        /// </summary>
        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool PrevPage();
        
        /// <summary>
        ///     Acquires multiple pages from the TWAIN device.
        /// </summary>
        [DispId(33)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AcquireMultipage();
        
        /// <summary>
        ///     Print the current image with a printer selection dialog.
        /// </summary>
        /// <param name="jobname">The name of the print job.</param>
        [DispId(34)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool PrintWithDialog([MarshalAs(UnmanagedType.BStr)] string jobname);
        
        /// <summary>
        ///     Copy an image to the clipboard.
        /// </summary>
        [DispId(35)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool EditCopy();
        
        /// <summary>
        ///     Paste in an image from the clipboard.
        /// </summary>
        [DispId(36)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool EditPaste();
        
        /// <summary>
        ///     Reset the trial license.
        /// </summary>
        [DispId(43)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ResetTrialLicense();
        
        /// <summary>
        ///     Delete pages from an image.
        /// </summary>
        /// <param name="i">first page</param>
        /// <param name="n">number of pages to delete</param>
        [DispId(44)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeletePages(int i, int n);
        
        /// <summary>
        ///     Delete one page of an image.
        /// </summary>
        /// <param name="i">Page to delete.</param>
        [DispId(45)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void DeletePage(int i);
        
        /// <summary>
        ///     Rotate the image clockwise by a given # of degrees.
        /// </summary>
        /// <param name="d">Degrees.</param>
        [DispId(46)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RotateRight([In()] double d);
        
        /// <summary>
        ///     Rotate the image counter-clockwise by a given # of degrees.
        /// </summary>
        /// <param name="d">Degrees.</param>
        [DispId(47)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RotateLeft([In()] double d);
        
        /// <summary>
        ///     Locates barcodes on the page.
        /// </summary>
        /// <param name="nMaxCount">The maximum # of barcodes to find on the page.</param>
        [DispId(49)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool FindBarcodes(int nMaxCount);
        
        /// <summary>
        ///     Gets the type of the <paramref name="i"/>th bar code.
        /// </summary>
        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
        [SpecialName]
        int get_BarcodeType(int i);
        
        /// <summary>
        ///     Loads pages from an image file.
        /// </summary>
        /// <param name="filename">Name of file.</param>
        /// <param name="i">Index of the first page.</param>
        /// <param name="n">Number of pages.</param>
        [DispId(53)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool LoadPagesFromFile([MarshalAs(UnmanagedType.BStr)] string filename, int i, int n);
        
        /// <summary>
        ///     Clear the in-memory image.
        /// </summary>
        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clear();
        
        /// <summary>
        ///     Save the current page of the image in memory as a file.
        /// </summary>
        /// <param name="filename">Name of file.</param>
        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SavePageToFile([In()] [MarshalAs(UnmanagedType.BStr)] string filename);
        
        /// <summary>
        ///     Crop the current image to the specified coordinates.
        /// </summary>
        /// <param name="x">x coordinate</param>
        /// <param name="y">y coordinate</param>
        /// <param name="w">width of crop</param>
        /// <param name="h">height of crop</param>
        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Crop(int x, int y, int w, int h);
        
        /// <summary>
        ///     Automatically crop image.
        /// </summary>
        [DispId(60)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AutoCrop();
        
        /// <summary>
        ///     End communication with the device.
        /// </summary>
        [DispId(61)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CloseDevice();
        
        /// <summary>
        ///     Insert an image from disk into the current image.
        /// </summary>
        /// <param name="i">insert position</param>
        /// <param name="filename">Name of file.</param>
        [DispId(63)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool InsertFromFile(int i, [MarshalAs(UnmanagedType.BStr)] string filename);
        
        /// <summary>
        ///     Returns whether a feeder is loaded.
        /// </summary>
        [DispId(64)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool IsFeederLoaded();
        
        /// <summary>
        ///     Insert multiple pages from disk into the current image.
        /// </summary>
        /// <param name="i">insert position</param>
        /// <param name="filename">Name of file.</param>
        /// <param name="p">first page to insert from file</param>
        /// <param name="n">number of pages to insert</param>
        [DispId(65)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool InsertPagesFromFile(int i, [MarshalAs(UnmanagedType.BStr)] string filename, int p, int n);
        
        /// <summary>
        ///     Automatically straighten a skewed image.
        /// </summary>
        [DispId(66)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Deskew();
        
        /// <summary>
        ///     Appends an image from a DIB handle.
        /// </summary>
        /// <param name="hdib">DIB handle.</param>
        [DispId(68)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AppendDibHandle(int hdib);
        
        /// <summary>
        ///     Automatically contrast enhance an image.
        /// </summary>
        [DispId(69)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void AutoContrast();
        
        /// <summary>
        ///     Upload the image to a URL.
        /// </summary>
        /// <param name="url">URL to upload to.</param>
        /// <param name="name">Name of the field for the image data.</param>
        /// <param name="field">The name of the extra field.</param>
        [DispId(72)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool UploadToURL([In()] [MarshalAs(UnmanagedType.BStr)] string url, [In()] [MarshalAs(UnmanagedType.BStr)] string name, [In()] [MarshalAs(UnmanagedType.BStr)] string field);
        
        /// <summary>
        ///     View the log file.
        /// </summary>
        [DispId(76)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ViewLogFile();
        
        /// <summary>
        ///     Upload the pages of the image as separate files.
        /// </summary>
        /// <param name="url">URL to upload to.</param>
        /// <param name="name">Name of the field for the image data.</param>
        /// <param name="field">The name of the extra field.</param>
        [DispId(77)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool UploadSeparatelyToURL([In()] [MarshalAs(UnmanagedType.BStr)] string url, [In()] [MarshalAs(UnmanagedType.BStr)] string name, [In()] [MarshalAs(UnmanagedType.BStr)] string field);
        
        /// <summary>
        ///     Specifies that the current images should be retained.
        /// </summary>
        [DispId(83)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
        void KeepCurrentImages();
        
        /// <summary>
        ///     Save a contiguous set of pages to an image file.
        /// </summary>
        /// <param name="i">first page</param>
        /// <param name="n">number of pages to save</param>
        /// <param name="filename">file name to save</param>
        [DispId(85)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool SavePagesToFile([In()] int i, [In()] int n, [In()] [MarshalAs(UnmanagedType.BStr)] string filename);
        
        /// <summary>
        ///     Add an extra field when uploading.
        /// </summary>
        /// <param name="name">Field name.</param>
        /// <param name="Value">Field value.</param>
        [DispId(86)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void UploadExtraField([In()] [MarshalAs(UnmanagedType.BStr)] string name, [In()] [MarshalAs(UnmanagedType.BStr)] string Value);
        
        /// <summary>
        ///     Gets the image of a given page.
        /// </summary>
        /// <param name="i">Page number.</param>
        [DispId(87)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        Image get_Image([In()] int i);
        
        /// <summary>
        ///     Selects current image by page.
        /// </summary>
        /// <param name="i">Page to select.</param>
        [DispId(94)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SelectImage(int i);
        
        /// <summary>
        ///     Negate the image.
        /// </summary>
        [DispId(97)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Negate();
        
        /// <summary>
        ///     On an upload, add an extra HTTP header text string.
        /// </summary>
        /// <param name="header">Header name and value.</param>
        [DispId(98)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void UploadAddHeader([In()] [MarshalAs(UnmanagedType.BStr)] string header);
        
        /// <summary>
        ///     Converts text in the current image to a string.
        /// </summary>
        [DispId(100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string RecognizeText();
        
        /// <summary>
        ///     Send an HTTP cookie on an upload.
        /// </summary>
        /// <param name="cookie">Cookie string.</param>
        [DispId(102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void UploadAddCookie([MarshalAs(UnmanagedType.BStr)] string cookie);
        
        /// <summary>
        ///     Sets the background R, G, B values of the control.
        /// </summary>
        /// <param name="R">Red value</param>
        /// <param name="G">Green value</param>
        /// <param name="B">Blue value</param>
        [DispId(107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetBackColorRGB([In()] int R, [In()] int G, [In()] int B);
        
        /// <summary>
        ///     Refreshes the screen display of the control.
        /// </summary>
        [DispId(111)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Refresh();
        
        /// <summary>
        ///     Zooms the display to a given rectangle.
        /// </summary>
        /// <param name="x">x coordinate</param>
        /// <param name="y">y coordinate</param>
        /// <param name="w">width</param>
        /// <param name="h">height</param>
        [DispId(112)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ZoomToRectangle([In()] int x, [In()] int y, [In()] int w, [In()] int h);
        
        /// <summary>
        ///     Zooms the display around a given point.
        /// </summary>
        /// <param name="x">x coordinate</param>
        /// <param name="y">y coordinate</param>
        /// <param name="zoom">zoom factor</param>
        [DispId(113)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ZoomAroundPoint([In()] int x, [In()] int y, [In()] double zoom);
        
        /// <summary>
        ///     Returns the image as a base64 string in the given format.
        /// </summary>
        /// <param name="format">Image format.</param>
        [DispId(114)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string AsBase64String([In()] [MarshalAs(UnmanagedType.BStr)] string format);
        
        /// <summary>
        ///     Loads an image from a base64 string.
        /// </summary>
        /// <param name="b64str">This is the base64 string to load an image from</param>
        [DispId(115)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool LoadFromBase64String([In()] [MarshalAs(UnmanagedType.BStr)] string b64str);
    }
}
