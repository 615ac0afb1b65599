/*
 * Hosts a fixed-size dialog that drives an EZTwain control to scan a stack of pages from the
 * document feeder, on one or both sides. The scan is cut into numbered PDF files at blank pages,
 * and each file is uploaded through DMServiceWrapper. The constructor reads the connection values
 * from the parameters dictionary and fixes one file-name prefix for the session. Clicking Scan
 * runs StartBatchScanning, which hands off to AcquireDoneDuplex or AcquireDoneSingle to write and
 * upload the files and then close the form. Progress is reported by writing text into methodStatus
 * on the object from ClientStatus.Instance, and failures go to ClientStatus.UpdateErrorLog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Drawing.Drawing2D;
using System.Net.Mime;
using System.Management;
namespace DradeRel
{
    public partial class BatchScanning : System.Windows.Forms.Form
    {
        #region Designer Controls
        private AxEZTwain.AxEZTwainX axEZTwainX1;
        private System.Windows.Forms.CheckBox chkScanBoth;
        private System.Windows.Forms.Button btnDevice;
        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pbLoader;
        private System.Windows.Forms.Label lblScanningStatus;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Local Variables Declaration
        // EZTwain license key; supply the licensed value
        private const int EZTwainLicenseKey = 0;
        /// <summary>
        /// Prefix shared by every PDF written in this session; the document number and ".pdf" are
        /// appended per file.
        /// </summary>
        private string _fileToSave;
        /// <summary>
        /// Output folder: the local path from ProxySetting followed by \DocumentManager\, so it
        /// ends with a backslash and file names are joined to it by plain concatenation.
        /// </summary>
        private string _path;
        /// <summary>
        /// Caller's values, read by key param0 to param5 through the Get helpers; a missing key
        /// throws KeyNotFoundException when that helper runs.
        /// </summary>
        Dictionary<string, string> parameters;
        /// <summary>
        /// Object from ClientStatus.Instance whose methodStatus receives each outcome: launched,
        /// completed, error in uploading or cancelled.
        /// </summary>
        ClientStatus _scanningStatus;
        ProxySetting _proxysettings;
        private DMServiceWrapper _DMWebService;
        #endregion

        #region Constructor Block
        /// <summary>
        /// All steps share one try block, so the first failure is logged and every later step is
        /// skipped. For example, a missing param5 while building the file name leaves
        /// _scanningStatus and _DMWebService unset.
        /// </summary>
        public BatchScanning(Dictionary<string, string> parameter)
        {
           try
            {
                _proxysettings = new ProxySetting();
                InitializeComponent();
                parameters = parameter;
                axEZTwainX1.AppTitle = "MinoNia.com";
                axEZTwainX1.LicenseKey = EZTwainLicenseKey;
                _path = _proxysettings.GetLocalPath()+ "\\DocumentManager\\";
                // The prefix is fixed here, so its timestamp is the moment the form opened, not
                // the moment of scanning.
                _fileToSave = GetFileName();
                _scanningStatus = ClientStatus.Instance;
                _scanningStatus.methodStatus = "Scanner Launched";
                btnScan.Enabled = true;
                btnDevice.Enabled = true;
                lblScanningStatus.Hide();
                pbLoader.Hide();
                pbLoader.SizeMode = PictureBoxSizeMode.StretchImage;
                // Prompts before a user close; both upload methods unhook this handler before
                // closing the form themselves.
                this.FormClosing += Form1_FormClosing;
                _DMWebService = new DMServiceWrapper();
            }            
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Launching Batch Scanner", ex.Message);
            }
        }
        #endregion

        #region Designer Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BatchScanning));
            this.chkScanBoth = new System.Windows.Forms.CheckBox();
            this.btnDevice = new System.Windows.Forms.Button();
            this.btnScan = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pbLoader = new System.Windows.Forms.PictureBox();
            this.lblScanningStatus = new System.Windows.Forms.Label();
            this.axEZTwainX1 = new AxEZTwain.AxEZTwainX();
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.pbLoader)).BeginInit();
            ((ISupportInitialize)(this.axEZTwainX1)).BeginInit();
            this.SuspendLayout();
            // 
            // chkScanBoth
            // 
            this.chkScanBoth.AutoSize = true;
            this.chkScanBoth.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.chkScanBoth.Location = new Point(294, 15);
            this.chkScanBoth.Name = "chkScanBoth";
            this.chkScanBoth.Size = new Size(119, 21);
            this.chkScanBoth.TabIndex = 13;
            this.chkScanBoth.Text = "Scan Both Sides";
            this.chkScanBoth.UseVisualStyleBackColor = true;
            // 
            // btnDevice
            // 
            this.btnDevice.BackColor = Color.Transparent;
            this.btnDevice.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnDevice.Image = DradeRel.Properties.Resources.devices;
            this.btnDevice.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnDevice.Location = new Point(93, 10);
            this.btnDevice.Name = "btnDevice";
            this.btnDevice.Size = new Size(80, 29);
            this.btnDevice.TabIndex = 27;
            this.btnDevice.Text = "Devices";
            this.btnDevice.TextAlign = ContentAlignment.MiddleRight;
            this.btnDevice.UseVisualStyleBackColor = false;
            this.btnDevice.Click += new EventHandler(this.btnDevice_Click);
            // 
            // btnScan
            // 
            this.btnScan.BackColor = Color.Transparent;
            this.btnScan.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnScan.Image = DradeRel.Properties.Resources.scan;
            this.btnScan.ImageAlign = ContentAlignment.MiddleLeft;
            this.btnScan.Location = new Point(15, 10);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new Size(60, 29);
            this.btnScan.TabIndex = 25;
            this.btnScan.Text = "Scan";
            this.btnScan.TextAlign = ContentAlignment.MiddleRight;
            this.btnScan.UseVisualStyleBackColor = false;
            this.btnScan.Click += new EventHandler(this.btnScan_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = SystemColors.MenuBar;
            this.panel1.Controls.Add(this.chkScanBoth);
            this.panel1.Controls.Add(this.btnDevice);
            this.panel1.Controls.Add(this.btnScan);
            this.panel1.Location = new Point(-3, -5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(470, 44);
            this.panel1.TabIndex = 29;
            // 
            // pbLoader
            // 
            this.pbLoader.Image = DradeRel.Properties.Resources.loader;
            this.pbLoader.Location = new Point(112, 54);
            this.pbLoader.Name = "pbLoader";
            this.pbLoader.Size = new Size(193, 148);
            this.pbLoader.TabIndex = 30;
            this.pbLoader.TabStop = false;
            // 
            // lblScanningStatus
            // 
            this.lblScanningStatus.AutoSize = true;
            this.lblScanningStatus.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblScanningStatus.Location = new Point(87, 220);
            this.lblScanningStatus.Name = "lblScanningStatus";
            this.lblScanningStatus.Size = new Size(256, 17);
            this.lblScanningStatus.TabIndex = 31;
            this.lblScanningStatus.Text = "Please wait while we process your data. . . ";
            // 
            // axEZTwainX1
            // 
            this.axEZTwainX1.Enabled = true;
            this.axEZTwainX1.Location = new Point(869, 465);
            this.axEZTwainX1.Name = "axEZTwainX1";
            this.axEZTwainX1.OcxState = ((AxHost.State)(resources.GetObject("axEZTwainX1.OcxState")));
            this.axEZTwainX1.Size = new Size(259, 431);
            this.axEZTwainX1.TabIndex = 11;
            // 
            // BatchScanning
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ButtonHighlight;
            this.ClientSize = new Size(422, 280);
            this.Controls.Add(this.lblScanningStatus);
            this.Controls.Add(this.pbLoader);
            this.Controls.Add(this.axEZTwainX1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new Size(428, 309);
            this.MinimumSize = new Size(428, 309);
            this.Name = "BatchScanning";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "BatchScanning";
            this.Load += new EventHandler(this.BatchScanning_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((ISupportInitialize)(this.pbLoader)).EndInit();
            ((ISupportInitialize)(this.axEZTwainX1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Brings the dialog to the front and keeps it above other windows for the rest of its
        /// life.
        /// </summary>
        private void BatchScanning_Load(object sender, EventArgs e)
        {
            this.Activate();
            this.BringToFront();
            this.TopMost = true;
        }
        /// <summary>
        /// Copies the checkbox into ScanDuplex as 1 or 0; StartBatchScanning reads the property
        /// back after acquiring to pick the splitting method.
        /// </summary>
        private void SetDuplex()
        {
            if (chkScanBoth.Checked == true)
            {
                axEZTwainX1.ScanDuplex = 1;
            }
            else
            {
                axEZTwainX1.ScanDuplex = 0;
            }
        }
        /// <summary>
        /// Scans every page in the feeder, one or both sides as chosen, then splits and uploads them.
        /// </summary>
        private void StartBatchScanning()
        {
            SetDuplex();
            axEZTwainX1.ScanFeeder = 1;
            // When AcquireMultipage returns false nothing is written or uploaded; only the buttons
            // and busy indicators are reset, so the form stays open for another try.
            if (axEZTwainX1.AcquireMultipage())
            {
                if (axEZTwainX1.ScanDuplex == 1)
                    AcquireDoneDuplex();
                else
                    AcquireDoneSingle();
            }
            else
            {
                lblScanningStatus.Hide();
                pbLoader.Hide();
                btnScan.Enabled = true;
                btnDevice.Enabled = true;
            }
        }
        /// <summary>
        /// Splits a duplex scan at blank sheets. A blank image is skipped, and only a second or
        /// later blank in a row raises the document number, so one empty back side does not start a
        /// new file. Example: images P, P, B, B, P give file 1 from the first two and file 2 from
        /// the last.
        /// </summary>
        private void AcquireDoneDuplex()
        {
            axEZTwainX1.AutoContrast();
            int pdfpage = 1;
            bool prevblank = false;
            for (int i = 0; i < axEZTwainX1.ImageCount; i++)
            {
                // Images with Darkness below 0.002 count as blank and are never written.
                if (axEZTwainX1.Images[i].Darkness < 0.002)
                {
                    // aint saving this blank page
                    if (prevblank) pdfpage++;
                    else prevblank = true;
                }
                else
                {
                    // Each non-blank image is written to the path for the current document number,
                    // so consecutive pages share one path.
                    axEZTwainX1.Images[i].WriteToFile(_path+_fileToSave+ pdfpage + ".pdf");
                    prevblank = false;
                }
            }
            // Numbers run from 1 to the final counter; a number with no file, as when the scan
            // opens with blank sheets, is skipped by the File.Exists check.
            for (int i = 1; i <= pdfpage; i++)
            {
                if (File.Exists(_path + _fileToSave + i + ".pdf"))
                {
                    try
                    {
                        _DMWebService.UploadFileForBatchScanning(GetServerName(), GetDBName(), GetPracticeId(), GetUserId(), GetServiceBaseURL(), GetImageDBName(), _path, _fileToSave + i + ".pdf");
                    }
                    catch (Exception ex)
                    {
                        // The first failed upload deletes that file, logs the error and closes the
                        // form; higher-numbered files stay on disk and are not uploaded.
                        _scanningStatus.methodStatus = "Error in Uploading";
                        File.Delete(_path + _fileToSave + i + ".pdf");
                        // Close() called from code also reports CloseReason.UserClosing, so the
                        // confirmation handler is removed first to close without asking.
                        this.FormClosing -= Form1_FormClosing;
                        ClientStatus.UpdateErrorLog("Error in Uploading Files", ex.Message);
                        Close();
                        return;
                    }
                }
            }
            _scanningStatus.methodStatus = "Scanning Completed";
            this.FormClosing -= Form1_FormClosing;
            Close();
        }
        /// <summary>
        /// Single-sided variant: every blank image raises the document number, so each blank sheet
        /// separates documents. Example: P, B, P, P gives file 1 with one page and file 2 with two;
        /// B, P gives only file 2, and two blanks in a row leave an unused number.
        /// </summary>
        private void AcquireDoneSingle()
        {
            axEZTwainX1.AutoContrast();
            int pdfpage = 1;
            for (int i = 0; i < axEZTwainX1.ImageCount; i++)
            {
                if (axEZTwainX1.Images[i].Darkness < 0.002)
                {
                    pdfpage++;
                }
                else
                {
                    axEZTwainX1.Images[i].WriteToFile(_path+_fileToSave + pdfpage + ".pdf");
                }
            }
            // Upload loop and failure handling are the same as in AcquireDoneDuplex.
            for (int i = 1; i <= pdfpage; i++)
            {
                if (File.Exists(_path + _fileToSave + i + ".pdf"))
                {
                    try
                    {
                        _DMWebService.UploadFileForBatchScanning(GetServerName(), GetDBName(), GetPracticeId(), GetUserId(), GetServiceBaseURL(), GetImageDBName(), _path, _fileToSave + i + ".pdf");
                    }
                    catch (Exception ex)
                    {
                        _scanningStatus.methodStatus = "Error in Uploading";
                        File.Delete(_path + _fileToSave + i + ".pdf");
                        this.FormClosing -= Form1_FormClosing;
                        ClientStatus.UpdateErrorLog("Error in Uploading Files", ex.Message);
                        Close();
                        return;
                    }
                }
            }
            _scanningStatus.methodStatus = "Scanning Completed";
            this.FormClosing -= Form1_FormClosing;
            Close();
        }
        private string GetServiceBaseURL()
        {
            return parameters["param0"];
        }
        private string GetFileName()
        {
            // Prefix format: decrypted user ID, a dot, the local time as yyyyMMdd.HHmmss and a
            // trailing dot, so the number and ".pdf" follow directly.
            return DeCrypt(GetUserId()) + "." + DateTime.Now.ToString("yyyyMMdd.HHmmss") + ".";
        }
        private string GetUserId()
        {
            // param5 holds the user ID in the hex form DeCrypt reads; it is decrypted only for the
            // file name and passed to the upload unchanged.
            return parameters["param5"];
        }
        private string GetPracticeId()
        {
            return parameters["param4"];
        }
        private string GetImageDBName()
        {
            return parameters["param3"];
        }
        private string GetDBName()
        {
            return parameters["param2"];
        }
        private string GetServerName()
        {
            return parameters["param1"];
        }
        private string GetCurrentDateTime()
        {
            return EnCrypt(DateTime.UtcNow.ToString());
        }
        /// <summary>
        /// XORs each character with a key stream and writes each result as uppercase hex padded to
        /// two digits, so a XOR of 10 becomes "0A". An empty input gives an empty result.
        /// </summary>
        public string EnCrypt(string textData)
        {
            char keyChar, textChar;
            string keyStream = "", key = "MinoNia", result = "";
            int keyLength = 0;
            // Inputs of two characters or fewer start the prefix length at 1; longer inputs start
            // at 0, so the first piece added is empty.
            if (textData.Length<= 2)
                keyLength = 1;
            // For each input character a prefix of the seven-character key is appended, its length
            // growing by one and wrapping to 0 after 7; only the first textData.Length stream
            // characters are used.
            for (int i = 0; i < textData.Length; i++)
            {
               keyStream = keyStream + key.Substring(0, keyLength);
                keyLength++;
                if (keyLength > key.Length)
                    keyLength = 0;
            }
            for (int i = 0; i < textData.Length; i++)
            {
                keyChar =  Convert.ToChar(keyStream.Substring(i, 1));
                textChar = Convert.ToChar(textData.Substring(i, 1));
                int xor = keyChar ^ textChar;
                string hex = xor.ToString("X");
                if (hex.Length == 1)
                    hex = "0" + hex;
                result = result + hex;
            }
            return result;
        }
        /// <summary>
        /// Reads the input two hex digits at a time, ignoring a trailing odd digit, and XORs each
        /// value with a key stream built by the same prefix scheme but always starting at length 1:
        /// first character, then first two, and so on. A non-hex pair makes int.Parse throw.
        /// </summary>
        public string DeCrypt(string encrypedText)
        {
            char keyChar, textChar;
            int xor;
            string result = "", keyStream = "", key = "MinoNia";
            int len = encrypedText.Length / 2;
            int keyLength = 1;
            for (int i = 0; i < len; i++)
            {
                keyStream = keyStream + key.Substring(0, keyLength);
                keyLength++;
                if (keyLength > key.Length)
                    keyLength = 0;
            }
            for (int i = 0; i < len; i++)
            {
                keyChar = Convert.ToChar(keyStream.Substring(i, 1));
                textChar = Convert.ToChar(int.Parse(encrypedText.Substring((i * 2), 2), System.Globalization.NumberStyles.HexNumber));
                xor = keyChar ^ textChar;
                result = result + Convert.ToChar(xor);
            }
            return result;
        }
        #endregion

        #region Scanner Events
        private void Error()
        {
            axEZTwainX1.Error += delegate (object s, AxEZTwain._IEZTwainEvents_ErrorEvent e)
            {
                System.Windows.Forms.MessageBox.Show(e.description);
            };
        }
        #endregion

        #region Control Events
        private void btnDevice_Click(object sender, EventArgs e)
        {
            // Lets the user pick the TWAIN source used by the next acquire.
            axEZTwainX1.ChooseSystemTwainDevice();
        }

        /// <summary>
        /// Buttons and the title-bar close box are disabled while StartBatchScanning runs on this
        /// thread, so neither a second scan nor a close can start mid-scan. Restoring the close box
        /// matters only when acquiring failed and the form stays open.
        /// </summary>
        private void btnScan_Click(object sender, EventArgs e)
        {
            btnScan.Enabled = false;
            btnDevice.Enabled = false;
            lblScanningStatus.Show();
            pbLoader.Show();
            this.ControlBox = false;
            StartBatchScanning();
            this.ControlBox = true;
        }

        /// <summary>
        /// Only user-initiated closes are questioned: Yes records "Scanning Cancelled" and lets the
        /// form close, No cancels the close, and closes for any other reason pass with no prompt.
        /// </summary>
        private void Form1_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
            {
                DialogResult result = System.Windows.Forms.MessageBox.Show("Are you sure you want to close?", "Warning", MessageBoxButtons.YesNo);
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    _scanningStatus.methodStatus = "Scanning Cancelled";
                    e.Cancel = false;
                }
                else if (result == System.Windows.Forms.DialogResult.No)
                {
                    e.Cancel = true;
                }
            }            
        }
        #endregion
    }
}
