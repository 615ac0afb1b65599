// Part of the stand-in for NAudio.WinMM: winmm hands a device's buffers and its end as messages to a
// window of the thread that opened the device; here a hidden control of that thread takes them.
using System;
using System.Windows.Forms;

namespace NAudio.Wave
{
    internal static class CallbackWindow
    {
        internal static Control Create()
        {
            Control window = new Control();
            IntPtr handle = window.Handle;
            return window;
        }

        /// <summary>Runs the action on the window's thread; nothing once the window is gone.</summary>
        internal static void Post(Control window, Action action)
        {
            try
            {
                window.BeginInvoke(action);
            }
            catch (Exception)
            {
            }
        }
    }
}
