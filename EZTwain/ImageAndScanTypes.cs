/*
 * Declares COM interop wrappers for an image collection, a single image and a scan object,
 * together with the dual interfaces they implement and the enums passed to them as integer
 * arguments. Every member is an extern InternalCall, so the runtime forwards each call to the COM
 * object created from the class Guid, and no managed code runs. A class and its interface must
 * agree on every signature and dispatch ID, because a call through either one reaches the same COM
 * method. Image operations appear twice: once on IImage and again, with matching names and
 * signatures, on IImages.
 */
namespace EZTwain {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The event interface list in ComSourceInterfaces is null-separated and ends with a double
    /// null, hence the trailing "\0\0". With ClassInterfaceType.None no class interface is
    /// generated, so late-bound clients see only the interfaces listed on the class.
    /// </summary>
    [ComImport, ComSourceInterfaces("EZTwain._IImageCollectionEvents\0\0"), ClassInterface(ClassInterfaceType.None), Guid("BD7D915C-91BF-4091-93EA-E5B9A4411FE3"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class ImagesClass : IImages, Images, _IImageCollectionEvents_Event {
        /// <summary>
        /// DispId 0 is the COM default member, so late-bound clients can index the collection
        /// without naming the property.
        /// </summary>
        [DispId(0)]
        public virtual extern Image this[[In] int index] { [MethodImpl(MethodImplOptions.InternalCall), DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(1)]
        public virtual extern int Count { [MethodImpl(MethodImplOptions.InternalCall), DispId(1)] get; }
        /// <summary>
        /// An index of -1 is the default value passed when the caller gives no position.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern void Add([MarshalAs(UnmanagedType.Interface), In] Image pimage, [In] int index = -1);
        /// <summary>
        /// Callers that omit Count pass -1. How -1 and other counts are interpreted is decided by
        /// the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        public virtual extern void Remove([In] int index, [In] int Count = -1);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        public virtual extern void RemoveAll();
        /// <summary>
        /// FHidden hides this member from type library browsers. The second argument is a handle
        /// passed as a 32-bit int.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void _InsertDib([In] int index, [In] int hdib);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        public virtual extern void Deskew();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        public virtual extern void Rotate90(int nSteps);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        public virtual extern void Rotate180();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        public virtual extern void FlipHorizontal();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        public virtual extern void FlipVertical();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        public virtual extern void Negate();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        public virtual extern void AutoCrop();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        public virtual extern void Resample([In] double xdpi, [In] double ydpi);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
        public virtual extern void ConvertTo([In] PixelType pt);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        public virtual extern void AutoContrast();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(16)]
        public virtual extern bool WriteToFile([In, MarshalAs(UnmanagedType.BStr)] string filename);
    }

    /// <summary>
    /// Explicit values keep each member's integer fixed if members are reordered, because that
    /// integer is what any COM call receives.
    /// </summary>
    public enum ToolMode {
        TM_NONE = 0,
        TM_ZOOM = 1,
        TM_RECTSELECT = 2,
        TM_ZOOM_OUT = 3
    }

    /// <summary>
    /// The interface has no InterfaceType attribute, so it defaults to dual. Vtable slots therefore
    /// follow declaration order, and inserting or reordering members would send early-bound calls
    /// to the wrong COM method. The DispIds are used only for late binding.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("9E886B30-583F-495A-9829-D95A4C31359D")]
    public interface IImages {
        /// <summary>
        /// The indexer's attributes sit on the getter, so DispId 0 and the interface marshaling
        /// apply to the accessor call itself.
        /// </summary>
        Image this[[System.Runtime.InteropServices.In()] int index]
        {
            [System.Runtime.InteropServices.DispId(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
        /// <summary>
        /// Count is read-only and reports whatever the COM object holds at call time. It is not
        /// cached.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        int Count { get; }
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void Add([MarshalAs(UnmanagedType.Interface), In] Image pimage, [In] int index = -1);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
        void Remove([In] int index, [In] int Count = -1);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
        void RemoveAll();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void _InsertDib([In] int index, [In] int hdib);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
        void Deskew();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        void Rotate90(int nSteps);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        void Rotate180();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        void FlipHorizontal();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        void FlipVertical();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11)]
        void Negate();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        void AutoCrop();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13)]
        void Resample([In] double xdpi, [In] double ydpi);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14)]
        void ConvertTo([In] PixelType pt);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        void AutoContrast();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(16)]
        bool WriteToFile([In, MarshalAs(UnmanagedType.BStr)] string filename);
    }

    /// <summary>
    /// PS_ANY is -1, one below PS_NONE, so code that treats values at or below zero as "no size"
    /// also catches PS_ANY. The values are contiguous from 0 to 16 and then jump to 53. Keep the
    /// numbers unchanged, since they cross the interop boundary as ints.
    /// </summary>
    public enum PaperSize {
        PS_ANY = -1,
        PS_NONE = 0,
        PS_A4LETTER = 1,
        PS_B5LETTER = 2,
        PS_USLETTER = 3,
        PS_USLEGAL = 4,
        PS_A5 = 5,
        PS_B4 = 6,
        PS_B6 = 7,
        PS_TYPE_8 = 8,
        PS_USLEDGER = 9,
        PS_USEXECUTIVE = 10,
        PS_A3 = 11,
        PS_B3 = 12,
        /// <summary>
        /// The trailing hex comments give the same values in hexadecimal and do not change them.
        /// </summary>
        PS_A6 = 13, // 0x0000000D
        PS_C4 = 14, // 0x0000000E
        PS_C5 = 15, // 0x0000000F
        PS_C6 = 16, // 0x00000010
        PS_BUSINESSCARD = 53 // 0x00000035
    }

    /// <summary>
    /// Only DispIds 10 and 12 are declared here. The vtable still follows declaration order, so
    /// Close must stay before IsFeederLoaded.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("6F8F2C74-DC11-4720-ACC2-D66475B7CAAD")]
    public interface IScan {
		[MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
		void Close();
		/// <summary>
		/// The result comes back by writing into pVal, so the caller must pass a bool variable by
		/// ref rather than read a return value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        void IsFeederLoaded(ref bool pVal);
    }

    /// <summary>
    /// DispIds on this dual interface are not contiguous. Only the ID attached to each member
    /// matters for late binding, while declaration order fixes the vtable.
    /// </summary>
    [ComImport, Guid("783A259B-A088-480F-BF4F-3A77CB0DED9E"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IImage {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        void Rotate90(int nSteps);
        /// <summary>
        /// nMaxCount is passed through unchanged, and the outcome is written into pVal.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        void FindBarcodes(int nMaxCount, ref bool pVal);
        /// <summary>
        /// This is an indexed property getter exposed as a plain method taking i, because C# has no
        /// named indexed properties. SpecialName and FNonBrowsable keep it out of browsers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5), SpecialName, TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
        int get_BarcodeType(int i);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        void Crop(int x, int y, int w, int h);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        void Deskew();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        void AutoCrop();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        void FlipVertical();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(16)]
        void FlipHorizontal();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(17)]
        void Rotate180();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(18)]
        bool EditCopy();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(19)]
        void AutoContrast();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
		bool SaveToFile([MarshalAs(UnmanagedType.BStr)] string filename);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(21)]
		bool WriteToFile([MarshalAs(UnmanagedType.BStr)] string filename);
		/// <summary>
		/// A single dpi value is given, unlike Resample, which takes separate x and y values.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(22)]
		void SetResolution(double dpi);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(25), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void PrintPage();
        /// <summary>
        /// The device context handle and the four rectangle edges are 32-bit ints. The rectangle is
        /// given as edges, not as a width and height, so a 100 by 50 area at the origin is 0, 0,
        /// 100, 50.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(26)]
		void DrawToDC([In] int hdc, [In] int left, [In] int top, [In] int right, [In] int bottom);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(27)]
        void Negate();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(32)]
        void Resample([In] double xdpi, [In] double ydpi);
        /// <summary>
        /// ScaleTo takes exact target dimensions, while ScaleToFit below takes maximum limits for
        /// the width and height.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(33)]
        void ScaleTo([In] int w, [In] int h);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(34)]
        void ConvertTo([In] PixelType pt);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(35)]
        void SmartThreshold();
        [DispId(37), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
        string RecognizeText();
        /// <summary>
        /// The copy comes back as an interface pointer wrapped by the runtime, separate from this
        /// object's wrapper.
        /// </summary>
        [DispId(38), MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
        Image Clone();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(39)]
		void ScaleToFit([In] int wMax, [In] int hMax);
		[MethodImpl(MethodImplOptions.InternalCall), DispId(40)]
		void Checkpoint();
		[MethodImpl(MethodImplOptions.InternalCall), DispId(41)]
		void Revert();
		/// <summary>
		/// The other image is passed as a COM interface pointer, and the comparison is carried out
		/// by the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(42)]
		bool Equal([In, MarshalAs(UnmanagedType.Interface)] Image img);
		/// <summary>
		/// Both the format argument and the result are marshaled as BSTRs. Which format strings are
		/// accepted is decided by the COM object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(43)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string AsBase64String([In, MarshalAs(UnmanagedType.BStr)] string format);
    }

    /// <summary>
    /// Members here mirror IImage one for one, with the same DispIds, plus Darkness at the end.
    /// Constructing the class creates the COM object registered under this Guid.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("EZTwain._IImageEvents\0\0"), Guid("8E5BE04E-F034-4B20-A3BC-D2DAA59AD71B")]
    public class ImageClass : IImage, Image, _IImageEvents_Event {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void Rotate90(int nSteps);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
        public virtual extern void FindBarcodes(int nMaxCount, ref bool pVal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5), SpecialName, TypeLibFunc(TypeLibFuncFlags.FNonBrowsable)]
        public virtual extern int get_BarcodeType(int i);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
        public virtual extern void Crop(int x, int y, int w, int h);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
        public virtual extern void Deskew();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9)]
        public virtual extern void AutoCrop();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(15)]
        public virtual extern void FlipVertical();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(16)]
        public virtual extern void FlipHorizontal();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(17)]
        public virtual extern void Rotate180();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(18)]
        public virtual extern bool EditCopy();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(19)]
        public virtual extern void AutoContrast();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(20)]
        public virtual extern bool SaveToFile([MarshalAs(UnmanagedType.BStr)] string filename);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(21)]
        public virtual extern bool WriteToFile([MarshalAs(UnmanagedType.BStr)] string filename);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(22)]
        public virtual extern void SetResolution(double dpi);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(25), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void PrintPage();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(26)]
        public virtual extern void DrawToDC([In] int hdc, [In] int left, [In] int top, [In] int right, [In] int bottom);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(27)]
        public virtual extern void Negate();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(32)]
        public virtual extern void Resample([In] double xdpi, [In] double ydpi);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(33)]
        public virtual extern void ScaleTo([In] int w, [In] int h);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(34)]
        public virtual extern void ConvertTo([In] PixelType pt);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(35)]
        public virtual extern void SmartThreshold();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(37)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string RecognizeText();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(38)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Image Clone();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(39)]
        public virtual extern void ScaleToFit([In] int wMax, [In] int hMax);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(40)]
        public virtual extern void Checkpoint();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(41)]
        public virtual extern void Revert();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(42)]
        public virtual extern bool Equal([In, MarshalAs(UnmanagedType.Interface)] Image img);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(43)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string AsBase64String([In, MarshalAs(UnmanagedType.BStr)] string format);
        /// <summary>
        /// Darkness exists only on the class, so it can be read through an ImageClass reference but
        /// not through IImage.
        /// </summary>
        [DispId(44)]
        public virtual extern double Darkness { [MethodImpl(MethodImplOptions.InternalCall), DispId(44)] get; }
    }

    /// <summary>
    /// Unlike the other two classes, this one declares no event source interface and no FCanCreate
    /// flag. It exposes only the two members of IScan.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("13B285D1-42BE-41C7-A9D6-1BCC8B51AD1A")]
    public class ScanClass : IScan, Scan {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10)]
        public virtual extern void Close();
        /// <summary>
        /// The result is written into pVal through the ref parameter rather than returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
        public virtual extern void IsFeederLoaded(ref bool pVal);
    }

    /// <summary>
    /// PT_NONE is -1, so every real pixel type is zero or above. These values are what ConvertTo
    /// passes across the interop boundary.
    /// </summary>
    public enum PixelType  {
        PT_NONE = -1,
        PT_BW = 0,
        PT_GRAY = 1,
        PT_RGB = 2,
        PT_PALETTE = 3,
        PT_CMY = 4,
        PT_CMYK = 5
    }

}
