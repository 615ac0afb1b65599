/*
 * Reads six appSettings entries once and exposes them as typed, read-only static properties.
 * DeviceManager reads InstallLocation, ServiceUri, DemoMode and ListenForConnection from them when
 * it sets up an SDK session.
 */
using System;
using System.Configuration;

namespace MidMarkEMRWPF
{
    internal static class AppConfigHelpers
    {
        public static bool ListenForConnection { get; private set; }

        public static bool ShowReportUiOnImport { get; private set; }

        public static bool DemoMode { get; private set; }

        public static int TimedAbortForHolter { get; private set; }

        public static string InstallLocation { get; private set; }

        public static string ServiceUri { get; private set; }

        /// <summary>
        /// The static constructor runs Init once, before the first property access.
        /// AppSettingsReader throws when a key is absent, and Convert.ToBoolean or ToInt32 throws
        /// on text such as "yes", so one bad entry makes every later access fail with
        /// TypeInitializationException.
        /// </summary>
        static AppConfigHelpers()
        {
            Init();
        }

        private static void Init()
        {
            var appSettings = new AppSettingsReader();

            var listenForConnections = appSettings.GetValue("ListenForConnections", typeof(string));
            ListenForConnection = Convert.ToBoolean(listenForConnections);

            var showReportUiOnImport = appSettings.GetValue("ShowReportUiOnImport", typeof(string));
            ShowReportUiOnImport = Convert.ToBoolean(showReportUiOnImport);

            var demoMode = appSettings.GetValue("DemoMode", typeof(string));
            DemoMode = Convert.ToBoolean(demoMode);

            var timedAbortForHolter = appSettings.GetValue("TimedAbortForHolter", typeof(string));
            TimedAbortForHolter = Convert.ToInt32(timedAbortForHolter);

            var installLocation = appSettings.GetValue("InstallLocation", typeof(string));
            InstallLocation = installLocation.ToString();

            var serviceUri = appSettings.GetValue("ServiceUri", typeof(string));
            ServiceUri = serviceUri.ToString();
        }
    }
}
