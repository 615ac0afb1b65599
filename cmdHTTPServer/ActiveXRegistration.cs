/*
 * Registers a fixed list of COM/ActiveX files by launching the system regsvr32 once per file,
 * silently and elevated through the runas verb, then launches ieShell.exe from the same install
 * folder. RegisterActiveX drives the flow, calling register for each name and then runIESettings.
 * No launch is awaited, so the registrations and ieShell may overlap in any order. Any exception,
 * such as a declined elevation prompt, is swallowed per launch, so one failure does not stop the
 * rest.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace cmdHTTPServer
{
    public class ActiveXRegistration
    {
        /// <summary>
        /// File names are resolved inside the MinoNiaInstall folder beside this assembly.
        /// </summary>
        private string[] ActiveXList =
            {
                "asycfilt.dll",
                "COMCAT.DLL",
                "COMDLG32.OCX",
                "CRViewer.dll",
                "cselexpt.ocx",
                "defaultprintervbp.ocx",
                "EZCurl.dll",
                "EZDcx.dll",
                "EZGif.dll",
                "EZJpeg.dll",
                "EZOcr.dll",
                "EZPdf.dll",
                "EZPng.dll",
                "EZSymbol.dll",
                "EZTiff.dll",
                "EZTwainX.ocx",
                "Fileto64.ocx",
                "filev010.ocx",
                "fldrv010.ocx",
                "GdiPlus.dll",
                "IESettingsAX.ocx",
                "ImageEditor.ocx",
                "imgadmin.ocx",
                "imgcmn.dll",
                "imgedit.ocx",
                "jpeg1x32.dll",
                "jpeg2x32.dll",
                "MSCOMCTL.OCX",
                "msvbvm60.dll",
                "oieng400.dll",
                "oiprt400.dll",
                "oislb400.dll",
                "oleaut32.dll",
                "olepro32.dll",
                "PageSet.dll",
                "PicControl.ocx",
                "reportparameterdialog.dll",
                "setmargin.ocx",
                "SoundRec.ocx",
                "stdole2.tlb",
                "sviewhlp.dll",
                "swebrs.dll",
                "usp10.dll",
                "VB6STKIT.DLL",
                "VIDEO_CAMERA_ACTIVEX.ocx", 
                "pdfcreactivex.dll"
            };

        public void RegisterActiveX()
        {
            for (int i = 0; i < ActiveXList.Length; i++)
            {
                register(ActiveXList[i]);
            }
            runIESettings();
        }

        private void register(string name)
        {
            try
            {
                // The install folder is recomputed for every file by appending a
                // backslash-separated subfolder name, so the path is Windows-specific.
                string exe_path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\CureMDInstall";
                // This changes the whole process's current directory, and the change persists
                // after the call; with no WorkingDirectory set, the started process also starts in
                // this directory.
                Directory.SetCurrentDirectory(exe_path);
                string file_path = Path.Combine(exe_path, name);

                using (Process sys_process = new Process())
                {
                    ProcessStartInfo sys_start_info = new ProcessStartInfo();
                    sys_start_info.WindowStyle = ProcessWindowStyle.Maximized;
                    sys_start_info.FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "regsvr32.exe");
                    // The -s switch suppresses regsvr32's dialogs, and quoting keeps paths with
                    // spaces intact; for example, EZPdf.dll gives -s "…\EZPdf.dll".
                    sys_start_info.Arguments = "-s \"" + file_path + "\"";
                    sys_start_info.CreateNoWindow = true;
                    // The runas verb (elevation) is honoured only through the shell.
                    sys_start_info.Verb = "runas";
                    sys_start_info.UseShellExecute = true;
                    sys_process.StartInfo = sys_start_info;
                    // Start returns without waiting or reading an exit code, so a failed
                    // registration goes unnoticed; disposing the Process only releases the handle
                    // and leaves the child running.
                    sys_process.Start();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Uses the same folder logic as register and also leaves the current directory changed.
        /// </summary>
        private void runIESettings()
        {
            try
            {
                string iesettings_path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\CureMDInstall";
                Directory.SetCurrentDirectory(iesettings_path);

                using (Process sys_process = new Process())
                {
                    ProcessStartInfo sys_start_info = new ProcessStartInfo();
                    sys_start_info.WindowStyle = ProcessWindowStyle.Maximized;
                    sys_start_info.FileName = iesettings_path + @"\ieShell.exe";
                    sys_start_info.Arguments = "";
                    sys_start_info.CreateNoWindow = true;
                    sys_start_info.Verb = "runas";
                    sys_start_info.UseShellExecute = true;
                    sys_process.StartInfo = sys_start_info;
                    sys_process.Start();
                }
            }

            catch (Exception)
            {
            }
        }

    }
}
