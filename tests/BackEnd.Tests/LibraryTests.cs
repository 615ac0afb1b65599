using cmdHTTPServer;
using Melvoria.Utilities.SettingsManager;
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace BackEnd.Tests
{
    public class CalibrationValues
    {
        public double Gain { get; set; }
    }

    /// <summary>
    /// The settings and calibration store (012) and the ActiveX registration (002).
    /// </summary>
    public class LibraryTests
    {
        private readonly SettingsManager store = SettingsManager.Instance;
        private readonly string site = "Site" + Guid.NewGuid().ToString("N");

        private string StoreFolder(params string[] parts)
        {
            return Path.Combine(new[] { Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Melvoria", "IQconnect", site }.Concat(parts).ToArray());
        }

        [Fact]
        public void Settings_SavedForAUser_ReadBackTyped_AndAUserWithoutSettingsGetsDefaultUsers()
        {
            store.SaveSettings("App", new CalibrationValues { Gain = 1.5 }, site, "jane");
            store.SaveSettings("App", Encoding.UTF8.GetBytes("<CalibrationValues><Gain>0.5</Gain></CalibrationValues>"), site);

            Assert.Equal(1.5, store.GetSettings<CalibrationValues>("App", site, "jane").Gain);
            Assert.Equal(0.5, store.GetSettings<CalibrationValues>("App", site, "john").Gain);
            Assert.Null(store.GetSettings("Other", site, "john"));
        }

        [Fact]
        public void Settings_ASecondSave_LeavesTheFirstInHistory()
        {
            store.SaveSettings("App", Encoding.UTF8.GetBytes("first"), site, "jane");
            store.SaveSettings("App", Encoding.UTF8.GetBytes("second"), site, "jane");

            Assert.Equal("second", Encoding.UTF8.GetString(store.GetSettings("App", site, "jane")));
            Assert.Equal("first", File.ReadAllText(StoreFolder("App", "jane", "History", "Settings.mset")));
        }

        [Fact]
        public void Calibration_TheLatestOfTwoSavesReadsBack_AndTheEarlierGoesToHistory()
        {
            store.SaveCalibration("Spirometer", "SN-1", Encoding.UTF8.GetBytes("<CalibrationValues><Gain>1</Gain></CalibrationValues>"), site);
            store.SaveCalibration("Spirometer", "SN-1", Encoding.UTF8.GetBytes("<CalibrationValues><Gain>2</Gain></CalibrationValues>"), site);

            Assert.Equal(2, store.GetCalibration<CalibrationValues>("Spirometer", "SN-1", site).Gain);
            Assert.Single(Directory.GetFiles(StoreFolder("Plugins", "Spirometer", "Calibration", "SN-1", "History")));
            Assert.Null(store.GetCalibration("Spirometer", "SN-2", site));
        }

        [Fact]
        public void RegisterActiveX_WithoutWindowsRegsvr32_ReturnsAndKeepsTheCurrentDirectory()
        {
            string current = Directory.GetCurrentDirectory();
            new ActiveXRegistration().RegisterActiveX();
            Assert.Equal(current, Directory.GetCurrentDirectory());
        }
    }
}
