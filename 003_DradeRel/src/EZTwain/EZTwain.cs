using System;
using System.Runtime.InteropServices;
namespace EZTwain
{
    /// <summary>
    /// Embedded interop type: the Guid must match the scanner library's registered interface or the
    /// cast from its COM object fails.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("9E886B30-583F-495A-9829-D95A4C31359D")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface IImages
    {
        /// <summary>
        /// Dispatch ID 0 makes this the default member, so COM clients can index the collection
        /// directly.
        /// </summary>
        Image this[[System.Runtime.InteropServices.In()] int index]
        {
            [System.Runtime.InteropServices.DispId(0)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }

        [System.Runtime.InteropServices.DispId(1)]
        int Count { get; }

        [System.Runtime.InteropServices.DispId(4)]
        void RemoveAll();
    }

    /// <summary>
    /// Numeric values are passed to the scanner library unchanged, so they must not be renumbered.
    /// </summary>
    [System.Runtime.InteropServices.TypeIdentifier("0f9fadcb-a91e-407a-9ade-d4459639eadb", "EZTwain.PaperSize")]
    public enum PaperSize
    {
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
        PS_A6 = 13,
        PS_C4 = 14,
        PS_C5 = 15,
        PS_C6 = 16,
        /// <summary>
        /// Not contiguous with the rest; the value jumps from 16 to 53.
        /// </summary>
        PS_BUSINESSCARD = 53
    }

}
