using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace DradeRel
{
    static class Program
    {
        /// <summary>
        /// Starts the tray utility: the data folder, the tray icon and the HTTPS server.
        /// </summary>
        [STAThread]
        static void Main()
        {
            ClientStatus.CheckDirectoryPath();
            ProcessIcon processIcon = new ProcessIcon();
            processIcon.Display();
            // Exit (menu or /KillMe) ends the process through Environment.Exit: the icon leaves
            // the tray then, on this thread that owns it, not in a finalizer after the display is gone.
            SynchronizationContext uiThread = SynchronizationContext.Current;
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => uiThread.Send(state => processIcon.Dispose(), null);
            HttpServer httpServer = new HttpServer("client.localserver.example", 1234, new Action<Action<Dictionary<string, string>>, Dictionary<string, string>>(StartOnSTAThread));
            Thread listenThread = new Thread(new ThreadStart(httpServer.listen));
            listenThread.IsBackground = true;
            listenThread.Start();
            Application.Run();
        }

        /// <summary>
        /// Runs a window launcher on its own STA thread; ShowDialog blocks that thread only, and a
        /// window's failure is logged and ends only that thread.
        /// </summary>
        static void StartOnSTAThread(Action<Dictionary<string, string>> launcher, Dictionary<string, string> queryString)
        {
            Thread thread = new Thread(() =>
            {
                try
                {
                    launcher(queryString);
                }
                catch (Exception ex)
                {
                    ClientStatus.UpdateErrorLog("Error in " + launcher.Method.Name, ex.Message);
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }
    }
}
