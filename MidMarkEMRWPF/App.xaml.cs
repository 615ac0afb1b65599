/*
 * Reads the first command-line argument, decrypts it and builds a DeviceManager from the result,
 * logging whether any arguments were present. Any exception thrown during startup is logged, not
 * rethrown, so the application keeps starting.
 */
using Melvoria.Utilities.IQLogUtility;
using System;
using System.Windows;

namespace MidMarkEMRWPF
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {

            try
            {
                // Only the first argument is used; any further arguments are ignored.
                if (e.Args != null && e.Args.Length > 0)
                {
                    string decrypted = CommonFunc.DeCrypt(e.Args[0]);
                    IQLog.LogInformation(this.GetType().ToString() +
                                         " - Arguments found.");

                    // Only the construction is needed here; the reference is not stored.
                    var deviceManager = new DeviceManager(decrypted);
                }
                else
                {
                    IQLog.LogInformation(this.GetType().ToString() +
                                         " - Arguments are null.");
                }
            }
            catch (Exception ex)
            {
                IQLog.LogInformation(this.GetType().ToString() + ".OnStartup() - Entered Catch Block - Exception: " + Convert.ToString(ex));
            }

        }

        private void Test()
        {
            try
            {
                string decrypted = CommonFunc.DeCrypt("");
                DeviceManager deviceManager = new DeviceManager(decrypted);
            }
            catch (Exception)
            {

            }
        }
    }
}
