using System;
using System.Runtime.InteropServices;

namespace RemoteStatus.IpHlpApi
{
    /// <summary>
    /// Owns a block of unmanaged memory and frees it the way it was allocated.
    /// </summary>
    internal sealed class UnmanagedPointer : IDisposable
    {
        private IntPtr pointer;
        /// <summary>
        /// This must match how the block was allocated. HGlobal is freed with FreeHGlobal, and any
        /// other value with FreeCoTaskMem.
        /// </summary>
        private readonly AllocMethod method;

        public UnmanagedPointer(IntPtr pointer, AllocMethod method)
        {
            this.pointer = pointer;
            this.method = method;
        }

        public static explicit operator IntPtr(UnmanagedPointer unmanagedPointer)
        {
            // After Dispose this gives IntPtr.Zero.
            return unmanagedPointer.pointer;
        }

        public void Dispose()
        {
            if (pointer == IntPtr.Zero) return;
            if (method == AllocMethod.HGlobal)
                Marshal.FreeHGlobal(pointer);
            else
                Marshal.FreeCoTaskMem(pointer);
            // With the pointer zeroed, a second Dispose returns at once instead of freeing again.
            pointer = IntPtr.Zero;
        }
    }
}
