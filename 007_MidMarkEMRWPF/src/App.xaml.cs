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
                if (e.Args != null && e.Args.Length > 0)
                {
                    string strEncrypted = e.Args[0];
                    string res = CommonFunc.DeCrypt(strEncrypted);
                    IQLog.LogInformation(this.GetType().ToString() +
                                         " - Arguments found.");

                    var deviceManager = new DeviceManager(res);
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
                string res = string.Empty;
                res = CommonFunc.DeCrypt("");
                DeviceManager deviceManager = new DeviceManager(res);
            }
            catch (Exception)
            {

            }
        }
    }
}
