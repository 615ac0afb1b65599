/*
 * Builds the tray context menu with a Settings item, a separator and an Exit item, and handles
 * their clicks. Settings opens the ServerConfiguration dialog modally and uses a flag to block a
 * second copy while it is open. Exit ends the process at once.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Management;

namespace DradeRel
{
    class ContextMenus
    {
        /// <summary>
        /// Each call returns a new strip with its own handlers bound to this instance, so the
        /// reentrancy flag is per ContextMenus object.
        /// </summary>
        public ContextMenuStrip Create()
        {
            ContextMenuStrip contextMenuStrip = new ContextMenuStrip();

            ToolStripMenuItem menuItem;

            // Settings
            menuItem = new ToolStripMenuItem();
            menuItem.Text = "Settings";
            menuItem.Click += new EventHandler(Settings_Click);
            menuItem.Image = global::DradeRel.Properties.Resources.settings;
            contextMenuStrip.Items.Add(menuItem);

            ToolStripSeparator menuItemSeparator = new ToolStripSeparator();
            contextMenuStrip.Items.Add(menuItemSeparator);

            // Exit
            menuItem = new ToolStripMenuItem();
            menuItem.Text = "Exit";
            menuItem.Click += new EventHandler(Exit_Click);
            menuItem.Image = global::DradeRel.Properties.Resources.Exit;
            contextMenuStrip.Items.Add(menuItem);

            return contextMenuStrip;
        }

        private bool isServerConfigurationLoaded = false;
        /// <summary>
        /// The flag stays true until ShowDialog returns, so another Settings click while the modal
        /// dialog is open does nothing. The using block disposes the form once it closes.
        /// </summary>
        private void Settings_Click(Object sender, EventArgs e)
        {
            if (isServerConfigurationLoaded == false)
            {
                isServerConfigurationLoaded = true;
                using (ServerConfiguration ServerConfigurationDialog = new ServerConfiguration())
                    ServerConfigurationDialog.ShowDialog();
                isServerConfigurationLoaded = false;
            }
        }

        private bool isDiagnosticLoaded = false;
        private void Diagnostic_Click(Object sender, EventArgs e)
        {
            if (isDiagnosticLoaded == false)
            {
                isDiagnosticLoaded = true;
                isDiagnosticLoaded = false;
            }
        }
        
        /// <summary>
        /// Environment.Exit ends the whole process with code 0, not just the menu or its form.
        /// </summary>
        private void Exit_Click(object sender, EventArgs e)
        {
            Environment.Exit(0);
        }
    }
}
