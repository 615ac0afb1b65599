using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DradeRel.WindowsFormUI
{
    /// <summary>
    /// Shows a PDF of the document service in the PDF control; Save writes the control's document
    /// back under the same document id.
    /// </summary>
    public class AmyuniActiveX : Form
    {
        private AxACPDFCREACTIVEX.AxPDFCreactiveX pdfControl;
        private Panel topPanel;
        private Button btnSave;
        private Button btnCancel;

        private Dictionary<string, string> parameters;
        private ClientStatus _pdfStatus;
        private DMServiceWrapper _DMWebService;

        /// <summary>
        /// Exceptions here are logged and swallowed, so construction never throws. The status
        /// values stay unset if the failure comes before they are assigned.
        /// </summary>
        public AmyuniActiveX(Dictionary<string, string> parameter)
        {
            try
            {
                InitializeComponent();
                parameters = parameter;
                _pdfStatus = ClientStatus.Instance;
                _DMWebService = new DMServiceWrapper();
                _pdfStatus.methodStatus = "PDF Launched";
                _pdfStatus.processStatus = "Open";
                this.FormClosing += new FormClosingEventHandler(Form1_FormClosing);
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Launching PDF", ex.Message);
            }
        }

        private void InitializeComponent()
        {
            this.pdfControl = new AxACPDFCREACTIVEX.AxPDFCreactiveX();
            this.topPanel = new Panel();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.topPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(10, 6);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 27);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(95, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 27);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // topPanel
            // 
            this.topPanel.BackColor = SystemColors.MenuBar;
            this.topPanel.Controls.Add(this.btnSave);
            this.topPanel.Controls.Add(this.btnCancel);
            this.topPanel.Dock = DockStyle.Top;
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new Size(800, 40);
            // 
            // pdfControl
            // 
            this.pdfControl.BackColor = Color.White;
            this.pdfControl.Dock = DockStyle.Fill;
            this.pdfControl.Name = "pdfControl";
            // 
            // AmyuniActiveX
            // 
            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this.pdfControl);
            this.Controls.Add(this.topPanel);
            this.Name = "AmyuniActiveX";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "PDF";
            this.topPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Keys param0..param7 come from the caller's dictionary. A missing key throws
        /// KeyNotFoundException when the getter is called.
        /// </summary>
        private string GetServiceBaseURL() { return parameters["param0"]; }
        private string GetServerName() { return parameters["param1"]; }
        private string GetDBName() { return parameters["param2"]; }
        private string GetImageDBName() { return parameters["param3"]; }
        private string GetPracticeId() { return parameters["param4"]; }
        private string GetUserId() { return parameters["param5"]; }
        private string GetDocumentId() { return parameters["param6"]; }
        private string GetFileName() { return parameters["param7"]; }

        /// <summary>
        /// Reads the document from the document service into the PDF control.
        /// </summary>
        public void OpenDocument()
        {
            try
            {
                DMWebService.ByteObject document = _DMWebService.LorrovioPDF_Read(GetServiceBaseURL(), GetServerName(), GetDBName(), GetImageDBName(), GetPracticeId(), GetUserId(), GetDocumentId(), GetFileName());
                pdfControl.Open(document.FileBytes);
                this.Text = document.FileName;
                _pdfStatus.methodStatus = "PDF Opened";
            }
            catch (Exception ex)
            {
                _pdfStatus.methodStatus = "Error in opening PDF: " + ex.Message;
                ClientStatus.UpdateErrorLog("Error in opening PDF", ex.Message);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabled before the upload so a second click cannot start another write while
                // this call runs. It is never re-enabled, because the form closes afterwards.
                btnSave.Enabled = false;
                _pdfStatus.methodStatus = "Uploading File to Server";
                _DMWebService.LorrovioPDF_Write(GetServiceBaseURL(), GetServerName(), GetDBName(), GetImageDBName(), GetPracticeId(), GetUserId(), GetDocumentId(), pdfControl.Save());
                _pdfStatus.methodStatus = "Uploading Complete";
            }
            catch (Exception ex)
            {
                _pdfStatus.methodStatus = "Error in Uploading: " + ex.Message;
                ClientStatus.UpdateErrorLog("Error in Uploading", ex.Message);
            }
            // Runs after both success and failure. The form always closes once Save is clicked.
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close path, matching the "Open" set in the constructor.
            _pdfStatus.processStatus = "Closed";
        }
    }
}
