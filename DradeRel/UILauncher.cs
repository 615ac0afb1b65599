using DradeRel;
using DradeRel.WindowsFormUI;
using RemoteStatus.IpHlpApi.ViewModels;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Every launcher sets TopMost before ShowDialog, and ShowDialog blocks the calling thread until
/// the window closes.
/// </summary>
public static class UILauncher {
    public static void LaunchScanner(Dictionary<string, string> queryString) {
        Scanning scanner = new Scanning(queryString);
        scanner.TopMost = true;
        scanner.ShowDialog();
    }

    public static void LaunchUpdatedScanner(Dictionary<string, string> queryString) {
        ScanningUpdated scanner = new ScanningUpdated(queryString);
        scanner.TopMost = true;
        scanner.ShowDialog();
    }

    public static void LaunchAmyuniPDF(Dictionary<string, string> queryString) {
        AmyuniActiveX form = new AmyuniActiveX(queryString);
        // The document is opened while the window is still hidden, before it is raised and shown.
        form.OpenDocument();
        form.TopMost = true;
        // Sleep blocks the calling thread for one second before the window is raised and focused.
        Thread.Sleep(1000);
        form.BringToFront();
        form.Focus();
        form.ShowDialog();
        form.Dispose();
    }

    public static void LaunchBatchScanner(Dictionary<string, string> queryString) {
        BatchScanning batchScanner = new BatchScanning(queryString);
        batchScanner.TopMost = true;
        Thread.Sleep(1000);
        batchScanner.BringToFront();
        batchScanner.Focus();
        batchScanner.WindowState = FormWindowState.Maximized;
        batchScanner.ShowDialog();
    }

    public static void LaunchRecorder(Dictionary<string, string> queryString) {
        AudioRecorder recorder = new AudioRecorder(queryString);
        recorder.TopMost = true;
        Thread.Sleep(1000);
        recorder.BringToFront();
        recorder.Focus();
        recorder.WindowState = FormWindowState.Maximized;
        recorder.ShowDialog();
    }

    public static void LaunchPrinter(Dictionary<string, string> queryString) {
        PrintingForm printingForm = new PrintingForm(queryString);
        printingForm.TopMost = true;
        Thread.Sleep(1000);
        printingForm.BringToFront();
        printingForm.Focus();
        // Unlike the batch scanner and recorder, which open maximized, the printing window opens
        // minimized.
        printingForm.WindowState = FormWindowState.Minimized;
        printingForm.ShowDialog();
    }
}
