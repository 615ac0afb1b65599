using DradeRel.Properties;
using System;
using System.Windows.Forms;

namespace DradeRel
{
    /// <summary>
    /// Owns the tray icon; Dispose removes it from the tray.
    /// </summary>
    class ProcessIcon : IDisposable
    {
        /// <summary>
        /// The NotifyIcon object.
        /// </summary>
        System.Windows.Forms.NotifyIcon ni;
       


        public ProcessIcon()
        {
            ni = new System.Windows.Forms.NotifyIcon();
        }

        /// <summary>
        /// Call this once, because each call adds another click handler and builds a new context
        /// menu.
        /// </summary>
        public void Display()
        {
            ni.MouseClick += new MouseEventHandler(ni_MouseClick);
            ni.Icon = Resources.minoniaN;
            ni.Text = "MinoNia client utlity";
            ni.Visible = true;


            ni.ContextMenuStrip = new ContextMenus().Create();
        }

        public void Dispose()
        {
            // Hide tray icon, otherwise it will remain shown until user mouses over it
            ni.Dispose();           
        }

        /// <summary>
        /// Left click does nothing here; the context menu opens on right click.
        /// </summary>
        private void ni_MouseClick(object sender, MouseEventArgs e)
        {
         
        }

    }
}
