/*
 * Implements IPrinter through three sources. The installed-printer list comes from
 * System.Drawing.Printing. The default printer is changed through the WScript.Network COM object.
 * Margins and orientation are written to the current user's Internet Explorer PageSetup registry
 * key. The class keeps no state, and each call writes its values at once as strings.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Reflection;
using Microsoft.Win32;

namespace DradeRel
{
    public class Printer : IPrinter
    {
        #region Default printer......

        public void setDefaultPrinter(string printerName)
        {
            // The COM class is found by ProgID at run time and called by late binding; if the
            // ProgID is not registered, type is null and CreateInstance throws. Errors raised
            // inside SetDefaultPrinter reach the caller as exceptions from InvokeMember.
            Type type = Type.GetTypeFromProgID("WScript.Network");
            Object network = Activator.CreateInstance(type);
            type.InvokeMember("SetDefaultPrinter", BindingFlags.InvokeMethod, null, network, new Object[] { printerName });
        }

        public List<string> getMachinePrinterList()
        {
            List<string> printers = new List<string>();
            foreach (string printer in PrinterSettings.InstalledPrinters)
                printers.Add(printer);
            return printers;
        }

        /// <summary>
        /// Points one PrinterSettings object at each installed printer in turn until
        /// IsDefaultPrinter is true. Returns an empty string when no printers are installed or none
        /// is the default.
        /// </summary>
        public string getDefaultPrinter()
        {
            var settings = new PrinterSettings();
            foreach (string printer in PrinterSettings.InstalledPrinters)
            {
                settings.PrinterName = printer;
                if (settings.IsDefaultPrinter)
                    return printer;
            }
            return string.Empty;
        }

        #endregion Default printer......

        #region Print setting.......

        public void setmargins(decimal left, decimal right, decimal top, decimal bottom)
        {
            // Each level is opened writable, one step at a time. OpenSubKey returns null for a
            // missing key, so a missing level makes the next call throw NullReferenceException.
            RegistryKey gpKey = Registry.CurrentUser.OpenSubKey("Software", true);
            gpKey = gpKey.OpenSubKey("Microsoft", true);
            gpKey = gpKey.OpenSubKey("Internet Explorer", true);
            gpKey = gpKey.OpenSubKey("PageSetup", true);
            // Header and footer are blanked together with the margins. Margins are written with
            // decimal.ToString(), which uses the current culture, so 0.75 may be stored as "0,75"
            // under a culture that uses a comma separator.
            gpKey.SetValue("footer", "", RegistryValueKind.String);
            gpKey.SetValue("header", "", RegistryValueKind.String);
            gpKey.SetValue("margin_left", left.ToString(), RegistryValueKind.String);
            gpKey.SetValue("margin_right", right.ToString(), RegistryValueKind.String);
            gpKey.SetValue("margin_top", top.ToString(), RegistryValueKind.String);
            gpKey.SetValue("margin_bottom", bottom.ToString(), RegistryValueKind.String);
        }

        /// <summary>
        /// The mode is stored as its decimal text, so 2 becomes "2"; its range is not checked here.
        /// </summary>
        public void setOrientation(short mode)
        {
            RegistryKey ornKey = Registry.CurrentUser.OpenSubKey("Software", true);
            ornKey = ornKey.OpenSubKey("Microsoft", true);
            ornKey = ornKey.OpenSubKey("Internet Explorer", true);
            ornKey = ornKey.OpenSubKey("PageSetup", true);
            ornKey.SetValue("PageOrientation", mode.ToString(), RegistryValueKind.String);
        }

        #endregion Print setting....
    }
}
