/*
 * Declares a COM-imported interface that exposes a shortcut's target path as a string property
 * reached through dispatch ID 1005.
 */
using System;
using System.Reflection;
namespace IWshRuntimeLibrary
{
    [System.Runtime.InteropServices.ComImport()]
    [System.Reflection.DefaultMember("FullName")]
    [System.Runtime.InteropServices.Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    [System.Runtime.InteropServices.TypeIdentifier()]
    public interface IWshShortcut
    {
        /// <summary>
        /// The getter and setter both use dispatch ID 1005 and marshal the value as a BSTR in both
        /// directions.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1005)]
        string TargetPath { [System.Runtime.InteropServices.DispId(1005)] [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] get; [System.Runtime.InteropServices.DispId(1005)] [param: System.Runtime.InteropServices.In()] [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] set; }
    }
}
