// Example: saves a settings object for a site and a user and reads it back typed, saves two
// calibrations and reads the latest, and prints what came back.
using System;
using System.Text;
using Melvoria.Utilities.SettingsManager;

public class DeviceSettings
{
    public string Printer { get; set; }
    public int Copies { get; set; }
}

static class Program
{
    static void Main()
    {
        SettingsManager store = SettingsManager.Instance;
        store.SaveSettings("ExampleApp", new DeviceSettings { Printer = "Label printer", Copies = 2 }, "Clinic1", "jane");
        DeviceSettings settings = store.GetSettings<DeviceSettings>("ExampleApp", "Clinic1", "jane");
        Console.WriteLine("settings of jane at Clinic1: printer " + settings.Printer + ", copies " + settings.Copies);

        store.SaveCalibration("Spirometer", "SN-001", Encoding.UTF8.GetBytes("gain=1.00"), "Clinic1");
        store.SaveCalibration("Spirometer", "SN-001", Encoding.UTF8.GetBytes("gain=1.05"), "Clinic1");
        Console.WriteLine("latest calibration of SN-001: " + Encoding.UTF8.GetString(store.GetCalibration("Spirometer", "SN-001", "Clinic1")));
    }
}
