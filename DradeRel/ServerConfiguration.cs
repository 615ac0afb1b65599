using System;
using System.Drawing;
using System.Windows.Forms;

namespace DradeRel
{
    /// <summary>
    /// Edits the one ProxySettings row that DMServiceWrapper reads for every upload.
    /// </summary>
    public class ServerConfiguration : Form
    {
        private CheckBox chkProxyEnabled;
        private Label lblProxyServer;
        private Label lblProxyPort;
        private Label lblLoginName;
        private Label lblPassword;
        private TextBox txtProxyServer;
        private TextBox txtProxyPort;
        private TextBox txtLoginName;
        private TextBox txtPassword;
        private Button btnSave;
        private Button btnCancel;

        private DbContext dbContext;
        private ProxySetting proxySettings;

        public ServerConfiguration()
        {
            InitializeComponent();
            dbContext = new DbContext();
            // The object read here is kept and written back on Save, so its id decides between
            // insert and update.
            proxySettings = dbContext.ReadSettings();
            chkProxyEnabled.Checked = proxySettings.isProxyEnabled;
            txtProxyServer.Text = proxySettings.proxyServer;
            txtProxyPort.Text = proxySettings.proxyPort;
            txtLoginName.Text = proxySettings.loginName;
            txtPassword.Text = proxySettings.password;
        }

        private void InitializeComponent()
        {
            this.chkProxyEnabled = new CheckBox();
            this.lblProxyServer = new Label();
            this.lblProxyPort = new Label();
            this.lblLoginName = new Label();
            this.lblPassword = new Label();
            this.txtProxyServer = new TextBox();
            this.txtProxyPort = new TextBox();
            this.txtLoginName = new TextBox();
            this.txtPassword = new TextBox();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // chkProxyEnabled
            // 
            this.chkProxyEnabled.Location = new Point(110, 12);
            this.chkProxyEnabled.Name = "chkProxyEnabled";
            this.chkProxyEnabled.Size = new Size(200, 24);
            this.chkProxyEnabled.Text = "Use proxy server";
            // 
            // labels
            // 
            this.lblProxyServer.Location = new Point(12, 45);
            this.lblProxyServer.Size = new Size(95, 20);
            this.lblProxyServer.Text = "Proxy server";
            this.lblProxyPort.Location = new Point(12, 75);
            this.lblProxyPort.Size = new Size(95, 20);
            this.lblProxyPort.Text = "Proxy port";
            this.lblLoginName.Location = new Point(12, 105);
            this.lblLoginName.Size = new Size(95, 20);
            this.lblLoginName.Text = "Login name";
            this.lblPassword.Location = new Point(12, 135);
            this.lblPassword.Size = new Size(95, 20);
            this.lblPassword.Text = "Password";
            // 
            // text boxes
            // 
            this.txtProxyServer.Location = new Point(110, 42);
            this.txtProxyServer.Name = "txtProxyServer";
            this.txtProxyServer.Size = new Size(200, 20);
            this.txtProxyPort.Location = new Point(110, 72);
            this.txtProxyPort.Name = "txtProxyPort";
            this.txtProxyPort.Size = new Size(200, 20);
            this.txtLoginName.Location = new Point(110, 102);
            this.txtLoginName.Name = "txtLoginName";
            this.txtLoginName.Size = new Size(200, 20);
            this.txtPassword.Location = new Point(110, 132);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(200, 20);
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(154, 170);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 25);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(235, 170);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 25);
            this.btnCancel.Text = "Cancel";
            // 
            // ServerConfiguration
            // 
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(325, 208);
            this.Controls.AddRange(new Control[] { this.chkProxyEnabled, this.lblProxyServer, this.lblProxyPort, this.lblLoginName, this.lblPassword, this.txtProxyServer, this.txtProxyPort, this.txtLoginName, this.txtPassword, this.btnSave, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ServerConfiguration";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            proxySettings.isProxyEnabled = chkProxyEnabled.Checked;
            proxySettings.proxyServer = txtProxyServer.Text;
            proxySettings.proxyPort = txtProxyPort.Text;
            proxySettings.loginName = txtLoginName.Text;
            proxySettings.password = txtPassword.Text;
            // An id of -1 marks settings that have no stored row yet, so Save inserts them; any
            // other id updates that row in place.
            if (proxySettings.id == -1)
                dbContext.InsertSettings(proxySettings);
            else
                dbContext.UpdateSettings(proxySettings);
            // OK is returned only after the write; Cancel or closing the window returns without
            // touching the stored settings.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
