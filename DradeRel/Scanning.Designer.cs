namespace DradeRel
{
    partial class Scanning
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Scanning));
            this.cmbPageSize = new System.Windows.Forms.ComboBox();
            this.cmbColorDepth = new System.Windows.Forms.ComboBox();
            this.cmbResolution = new System.Windows.Forms.ComboBox();
            this.chkDeviceInterface = new System.Windows.Forms.CheckBox();
            this.chkFeeder = new System.Windows.Forms.CheckBox();
            this.lblPageSize = new System.Windows.Forms.Label();
            this.lblClrDepth = new System.Windows.Forms.Label();
            this.lblResolution = new System.Windows.Forms.Label();
            this.pcResult = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnprev = new System.Windows.Forms.Button();
            this.btnnext = new System.Windows.Forms.Button();
            this.lblPages = new System.Windows.Forms.Label();
            this.btnFirst = new System.Windows.Forms.Button();
            this.btnLast = new System.Windows.Forms.Button();
            this.topPanel = new System.Windows.Forms.Panel();
            this.btnUndo = new System.Windows.Forms.Button();
            this.btnCrop = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnDevice = new System.Windows.Forms.Button();
            this.btnScan = new System.Windows.Forms.Button();
            this.btnAccept = new System.Windows.Forms.Button();
            this.chkDuplex = new System.Windows.Forms.CheckBox();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.axEZTwainX2 = new AxEZTwain.AxEZTwainX();
            ((System.ComponentModel.ISupportInitialize)(this.pcResult)).BeginInit();
            this.panel1.SuspendLayout();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axEZTwainX2)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbPageSize
            // 
            this.cmbPageSize.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.cmbPageSize.DropDownHeight = 140;
            this.cmbPageSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPageSize.DropDownWidth = 252;
            this.cmbPageSize.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbPageSize.FormattingEnabled = true;
            this.cmbPageSize.IntegralHeight = false;
            this.cmbPageSize.ItemHeight = 17;
            this.cmbPageSize.Items.AddRange(new object[] {
            "Any",
            "None",
            "A4LETTER, A4",
            "B5LETTER, JISB5",
            "USLETTER",
            "USLEGAL",
            "A5",
            "B4, ISOB4",
            "B6, ISOB6",
            "USLEDGER",
            "USEXECUTIVE",
            "A3",
            "B3, ISOB3",
            "A6",
            "C4",
            "C5",
            "C6",
            "Type 8",
            "BUSINESSCARD"});
            this.cmbPageSize.Location = new System.Drawing.Point(13, 127);
            this.cmbPageSize.Name = "cmbPageSize";
            this.cmbPageSize.Size = new System.Drawing.Size(306, 25);
            this.cmbPageSize.TabIndex = 3;
            // 
            // cmbColorDepth
            // 
            this.cmbColorDepth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColorDepth.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbColorDepth.FormattingEnabled = true;
            this.cmbColorDepth.Items.AddRange(new object[] {
            "Color",
            "Grayscale"});
            this.cmbColorDepth.Location = new System.Drawing.Point(13, 212);
            this.cmbColorDepth.Name = "cmbColorDepth";
            this.cmbColorDepth.Size = new System.Drawing.Size(306, 25);
            this.cmbColorDepth.TabIndex = 4;
            // 
            // cmbResolution
            // 
            this.cmbResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbResolution.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbResolution.FormattingEnabled = true;
            this.cmbResolution.Items.AddRange(new object[] {
            75,
            100,
            150,
            200,
            300});
            this.cmbResolution.Location = new System.Drawing.Point(13, 288);
            this.cmbResolution.Name = "cmbResolution";
            this.cmbResolution.Size = new System.Drawing.Size(306, 25);
            this.cmbResolution.TabIndex = 5;
            // 
            // chkDeviceInterface
            // 
            this.chkDeviceInterface.AutoSize = true;
            this.chkDeviceInterface.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkDeviceInterface.Location = new System.Drawing.Point(13, 338);
            this.chkDeviceInterface.Name = "chkDeviceInterface";
            this.chkDeviceInterface.Size = new System.Drawing.Size(158, 21);
            this.chkDeviceInterface.TabIndex = 6;
            this.chkDeviceInterface.Text = "Show Device Interface ";
            this.chkDeviceInterface.UseVisualStyleBackColor = true;
            // 
            // chkFeeder
            // 
            this.chkFeeder.AutoSize = true;
            this.chkFeeder.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkFeeder.Location = new System.Drawing.Point(226, 338);
            this.chkFeeder.Name = "chkFeeder";
            this.chkFeeder.Size = new System.Drawing.Size(93, 21);
            this.chkFeeder.TabIndex = 7;
            this.chkFeeder.Text = "Use Feeder";
            this.chkFeeder.UseVisualStyleBackColor = true;
            // 
            // lblPageSize
            // 
            this.lblPageSize.AutoSize = true;
            this.lblPageSize.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPageSize.Location = new System.Drawing.Point(10, 97);
            this.lblPageSize.Name = "lblPageSize";
            this.lblPageSize.Size = new System.Drawing.Size(64, 17);
            this.lblPageSize.TabIndex = 8;
            this.lblPageSize.Text = "Page Size";
            // 
            // lblClrDepth
            // 
            this.lblClrDepth.AutoSize = true;
            this.lblClrDepth.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClrDepth.Location = new System.Drawing.Point(10, 181);
            this.lblClrDepth.Name = "lblClrDepth";
            this.lblClrDepth.Size = new System.Drawing.Size(79, 17);
            this.lblClrDepth.TabIndex = 9;
            this.lblClrDepth.Text = "Color Depth";
            // 
            // lblResolution
            // 
            this.lblResolution.AutoSize = true;
            this.lblResolution.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblResolution.Location = new System.Drawing.Point(10, 257);
            this.lblResolution.Name = "lblResolution";
            this.lblResolution.Size = new System.Drawing.Size(69, 17);
            this.lblResolution.TabIndex = 10;
            this.lblResolution.Text = "Resolution";
            // 
            // pcResult
            // 
            this.pcResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pcResult.BackColor = System.Drawing.SystemColors.Window;
            this.pcResult.Location = new System.Drawing.Point(70, 20);
            this.pcResult.Name = "pcResult";
            this.pcResult.Size = new System.Drawing.Size(296, 390);
            this.pcResult.TabIndex = 16;
            this.pcResult.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel1.Controls.Add(this.btnprev);
            this.panel1.Controls.Add(this.btnnext);
            this.panel1.Controls.Add(this.lblPages);
            this.panel1.Controls.Add(this.btnFirst);
            this.panel1.Controls.Add(this.pcResult);
            this.panel1.Controls.Add(this.btnLast);
            this.panel1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel1.Location = new System.Drawing.Point(377, 39);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(422, 450);
            this.panel1.TabIndex = 19;
            // 
            // btnprev
            // 
            this.btnprev.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnprev.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnprev.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnprev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnprev.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnprev.Image = global::DradeRel.Properties.Resources.previous_icon;
            this.btnprev.Location = new System.Drawing.Point(142, 416);
            this.btnprev.Name = "btnprev";
            this.btnprev.Size = new System.Drawing.Size(22, 21);
            this.btnprev.TabIndex = 22;
            this.btnprev.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnprev.UseVisualStyleBackColor = false;
            this.btnprev.Click += new System.EventHandler(this.btnprev_Click);
            // 
            // btnnext
            // 
            this.btnnext.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnnext.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnnext.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnnext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnnext.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnnext.Image = global::DradeRel.Properties.Resources.next_icon;
            this.btnnext.Location = new System.Drawing.Point(267, 416);
            this.btnnext.Name = "btnnext";
            this.btnnext.Size = new System.Drawing.Size(22, 21);
            this.btnnext.TabIndex = 21;
            this.btnnext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btnnext.UseVisualStyleBackColor = false;
            this.btnnext.Click += new System.EventHandler(this.btnnext_Click);
            // 
            // lblPages
            // 
            this.lblPages.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.lblPages.AutoSize = true;
            this.lblPages.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lblPages.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPages.Location = new System.Drawing.Point(197, 419);
            this.lblPages.Name = "lblPages";
            this.lblPages.Size = new System.Drawing.Size(0, 15);
            this.lblPages.TabIndex = 20;
            // 
            // btnFirst
            // 
            this.btnFirst.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnFirst.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnFirst.FlatAppearance.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnFirst.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFirst.Image = global::DradeRel.Properties.Resources.previous_last_icon;
            this.btnFirst.Location = new System.Drawing.Point(120, 416);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new System.Drawing.Size(27, 21);
            this.btnFirst.TabIndex = 19;
            this.btnFirst.UseVisualStyleBackColor = false;
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // btnLast
            // 
            this.btnLast.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnLast.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnLast.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnLast.ForeColor = System.Drawing.SystemColors.ButtonShadow;
            this.btnLast.Image = global::DradeRel.Properties.Resources.next_last_icon;
            this.btnLast.Location = new System.Drawing.Point(285, 416);
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new System.Drawing.Size(24, 21);
            this.btnLast.TabIndex = 17;
            this.btnLast.UseVisualStyleBackColor = false;
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // topPanel
            // 
            this.topPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.topPanel.BackColor = System.Drawing.SystemColors.MenuBar;
            this.topPanel.Controls.Add(this.btnUndo);
            this.topPanel.Controls.Add(this.btnCrop);
            this.topPanel.Controls.Add(this.btnCancel);
            this.topPanel.Controls.Add(this.btnDevice);
            this.topPanel.Controls.Add(this.btnScan);
            this.topPanel.Controls.Add(this.btnAccept);
            this.topPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.topPanel.Location = new System.Drawing.Point(-2, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(801, 40);
            this.topPanel.TabIndex = 20;
            this.topPanel.TabStop = true;
            // 
            // btnUndo
            // 
            this.btnUndo.BackColor = System.Drawing.Color.Transparent;
            this.btnUndo.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUndo.Image = global::DradeRel.Properties.Resources.undo;
            this.btnUndo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnUndo.Location = new System.Drawing.Point(655, 5);
            this.btnUndo.Name = "btnUndo";
            this.btnUndo.Size = new System.Drawing.Size(70, 29);
            this.btnUndo.TabIndex = 26;
            this.btnUndo.Text = "Reload";
            this.btnUndo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnUndo.UseVisualStyleBackColor = false;
            this.btnUndo.Click += new System.EventHandler(this.btnUndo_Click);
            // 
            // btnCrop
            // 
            this.btnCrop.BackColor = System.Drawing.Color.Transparent;
            this.btnCrop.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCrop.Image = global::DradeRel.Properties.Resources.crop;
            this.btnCrop.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCrop.Location = new System.Drawing.Point(731, 5);
            this.btnCrop.Name = "btnCrop";
            this.btnCrop.Size = new System.Drawing.Size(57, 29);
            this.btnCrop.TabIndex = 25;
            this.btnCrop.Text = "Crop";
            this.btnCrop.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCrop.UseVisualStyleBackColor = false;
            this.btnCrop.Click += new System.EventHandler(this.btnCrop_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Image = global::DradeRel.Properties.Resources.closeicon;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(90, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(69, 29);
            this.btnCancel.TabIndex = 24;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnDevice
            // 
            this.btnDevice.BackColor = System.Drawing.Color.Transparent;
            this.btnDevice.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDevice.Image = global::DradeRel.Properties.Resources.devices;
            this.btnDevice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDevice.Location = new System.Drawing.Point(90, 5);
            this.btnDevice.Name = "btnDevice";
            this.btnDevice.Size = new System.Drawing.Size(71, 29);
            this.btnDevice.TabIndex = 23;
            this.btnDevice.Text = "Devices";
            this.btnDevice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDevice.UseVisualStyleBackColor = false;
            this.btnDevice.Click += new System.EventHandler(this.btnDevice_Click);
            // 
            // btnScan
            // 
            this.btnScan.BackColor = System.Drawing.Color.Transparent;
            this.btnScan.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnScan.Image = global::DradeRel.Properties.Resources.scan;
            this.btnScan.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnScan.Location = new System.Drawing.Point(15, 5);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(60, 29);
            this.btnScan.TabIndex = 18;
            this.btnScan.Text = "Scan";
            this.btnScan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnScan.UseVisualStyleBackColor = false;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // btnAccept
            // 
            this.btnAccept.BackColor = System.Drawing.Color.Transparent;
            this.btnAccept.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAccept.Image = global::DradeRel.Properties.Resources.Accept;
            this.btnAccept.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAccept.Location = new System.Drawing.Point(15, 5);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(69, 29);
            this.btnAccept.TabIndex = 22;
            this.btnAccept.Text = "Accept";
            this.btnAccept.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAccept.UseVisualStyleBackColor = false;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // chkDuplex
            // 
            this.chkDuplex.AutoSize = true;
            this.chkDuplex.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkDuplex.Location = new System.Drawing.Point(200, 338);
            this.chkDuplex.Name = "chkDuplex";
            this.chkDuplex.Size = new System.Drawing.Size(119, 21);
            this.chkDuplex.TabIndex = 21;
            this.chkDuplex.Text = "Scan Both Sides";
            this.chkDuplex.UseVisualStyleBackColor = true;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // axEZTwainX2
            // 
            this.axEZTwainX2.Enabled = true;
            this.axEZTwainX2.Location = new System.Drawing.Point(470, 560);
            this.axEZTwainX2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.axEZTwainX2.Name = "axEZTwainX2";
            this.axEZTwainX2.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axEZTwainX2.OcxState")));
            this.axEZTwainX2.Size = new System.Drawing.Size(192, 192);
            this.axEZTwainX2.TabIndex = 22;
            // 
            // Scanning
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(798, 488);
            this.Controls.Add(this.axEZTwainX2);
            this.Controls.Add(this.chkDuplex);
            this.Controls.Add(this.lblResolution);
            this.Controls.Add(this.lblClrDepth);
            this.Controls.Add(this.lblPageSize);
            this.Controls.Add(this.chkFeeder);
            this.Controls.Add(this.chkDeviceInterface);
            this.Controls.Add(this.cmbResolution);
            this.Controls.Add(this.cmbColorDepth);
            this.Controls.Add(this.cmbPageSize);
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(813, 526);
            this.Name = "Scanning";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Scanning";
            this.Load += new System.EventHandler(this.Scanning_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pcResult)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.topPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axEZTwainX2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox cmbPageSize;
        private System.Windows.Forms.ComboBox cmbColorDepth;
        private System.Windows.Forms.ComboBox cmbResolution;
        private System.Windows.Forms.CheckBox chkDeviceInterface;
        private System.Windows.Forms.CheckBox chkFeeder;
        private System.Windows.Forms.Label lblPageSize;
        private System.Windows.Forms.Label lblClrDepth;
        private System.Windows.Forms.Label lblResolution;
        private System.Windows.Forms.PictureBox pcResult;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Button btnScan;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnDevice;
        private System.Windows.Forms.Button btnAccept;
        private System.Windows.Forms.Label lblPages;
        private System.Windows.Forms.Button btnprev;
        private System.Windows.Forms.Button btnnext;
        private System.Windows.Forms.Button btnFirst;
        private System.Windows.Forms.Button btnLast;
        private System.Windows.Forms.CheckBox chkDuplex;
        private System.Windows.Forms.Button btnCrop;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnUndo;
        private AxEZTwain.AxEZTwainX axEZTwainX2;
    }
}
