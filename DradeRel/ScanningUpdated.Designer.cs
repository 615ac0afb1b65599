namespace DradeRel
{
    partial class ScanningUpdated
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanningUpdated));
            this.pcResult = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnprev = new System.Windows.Forms.Button();
            this.btnnext = new System.Windows.Forms.Button();
            this.lblPages = new System.Windows.Forms.Label();
            this.btnFirst = new System.Windows.Forms.Button();
            this.btnLast = new System.Windows.Forms.Button();
            this.cmbPageSize = new System.Windows.Forms.Button();
            this.topPanel = new System.Windows.Forms.Panel();
            this.btnDevice = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.chkDeviceInterface = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbResolution100 = new System.Windows.Forms.Button();
            this.cmbResolution150 = new System.Windows.Forms.Button();
            this.cmbResolution200 = new System.Windows.Forms.Button();
            this.cmbResolution300 = new System.Windows.Forms.Button();
            this.cmbResolution75 = new System.Windows.Forms.Button();
            this.cmbColorDepthBW = new System.Windows.Forms.Button();
            this.cmbColorDepthColor = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.pdfFormat = new System.Windows.Forms.Button();
            this.jpegFormat = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.pngFormat = new System.Windows.Forms.Button();
            this.singlePageScan = new System.Windows.Forms.Button();
            this.multiplePageScan = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnScan = new System.Windows.Forms.Button();
            this.pgSideSingle = new System.Windows.Forms.Button();
            this.pgSideDouble = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.btnAccept = new System.Windows.Forms.Button();
            this.axEZTwainX2 = new AxEZTwain.AxEZTwainX();
            ((System.ComponentModel.ISupportInitialize)(this.pcResult)).BeginInit();
            this.panel1.SuspendLayout();
            this.topPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axEZTwainX2)).BeginInit();
            this.SuspendLayout();
            // 
            // pcResult
            // 
            this.pcResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pcResult.BackColor = System.Drawing.SystemColors.Window;
            this.pcResult.Location = new System.Drawing.Point(16, 13);
            this.pcResult.Margin = new System.Windows.Forms.Padding(4);
            this.pcResult.Name = "pcResult";
            this.pcResult.Size = new System.Drawing.Size(449, 460);
            this.pcResult.TabIndex = 16;
            this.pcResult.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.btnprev);
            this.panel1.Controls.Add(this.btnnext);
            this.panel1.Controls.Add(this.lblPages);
            this.panel1.Controls.Add(this.btnFirst);
            this.panel1.Controls.Add(this.pcResult);
            this.panel1.Controls.Add(this.btnLast);
            this.panel1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel1.Location = new System.Drawing.Point(320, 63);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(478, 534);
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
            this.btnprev.Location = new System.Drawing.Point(159, 492);
            this.btnprev.Margin = new System.Windows.Forms.Padding(4);
            this.btnprev.Name = "btnprev";
            this.btnprev.Size = new System.Drawing.Size(25, 26);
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
            this.btnnext.Location = new System.Drawing.Point(305, 492);
            this.btnnext.Margin = new System.Windows.Forms.Padding(4);
            this.btnnext.Name = "btnnext";
            this.btnnext.Size = new System.Drawing.Size(25, 26);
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
            this.lblPages.Location = new System.Drawing.Point(223, 496);
            this.lblPages.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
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
            this.btnFirst.Location = new System.Drawing.Point(133, 492);
            this.btnFirst.Margin = new System.Windows.Forms.Padding(4);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new System.Drawing.Size(32, 26);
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
            this.btnLast.Location = new System.Drawing.Point(326, 492);
            this.btnLast.Margin = new System.Windows.Forms.Padding(4);
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new System.Drawing.Size(28, 26);
            this.btnLast.TabIndex = 17;
            this.btnLast.UseVisualStyleBackColor = false;
            this.btnLast.Click += new System.EventHandler(this.btnLast_Click);
            // 
            // cmbPageSize
            // 
            this.cmbPageSize.BackColor = System.Drawing.Color.White;
            this.cmbPageSize.FlatAppearance.BorderSize = 0;
            this.cmbPageSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbPageSize.Location = new System.Drawing.Point(770, 649);
            this.cmbPageSize.Name = "cmbPageSize";
            this.cmbPageSize.Size = new System.Drawing.Size(10, 10);
            this.cmbPageSize.TabIndex = 52;
            this.cmbPageSize.UseVisualStyleBackColor = false;
            // 
            // topPanel
            // 
            this.topPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.topPanel.BackColor = System.Drawing.Color.White;
            this.topPanel.Controls.Add(this.btnDevice);
            this.topPanel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.topPanel.Location = new System.Drawing.Point(-3, 0);
            this.topPanel.Margin = new System.Windows.Forms.Padding(4);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(815, 40);
            this.topPanel.TabIndex = 20;
            this.topPanel.TabStop = true;
            // 
            // btnDevice
            // 
            this.btnDevice.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDevice.BackgroundImage")));
            this.btnDevice.FlatAppearance.BorderSize = 0;
            this.btnDevice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDevice.Location = new System.Drawing.Point(13, 5);
            this.btnDevice.Name = "btnDevice";
            this.btnDevice.Size = new System.Drawing.Size(73, 32);
            this.btnDevice.TabIndex = 0;
            this.btnDevice.UseVisualStyleBackColor = true;
            this.btnDevice.Click += new System.EventHandler(this.btnDevice_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // chkDeviceInterface
            // 
            this.chkDeviceInterface.AutoSize = true;
            this.chkDeviceInterface.Location = new System.Drawing.Point(15, 63);
            this.chkDeviceInterface.Name = "chkDeviceInterface";
            this.chkDeviceInterface.Size = new System.Drawing.Size(137, 18);
            this.chkDeviceInterface.TabIndex = 23;
            this.chkDeviceInterface.Text = "Show Interface Device";
            this.chkDeviceInterface.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 102);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 17);
            this.label1.TabIndex = 24;
            this.label1.Text = "Scan Resolution";
            // 
            // cmbResolution100
            // 
            this.cmbResolution100.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbResolution100.BackgroundImage")));
            this.cmbResolution100.FlatAppearance.BorderSize = 0;
            this.cmbResolution100.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbResolution100.Location = new System.Drawing.Point(53, 134);
            this.cmbResolution100.Name = "cmbResolution100";
            this.cmbResolution100.Size = new System.Drawing.Size(38, 29);
            this.cmbResolution100.TabIndex = 25;
            this.cmbResolution100.UseVisualStyleBackColor = true;
            this.cmbResolution100.Click += new System.EventHandler(this.cmbResolution100_Click);
            // 
            // cmbResolution150
            // 
            this.cmbResolution150.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbResolution150.BackgroundImage")));
            this.cmbResolution150.FlatAppearance.BorderSize = 0;
            this.cmbResolution150.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbResolution150.Location = new System.Drawing.Point(97, 134);
            this.cmbResolution150.Name = "cmbResolution150";
            this.cmbResolution150.Size = new System.Drawing.Size(38, 29);
            this.cmbResolution150.TabIndex = 26;
            this.cmbResolution150.UseVisualStyleBackColor = true;
            this.cmbResolution150.Click += new System.EventHandler(this.cmbResolution150_Click);
            // 
            // cmbResolution200
            // 
            this.cmbResolution200.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbResolution200.BackgroundImage")));
            this.cmbResolution200.FlatAppearance.BorderSize = 0;
            this.cmbResolution200.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbResolution200.Location = new System.Drawing.Point(141, 134);
            this.cmbResolution200.Name = "cmbResolution200";
            this.cmbResolution200.Size = new System.Drawing.Size(38, 29);
            this.cmbResolution200.TabIndex = 27;
            this.cmbResolution200.UseVisualStyleBackColor = true;
            this.cmbResolution200.Click += new System.EventHandler(this.cmbResolution200_Click);
            // 
            // cmbResolution300
            // 
            this.cmbResolution300.BackColor = System.Drawing.Color.White;
            this.cmbResolution300.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbResolution300.BackgroundImage")));
            this.cmbResolution300.FlatAppearance.BorderSize = 0;
            this.cmbResolution300.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbResolution300.Location = new System.Drawing.Point(185, 134);
            this.cmbResolution300.Name = "cmbResolution300";
            this.cmbResolution300.Size = new System.Drawing.Size(38, 29);
            this.cmbResolution300.TabIndex = 28;
            this.cmbResolution300.UseVisualStyleBackColor = false;
            this.cmbResolution300.Click += new System.EventHandler(this.cmbResolution300_Click);
            // 
            // cmbResolution75
            // 
            this.cmbResolution75.BackColor = System.Drawing.Color.White;
            this.cmbResolution75.BackgroundImage = global::DradeRel.Properties.Resources.Component_75;
            this.cmbResolution75.FlatAppearance.BorderSize = 0;
            this.cmbResolution75.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbResolution75.Location = new System.Drawing.Point(16, 134);
            this.cmbResolution75.Name = "cmbResolution75";
            this.cmbResolution75.Size = new System.Drawing.Size(31, 29);
            this.cmbResolution75.TabIndex = 30;
            this.cmbResolution75.UseVisualStyleBackColor = false;
            this.cmbResolution75.Click += new System.EventHandler(this.cmbResolution75_Click);
            // 
            // cmbColorDepthBW
            // 
            this.cmbColorDepthBW.BackColor = System.Drawing.Color.White;
            this.cmbColorDepthBW.BackgroundImage = global::DradeRel.Properties.Resources.Component_BW;
            this.cmbColorDepthBW.FlatAppearance.BorderSize = 0;
            this.cmbColorDepthBW.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbColorDepthBW.Location = new System.Drawing.Point(16, 212);
            this.cmbColorDepthBW.Name = "cmbColorDepthBW";
            this.cmbColorDepthBW.Size = new System.Drawing.Size(102, 29);
            this.cmbColorDepthBW.TabIndex = 38;
            this.cmbColorDepthBW.UseVisualStyleBackColor = false;
            this.cmbColorDepthBW.Click += new System.EventHandler(this.cmbColorDepthBW_Click);
            // 
            // cmbColorDepthColor
            // 
            this.cmbColorDepthColor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbColorDepthColor.BackgroundImage")));
            this.cmbColorDepthColor.FlatAppearance.BorderSize = 0;
            this.cmbColorDepthColor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cmbColorDepthColor.Location = new System.Drawing.Point(125, 212);
            this.cmbColorDepthColor.Name = "cmbColorDepthColor";
            this.cmbColorDepthColor.Size = new System.Drawing.Size(45, 29);
            this.cmbColorDepthColor.TabIndex = 33;
            this.cmbColorDepthColor.UseVisualStyleBackColor = true;
            this.cmbColorDepthColor.Click += new System.EventHandler(this.cmbColorDepthColor_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(12, 180);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 17);
            this.label2.TabIndex = 32;
            this.label2.Text = "Mode";
            // 
            // pdfFormat
            // 
            this.pdfFormat.BackColor = System.Drawing.Color.White;
            this.pdfFormat.BackgroundImage = global::DradeRel.Properties.Resources.Component_pdf;
            this.pdfFormat.FlatAppearance.BorderSize = 0;
            this.pdfFormat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pdfFormat.Location = new System.Drawing.Point(16, 394);
            this.pdfFormat.Name = "pdfFormat";
            this.pdfFormat.Size = new System.Drawing.Size(35, 29);
            this.pdfFormat.TabIndex = 42;
            this.pdfFormat.UseVisualStyleBackColor = false;
            this.pdfFormat.Click += new System.EventHandler(this.pdfFormat_Click);
            // 
            // jpegFormat
            // 
            this.jpegFormat.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("jpegFormat.BackgroundImage")));
            this.jpegFormat.FlatAppearance.BorderSize = 0;
            this.jpegFormat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.jpegFormat.Location = new System.Drawing.Point(57, 394);
            this.jpegFormat.Name = "jpegFormat";
            this.jpegFormat.Size = new System.Drawing.Size(46, 29);
            this.jpegFormat.TabIndex = 40;
            this.jpegFormat.UseVisualStyleBackColor = true;
            this.jpegFormat.Click += new System.EventHandler(this.jpegFormat_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(12, 362);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 17);
            this.label3.TabIndex = 39;
            this.label3.Text = "File Format";
            // 
            // pngFormat
            // 
            this.pngFormat.BackColor = System.Drawing.Color.White;
            this.pngFormat.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pngFormat.BackgroundImage")));
            this.pngFormat.FlatAppearance.BorderSize = 0;
            this.pngFormat.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pngFormat.Location = new System.Drawing.Point(113, 393);
            this.pngFormat.Name = "pngFormat";
            this.pngFormat.Size = new System.Drawing.Size(41, 29);
            this.pngFormat.TabIndex = 43;
            this.pngFormat.UseVisualStyleBackColor = false;
            this.pngFormat.Click += new System.EventHandler(this.pngFormat_Click);
            // 
            // singlePageScan
            // 
            this.singlePageScan.BackColor = System.Drawing.Color.White;
            this.singlePageScan.BackgroundImage = global::DradeRel.Properties.Resources.Component_all_in_one;
            this.singlePageScan.FlatAppearance.BorderSize = 0;
            this.singlePageScan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.singlePageScan.Location = new System.Drawing.Point(16, 477);
            this.singlePageScan.Name = "singlePageScan";
            this.singlePageScan.Size = new System.Drawing.Size(120, 29);
            this.singlePageScan.TabIndex = 49;
            this.singlePageScan.UseVisualStyleBackColor = false;
            this.singlePageScan.Click += new System.EventHandler(this.singlePageScan_Click);
            // 
            // multiplePageScan
            // 
            this.multiplePageScan.BackColor = System.Drawing.Color.White;
            this.multiplePageScan.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("multiplePageScan.BackgroundImage")));
            this.multiplePageScan.FlatAppearance.BorderSize = 0;
            this.multiplePageScan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.multiplePageScan.Location = new System.Drawing.Point(142, 477);
            this.multiplePageScan.Name = "multiplePageScan";
            this.multiplePageScan.Size = new System.Drawing.Size(153, 29);
            this.multiplePageScan.TabIndex = 48;
            this.multiplePageScan.UseVisualStyleBackColor = false;
            this.multiplePageScan.Click += new System.EventHandler(this.multiplePageScan_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(12, 445);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 17);
            this.label5.TabIndex = 47;
            this.label5.Text = "Save";
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.White;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(633, 640);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(82, 32);
            this.btnCancel.TabIndex = 50;
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnScan
            // 
            this.btnScan.BackColor = System.Drawing.Color.White;
            this.btnScan.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnScan.BackgroundImage")));
            this.btnScan.FlatAppearance.BorderSize = 0;
            this.btnScan.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnScan.Location = new System.Drawing.Point(721, 640);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(76, 32);
            this.btnScan.TabIndex = 51;
            this.btnScan.UseVisualStyleBackColor = false;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // pgSideSingle
            // 
            this.pgSideSingle.BackColor = System.Drawing.Color.White;
            this.pgSideSingle.BackgroundImage = global::DradeRel.Properties.Resources.Component_single;
            this.pgSideSingle.FlatAppearance.BorderSize = 0;
            this.pgSideSingle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pgSideSingle.Location = new System.Drawing.Point(16, 304);
            this.pgSideSingle.Name = "pgSideSingle";
            this.pgSideSingle.Size = new System.Drawing.Size(49, 29);
            this.pgSideSingle.TabIndex = 55;
            this.pgSideSingle.UseVisualStyleBackColor = false;
            this.pgSideSingle.Click += new System.EventHandler(this.pgSideSingle_Click);
            // 
            // pgSideDouble
            // 
            this.pgSideDouble.BackColor = System.Drawing.Color.White;
            this.pgSideDouble.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pgSideDouble.BackgroundImage")));
            this.pgSideDouble.FlatAppearance.BorderSize = 0;
            this.pgSideDouble.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.pgSideDouble.Location = new System.Drawing.Point(71, 304);
            this.pgSideDouble.Name = "pgSideDouble";
            this.pgSideDouble.Size = new System.Drawing.Size(54, 29);
            this.pgSideDouble.TabIndex = 54;
            this.pgSideDouble.UseVisualStyleBackColor = false;
            this.pgSideDouble.Click += new System.EventHandler(this.pgSideDouble_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(12, 272);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 17);
            this.label4.TabIndex = 53;
            this.label4.Text = "Page Sides";
            // 
            // btnAccept
            // 
            this.btnAccept.BackColor = System.Drawing.Color.White;
            this.btnAccept.BackgroundImage = global::DradeRel.Properties.Resources.next_button;
            this.btnAccept.FlatAppearance.BorderSize = 0;
            this.btnAccept.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAccept.Location = new System.Drawing.Point(721, 640);
            this.btnAccept.Name = "btnAccept";
            this.btnAccept.Size = new System.Drawing.Size(77, 32);
            this.btnAccept.TabIndex = 56;
            this.btnAccept.UseVisualStyleBackColor = false;
            this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
            // 
            // axEZTwainX2
            // 
            this.axEZTwainX2.Enabled = true;
            this.axEZTwainX2.Location = new System.Drawing.Point(470, 560);
            this.axEZTwainX2.Name = "axEZTwainX2";
            this.axEZTwainX2.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axEZTwainX2.OcxState")));
            this.axEZTwainX2.Size = new System.Drawing.Size(192, 192);
            this.axEZTwainX2.TabIndex = 22;
            // 
            // ScanningUpdated
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(813, 709);
            this.Controls.Add(this.axEZTwainX2);
            this.Controls.Add(this.btnAccept);
            this.Controls.Add(this.pgSideSingle);
            this.Controls.Add(this.pgSideDouble);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnScan);
            this.Controls.Add(this.cmbPageSize);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.singlePageScan);
            this.Controls.Add(this.multiplePageScan);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.pngFormat);
            this.Controls.Add(this.pdfFormat);
            this.Controls.Add(this.jpegFormat);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbColorDepthBW);
            this.Controls.Add(this.cmbColorDepthColor);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cmbResolution75);
            this.Controls.Add(this.cmbResolution300);
            this.Controls.Add(this.cmbResolution200);
            this.Controls.Add(this.cmbResolution150);
            this.Controls.Add(this.cmbResolution100);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.chkDeviceInterface);
            this.Controls.Add(this.topPanel);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(824, 726);
            this.Name = "ScanningUpdated";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Scan Files";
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

        private System.Windows.Forms.PictureBox pcResult;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Label lblPages;
        private System.Windows.Forms.Button btnprev;
        private System.Windows.Forms.Button btnnext;
        private System.Windows.Forms.Button btnFirst;
        private System.Windows.Forms.Button btnLast;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btnDevice;
        private System.Windows.Forms.CheckBox chkDeviceInterface;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button cmbResolution100;
        private System.Windows.Forms.Button cmbResolution150;
        private System.Windows.Forms.Button cmbResolution200;
        private System.Windows.Forms.Button cmbResolution300;
        private System.Windows.Forms.Button cmbResolution75;
        private System.Windows.Forms.Button cmbColorDepthBW;
        private System.Windows.Forms.Button cmbColorDepthColor;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button pdfFormat;
        private System.Windows.Forms.Button jpegFormat;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button pngFormat;
        private System.Windows.Forms.Button singlePageScan;
        private System.Windows.Forms.Button multiplePageScan;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnScan;
        private AxEZTwain.AxEZTwainX axEZTwainX2;
        private System.Windows.Forms.Button cmbPageSize;
        private System.Windows.Forms.Button pgSideSingle;
        private System.Windows.Forms.Button pgSideDouble;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnAccept;
    }
}
