using DradeRel;
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The tray's Settings dialog keeps one proxy row: the first save inserts it, later saves update it.
    /// </summary>
    public class ServerConfigurationTests
    {
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Each save uses its own dialog, disposed afterwards, as separate openings of Settings
        /// would.
        /// </summary>
        private static void SaveWith(string server, string port)
        {
            using (ServerConfiguration dialog = new ServerConfiguration())
            {
                dialog.Show();
                Find<CheckBox>(dialog, "chkProxyEnabled").Checked = true;
                Find<TextBox>(dialog, "txtProxyServer").Text = server;
                Find<TextBox>(dialog, "txtProxyPort").Text = port;
                Find<TextBox>(dialog, "txtLoginName").Text = "proxyuser";
                Find<TextBox>(dialog, "txtPassword").Text = "secret";
                Find<Button>(dialog, "btnSave").PerformClick();
            }
        }

        [Fact]
        public void Save_StoresTheProxyRow_ThatAReopenShows()
        {
            // A fresh data folder, so no proxy row exists before the first save.
            ClientStatus.filepaths = Path.Combine(Path.GetTempPath(), "dradarel-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(ClientStatus.filepaths, "ClientConfiguration"));

            SaveWith("proxy.one", "3128");
            // The second save must update the row the first one inserted.
            SaveWith("proxy.two", "8888");

            // The dialog is not shown: the asserts read only what its constructor loads.
            using (ServerConfiguration dialog = new ServerConfiguration())
            {
                Assert.True(Find<CheckBox>(dialog, "chkProxyEnabled").Checked);
                Assert.Equal("proxy.two", Find<TextBox>(dialog, "txtProxyServer").Text);
                Assert.Equal("8888", Find<TextBox>(dialog, "txtProxyPort").Text);
                Assert.Equal("proxyuser", Find<TextBox>(dialog, "txtLoginName").Text);
                Assert.Equal("secret", Find<TextBox>(dialog, "txtPassword").Text);
            }
        }
    }
}
