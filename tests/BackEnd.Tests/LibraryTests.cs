using cmdHTTPServer;
using Melvoria.Utilities.SettingsManager;
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The type and property names match the XML elements saved raw below, so those bytes read back
    /// as this type.
    /// </summary>
    public class CalibrationValues
    {
        public double Gain { get; set; }
    }

    /// <summary>
    /// The settings and calibration store (012) and the ActiveX registration (002).
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// The store is a singleton shared by all tests.
        /// </summary>
        private readonly SettingsManager store = SettingsManager.Instance;
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own site folder and sees no
        /// other test's files.
        /// </summary>
        private readonly string site = "Site" + Guid.NewGuid().ToString("N");

        private string StoreFolder(params string[] parts)
        {
            // The folder layout the store writes under CommonApplicationData, as the assertions
            // below rely on.
            return Path.Combine(new[] { Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Melvoria", "IQconnect", site }.Concat(parts).ToArray());
        }

        [Fact]
        public void Settings_SavedForAUser_ReadBackTyped_AndAUserWithoutSettingsGetsDefaultUsers()
        {
            store.SaveSettings("App", new CalibrationValues { Gain = 1.5 }, site, "jane");
            // Saved without a user, these settings are the site default.
            store.SaveSettings("App", Encoding.UTF8.GetBytes("<CalibrationValues><Gain>0.5</Gain></CalibrationValues>"), site);

            Assert.Equal(1.5, store.GetSettings<CalibrationValues>("App", site, "jane").Gain);
            // john has no settings of his own, so he gets the site default 0.5, not jane's 1.5.
            Assert.Equal(0.5, store.GetSettings<CalibrationValues>("App", site, "john").Gain);
            // A settings name never saved reads back as null.
            Assert.Null(store.GetSettings("Other", site, "john"));
        }

        [Fact]
        public void Settings_ASecondSave_LeavesTheFirstInHistory()
        {
            store.SaveSettings("App", Encoding.UTF8.GetBytes("first"), site, "jane");
            store.SaveSettings("App", Encoding.UTF8.GetBytes("second"), site, "jane");

            Assert.Equal("second", Encoding.UTF8.GetString(store.GetSettings("App", site, "jane")));
            // The second save moves the first content to History/Settings.mset.
            Assert.Equal("first", File.ReadAllText(StoreFolder("App", "jane", "History", "Settings.mset")));
        }

        [Fact]
        public void Calibration_ThreeSavesInARow_TheLatestReadsBack_AndEarlierOnesGoToHistory()
        {
            for (int gain = 1; gain <= 3; gain++)
                store.SaveCalibration("Spirometer", "SN-1", Encoding.UTF8.GetBytes("<CalibrationValues><Gain>" + gain + "</Gain></CalibrationValues>"), site);

            Assert.Equal(3, store.GetCalibration<CalibrationValues>("Spirometer", "SN-1", site).Gain);
            Assert.NotEmpty(Directory.GetFiles(StoreFolder("Plugins", "Spirometer", "Calibration", "SN-1", "History")));
            // Calibration is kept per serial number, so SN-2 has none.
            Assert.Null(store.GetCalibration("Spirometer", "SN-2", site));
        }

        /// <summary>
        /// The install folder's name as ActiveXRegistration's register method holds it: the string
        /// loaded by its IL (ldstr, 0x72, and a token) that ends in "Install", without its backslash.
        /// </summary>
        private static string InstallFolderName()
        {
            var register = typeof(ActiveXRegistration).GetMethod("register", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            byte[] il = register.GetMethodBody().GetILAsByteArray();
            // i + 4 < il.Length keeps the 4-byte token after the opcode inside the array.
            for (int i = 0; i + 4 < il.Length; i++)
                if (il[i] == 0x72)
                {
                    string value;
                    // 0x72 can also appear inside another instruction's operand; such bytes give
                    // no string token and are skipped.
                    try { value = register.Module.ResolveString(BitConverter.ToInt32(il, i + 1)); }
                    catch (ArgumentException) { continue; }
                    if (value.EndsWith("Install"))
                        return value.TrimStart('\\');
                }
            throw new InvalidOperationException("no install folder in ActiveXRegistration.register");
        }

        /// <summary>
        /// RegisterActiveX runs regsvr32 (found on PATH here, the system folder being empty under
        /// Mono) for each file of its install folder, from that folder.
        /// </summary>
        [Fact]
        public void RegisterActiveX_RunsRegsvr32ForEachFile_FromTheInstallFolder()
        {
            string current = Directory.GetCurrentDirectory(), path = Environment.GetEnvironmentVariable("PATH");
            string folder = InstallFolderName(), install = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder);
            string bin = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "regsvr-" + Guid.NewGuid().ToString("N"))).FullName;
            Directory.CreateDirectory(install);
            // The script appends one line per call with its arguments, so the line count is the
            // number of regsvr32 runs.
            File.WriteAllText(Path.Combine(bin, "regsvr32.exe"), "#!/bin/sh\necho \"$@\" >> " + bin + "/calls\n");
            // Process.Start can only run the script once it is executable.
            System.Diagnostics.Process.Start("chmod", "+x " + bin + "/regsvr32.exe").WaitForExit();
            try
            {
                // Putting bin first makes this script the regsvr32 that is found.
                Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
                new ActiveXRegistration().RegisterActiveX();
                // RegisterActiveX changes the process-wide working directory, so the finally block
                // restores it for other tests.
                Assert.Equal(install, Directory.GetCurrentDirectory());
                // Calls may still be arriving after RegisterActiveX returns, so this polls for up
                // to 10 s.
                for (int i = 0; i < 100 && (!File.Exists(bin + "/calls") || File.ReadAllLines(bin + "/calls").Length < 46); i++)
                    System.Threading.Thread.Sleep(100);
                Assert.Contains(File.ReadAllLines(bin + "/calls"), call => call.StartsWith("-s ") && call.EndsWith(folder + "/EZTwainX.ocx"));
                Assert.Equal(46, File.ReadAllLines(bin + "/calls").Length);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.SetCurrentDirectory(current);
            }
        }
    }
}
