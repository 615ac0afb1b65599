/*
 * Runs a scanning window that drives an EZTwain ActiveX control, previews the acquired pages and
 * uploads the result. The constructor receives a dictionary keyed "param0" to "param12", and
 * InitializeVariables reads it to preset the page size, color, resolution and option controls and
 * to build a timestamped output path. The Scan button picks a path by folder name and scan option:
 * SingleScanning for photos and insurance cards, FastScanning for one multipage acquire, or
 * SlowScanning, which calls Afterscan after each page and loops back into itself. Successful paths
 * add preview bitmaps to _images, which the navigation buttons page through via _imageCounter.
 * Accept uploads the output file through DMServiceWrapper and then closes the form; closing runs a
 * confirmation handler followed by a handler that disposes the controls.
 */
using AxEZTwain;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace DradeRel
{
    public partial class Scanning : Form
    {
        #region Private Variables

        /// <summary>
        /// Counts pages acquired by the SlowScanning/Afterscan loop. It is incremented before
        /// Afterscan runs, and the loop stops offering more pages once it reaches 30.
        /// </summary>
        private int currentPage = 0; //Page Number
        /// <summary>
        /// Shared ClientStatus instance; methodStatus and processStatus are overwritten at each
        /// stage so the status text always reflects the latest step.
        /// </summary>
        private ClientStatus _scanningStatus; //Client Status
        /// <summary>
        /// Full path built by GetFileName. For photos and insurance cards it has no extension, and
        /// ".jpg" or "-B.jpg" is appended wherever the file is written or deleted.
        /// </summary>
        private String _outputFileName; //OutputFile 
        /// <summary>
        /// True only when the "param8" value equals "true" in any letter case. It selects
        /// FastScanning over SlowScanning for folders that are not photos or insurancecards.
        /// </summary>
        private Boolean _isFastScan; //Is Fast Scan
        /// <summary>
        /// Index of the page shown in pcResult. Afterscan and the navigation buttons update it;
        /// SingleScanning and FastScanning show pages without changing it.
        /// </summary>
        private int _imageCounter; //Image Counter 
        /// <summary>
        /// Preview bitmaps produced by convertTwainImageToImage or ConvertBytesToImage. Those built
        /// by convertTwainImageToImage are already resized to pcResult's size.
        /// </summary>
        private List<Image> _images; //All Images
        /// <summary>
        /// Local working folder, made from the proxy local path plus SYSTEM_FOLDERPATH. The
        /// TEMP_FILENAME file inside it is rewritten for every converted page and then deleted.
        /// </summary>
        private String _tempFilePath; //Temp File Path
        /// <summary>
        /// Value of "param7". The folder names "photos" and "insurancecards" change the scan path,
        /// the file name, the visible check boxes and what happens on accept and close.
        /// </summary>
        private String _folderName;
        /// <summary>
        /// Holds the same dictionary object the caller passed in, so the Clear in Form1_FormDispose
        /// also empties the caller's dictionary.
        /// </summary>
        private Dictionary<String, String> parameters;
        /// <summary>
        /// Has a directory separator on both ends, so a file name can be appended directly to it.
        /// </summary>
        private static readonly String SYSTEM_FOLDERPATH = Path.DirectorySeparatorChar + "DocumentManager" + Path.DirectorySeparatorChar;
        /// <summary>
        /// Scratch file name used only by convertTwainImageToImage, which writes, reads back and
        /// deletes it within one call.
        /// </summary>
        private const String TEMP_FILENAME = @"\temp.jpeg";
        private ProxySetting _proxySettings;
        private DMServiceWrapper _DMWebService;

        // Used for cropping
        private bool _selecting = false;
        /// <summary>
        /// Drag rectangle in pcResult client coordinates. Width and Height go negative when the
        /// mouse moves up or left of the starting point.
        /// </summary>
        private Rectangle _selection;
        /// <summary>
        /// Receives the image that was in pcResult just before the last crop.
        /// </summary>
        private Image _originalImage;
        #endregion

        #region  Main Initialization

        /// <summary>
        /// Every setup step runs inside one try. If any step throws, the error is logged and the
        /// form still opens, with the later steps skipped.
        /// </summary>
        public Scanning(Dictionary<String, String> parameter)
        {
            try
            {
                // Created before InitializeComponent because InitializeVariables later calls
                // GetLocalPath on it to build the temp and output paths.
                _proxySettings = new ProxySetting();
                ClientStatus.UpdateLogs("Scanning Launching", "Proxy setting intialization");
                InitializeComponent();

                ClientStatus.UpdateLogs("Scanning Launching", "Components Initialized");
                _scanningStatus = ClientStatus.Instance;
                parameters = parameter;
                // Form1_FormClosing is registered before Form1_FormDispose, so the confirmation
                // handler runs first and can set e.Cancel. Form1_FormDispose checks that flag
                // before disposing anything.
                FormClosing += new FormClosingEventHandler(Form1_FormClosing);
                FormClosing += new FormClosingEventHandler(Form1_FormDispose);
                // Must run after parameters is assigned, because every Get helper it calls reads
                // that dictionary.
                InitializeVariables();
                ClientStatus.UpdateLogs("Scanning Launching", "Variables Initialized");
                _scanningStatus.methodStatus = "Scanner Launched";
                _scanningStatus.processStatus = "Open";
                // Crop and Reload stay hidden until BindEvents shows them after a successful
                // single-image scan.
                btnCrop.Hide();
                btnUndo.Hide();
                _DMWebService = new DMServiceWrapper();
                ClientStatus.UpdateLogs("Scanning Launching", "Wrapper Initialized");
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Launching", ex.Message);
            }

        }

        /// <summary>
        /// Initializes Variables
        /// </summary>
        private void InitializeVariables()
        {
            // The Get helpers use the dictionary indexer, which throws KeyNotFoundException when a
            // key is absent. That exception lands in this catch and skips every setting after it,
            // including creating _images.
            try
            {
                // Set the AppTitle to appear in TWAIN dialogs
                axEZTwainX2.AppTitle = "MinoNia.com";
                // Set your license key
                // You MUST execute this statement with your license code before
                // using other EZTwain methods. Otherwise you will get an EZT_E_LICENSE error
                axEZTwainX2.LicenseKey = 0; // license key placeholder

                ClientStatus.UpdateLogs("Scanning Launching", "TWAIN Settings");

                // _folderName must be set before GetFileName runs, because GetFileName picks the
                // extension from it and returns "" when it is null.
                _folderName = GetFolderName();
                _tempFilePath = _proxySettings.GetLocalPath() + SYSTEM_FOLDERPATH;
                _outputFileName = GetFileName();

                // ToLower is called without a null check, so a null "param8" value throws here and
                // ends the setup through the catch below.
                if (GetScanOption().ToLower() == "true")
                    _isFastScan = true;
                else
                    _isFastScan = false;

                //Initialize Show Device Interface
                if (GetDeviceInterface() != null)
                {
                    // GetDeviceInterface is read twice. Any value other than "true", in any case,
                    // leaves the check box cleared.
                    if (GetDeviceInterface().ToLower() == "true")
                        chkDeviceInterface.Checked = true;
                    else
                        chkDeviceInterface.Checked = false;
                }

                ClientStatus.UpdateLogs("Scanning Launching", "Setting Device Interface");
                //Initiliaze Color Depth
                if (GetColorDepth() != null)
                {
                    // A stored value of 0 or 1 selects "Grayscale" (index 1); any other number
                    // selects "Color" (index 0). A non-numeric string makes Convert.ToInt32 throw
                    // a FormatException.
                    if (Convert.ToInt32(GetColorDepth()) == 0 || Convert.ToInt32(GetColorDepth()) == 1)
                        cmbColorDepth.SelectedIndex = 1;
                    else
                        cmbColorDepth.SelectedIndex = 0;
                }

                //Initiliaze Resolution
                if (GetResolution() != null)
                {
                    // Maps the stored DPI text to a dropdown index; for example, "200" selects
                    // index 3.
                    cmbResolution.SelectedIndex = SetDropdownResolution();
                }
                // The stored code is translated by SetPageSizeFromDB; for example, 3 selects index
                // 4, "USLETTER".
                if (GetPageSize() != null)
                    cmbPageSize.SelectedIndex = SetPageSizeFromDB(Convert.ToInt32(GetPageSize()));

                // The comparison is case-sensitive, unlike the one in btnScan_Click. For insurance
                // cards it overrides any stored page size with index 18, "BUSINESSCARD".
                if (_folderName == "insurancecards")
                {
                    // Index 18 translates to code 53 in GetPageSizeFromDB.
                    cmbPageSize.SelectedIndex = 18;
                    chkFeeder.Hide();
                    // Duplex and feeder are offered as alternatives. The duplex box only affects
                    // SingleScanning, and the feeder box only affects the fast and slow paths.
                    chkDuplex.Show();
                }
                else
                {
                    chkFeeder.Show();
                    chkDuplex.Hide();
                }
                ClientStatus.UpdateLogs("Scanning Launching", "Setting Resolution and Feeder Details");
                //Other Settings
                _imageCounter = 0;
                // A new list here discards any pages from an earlier setup.
                _images = new List<Image>();
                // Accept and Cancel appear only through SetAfterScanningUI, once at least one page
                // exists.
                btnAccept.Hide();
                btnCancel.Hide();
                // The ActiveX control is used only through code and never needs to be visible.
                axEZTwainX2.Hide();
                ClientStatus.UpdateLogs("Scanning Launching", "Hide Required Buttons");
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Launching", ex.Message);
            }
        }
        /// <summary>
        /// Load handler wired by the designer; all setup happens in the constructor.
        /// </summary>
        private void Scanning_Load(object sender, EventArgs e)
        { }


        #endregion

        #region Main Scanning Functionalities

        /// <summary>
        /// Sets Default UI
        /// </summary>
        private void SetScanUI()
        {
            // ScanWithUI follows the check box each time a scan starts, so toggling it between
            // scans takes effect on the next acquire.
            if (chkDeviceInterface.Checked)
            {
                axEZTwainX2.ScanWithUI = true;                
                // hide the main window when you launch device interface, so the device interface pop up window always shows up after clicking the scan image
                this.SendToBack();
                // Clears TopMost, which ShowScanningFormOnFront may have set after an earlier
                // scan, so the form cannot cover the device dialog.
                base.TopMost = false;
            }
            else
            {
                axEZTwainX2.ScanWithUI = false;
            }
        }

        /// <summary>
        /// Sets FeederOption
        /// </summary>
        private void SetFeeder()
        {
            // Maps the check box to ScanFeeder 1 or 0. SingleScanning sets ScanFeeder to 0
            // directly and never calls this method.
            if (chkFeeder.Checked)
            {
                axEZTwainX2.ScanFeeder = 1;
            }
            else
            {
                axEZTwainX2.ScanFeeder = 0;
            }
        }

        //Get dropdown colordepth for setting and database
        private int GetScanColorForSettings(int index)
        {
            // Maps the dropdown index to the color code sent with the upload: "Color" (0) gives 2
            // and "Grayscale" (1) gives 1. InitializeVariables reads these back, so 2 restores
            // Color and 1 restores Grayscale.
            if (index == 0)
                return 2;
            else
                return 1;
        }

        //Set scan color
        private void SetScanColor()
        {
            // Uses the same 0→2, otherwise→1 mapping as GetScanColorForSettings, so the ScanType
            // on the device matches the code that is uploaded.
            if (cmbColorDepth.SelectedIndex ==0)
            {
                axEZTwainX2.ScanType = 2;
            }
            else
            {
                axEZTwainX2.ScanType = 1;
            }
        }
        //Get dropdown resolution for setting and database
        private String GetDropdownResolution(int index)
        {
            // Follows the dropdown's item order 75, 100, 150, 200, 300. Any other index, including
            // -1 when nothing is selected, gives "100".
            if (index == 0)
            {
                return "75";
            }
            else if (index == 1)
            {
                return "100";
            }
            else if (index == 2)
            {
                return "150";
            }
            else if (index == 3)
            {
                return "200";
            }
            else if (index == 4)
            {
                return "300";
            }
            else
                return "100";
        }
        //Set dropdown resolution
        private int SetDropdownResolution()
        {
            // Inverse of GetDropdownResolution, except that an unmatched value selects index 0 (75
            // DPI) rather than 100.
            if (GetResolution().ToString() == "75")
            {
                return 0;
            }
            else if (GetResolution().ToString() == "100")
            {
                return 1;
            }
            else if (GetResolution().ToString() == "150")
            {
                return 2;
            }
            else if (GetResolution().ToString() == "200")
            {
                return 3;
            }
            else if (GetResolution().ToString() == "300")
            {
                return 4;
            }
            else
                return 0;
        }
        //Set dropdown pagesize
        private int SetPageSizeFromDB(int index)
        {
            // Translates a stored paper-size code to a dropdown index. -1 gives 0 ("Any"), 0 gives
            // 1 ("None"), 1–7 shift up by one (1 gives 2, "A4LETTER, A4"), 9–16 keep their value,
            // and 53 gives 18 ("BUSINESSCARD"). Any value not matched, 8 included, gives 2.
            if (index == -1)
            {
                return 0;
            }
            else if (index == 0)
            {
                return 1;
            }
            else if (index == 1)
            {
                return 2;
            }
            else if (index == 2)
            {
                return 3;
            }
            else if (index == 3)
            {
                return 4;
            }
            else if (index == 4)
            {
                return 5;
            }
            else if (index == 5)
            {
                return 6;
            }
            else if (index == 6)
            {
                return 7;
            }
            else if (index == 7)
            {
                return 8;
            }
            else if (index == 9)
            {
                return 9;
            }
            else if (index == 10)
            {
                return 10;
            }
            else if (index == 11)
            {
                return 11;
            }
            else if (index == 12)
            {
                return 12;
            }
            else if (index == 13)
            {
                return 13;
            }
            else if (index == 14)
            {
                return 14;
            }
            else if (index == 15)
            {
                return 15;
            }
            else if (index == 16)
            {
                return 16;
            }
            else if (index == 53)
            {
                return 18;
            }

            else
                return 2;
        }
        
        //Get dropdown pagesize for setting and database
        private int GetPageSizeFromDB(int index)
        {
            // Translates a dropdown index to the code stored and sent to the device. Indexes 1–8
            // shift down by one (4 "USLETTER" gives 3), 9–16 keep their value, and 18 gives 53.
            // Index 0, 17 ("Type 8") and anything else give -1, which SetPageSizeFromDB later
            // turns back into index 0.
            if (index == 0)
            {
                return -1;
            }
            else if (index == 1)
            {
                return 0;
            }
            else if (index == 2)
            {
                return 1;
            }
            else if (index == 3)
            {
                return 2;
            }
            else if (index == 4)
            {
                return 3;
            }
            else if (index == 5)
            {
                return 4;
            }
            else if (index == 6)
            {
                return 5;
            }
            else if (index == 7)
            {
                return 6;
            }
            else if (index == 8)
            {
                return 7;
            }
            else if (index == 9)
            {
                return 9;
            }
            else if (index == 10)
            {
                return 10;
            }
            else if (index == 11)
            {
                return 11;
            }
            else if (index == 12)
            {
                return 12;
            }
            else if (index == 13)
            {
                return 13;
            }
            else if (index == 14)
            {
                return 14;
            }
            else if (index == 15)
            {
                return 15;
            }
            else if (index == 16)
            {
                return 16;
            }
            else if (index == 18)
            {
                return 53;
            }
            else
                return -1;
        }

        /// <summary>
        /// Sets the paper size
        /// </summary>
        private void SetPaperSize()
        {
            // The translated code is cast to EZTwain.PaperSize, so the dropdown order and the
            // mapping tables must stay in step with that enum's values.
            axEZTwainX2.PaperSize = (EZTwain.PaperSize)GetPageSizeFromDB(cmbPageSize.SelectedIndex);
        }

        /// <summary>
        /// Leaves ScanDPI at its previous value when nothing is selected. int.Parse is safe here
        /// because the dropdown holds only the five numeric items.
        /// </summary>
        private void SetResolution()
        {
            if (cmbResolution.Text != "")
            {
                axEZTwainX2.ScanDPI = int.Parse(cmbResolution.Text);
            }
        }
       

        /// <summary>
        /// Reads ScanDPI, so SetResolution has to run first; every caller does so. Below 75 DPI no
        /// branch matches and the previous JpegQuality stays in place. At 150 DPI, for example, the
        /// value is 17.
        /// </summary>
        private void setJpegQuality()
        {
            if (axEZTwainX2.ScanDPI >= 300)
                axEZTwainX2.JpegQuality = 10;   // Highest Quality, largest file. range 1 to 65536 the larger the number the smaller the file size
            else if (axEZTwainX2.ScanDPI >= 250)
                axEZTwainX2.JpegQuality = 12;
            else if (axEZTwainX2.ScanDPI >= 200)
                axEZTwainX2.JpegQuality = 15;
            else if (axEZTwainX2.ScanDPI >= 150)
                axEZTwainX2.JpegQuality = 17;
            else if (axEZTwainX2.ScanDPI >= 100)
                axEZTwainX2.JpegQuality = 20;
            else if (axEZTwainX2.ScanDPI >= 75)
                axEZTwainX2.JpegQuality = 25;
            // This override reads ScanType as it stands at this point. Callers run SetScanColor
            // after this method.
            if (axEZTwainX2.ScanType == 0)
                axEZTwainX2.JpegQuality = 50;
        }

        //Error 
        private void Error()
        {
            // Each call adds another handler to the control's Error event. The handler pushes the
            // form back and clears TopMost so the message box is not hidden behind it.
            axEZTwainX2.Error += (s, e) =>
            {
                this.SendToBack();
                base.TopMost = false;
                MessageBox.Show(e.description);

            };
        }

        //Report Last Error
        private void ReportLastError()
        {
        }


        #endregion


        #region Scanning Functionality
        //Scan button click
        private void btnScan_Click(object sender, EventArgs e)
        {
            // Exceptions from the chosen scan path are logged here and nothing else happens, so
            // btnScan can stay disabled after a failure.
            try
            {
                // A missing folder name is reported and the form closes. The confirmation handler
                // is removed first, so only Form1_FormDispose runs.
                if (_folderName != null)
                {
                    // Disabled to block a second click during the acquire. Each path re-enables it
                    // only when a single scan fails; otherwise SetAfterScanningUI hides it.
                    btnScan.Enabled = false;
                    // This comparison ignores case, while InitializeVariables and
                    // Form1_FormClosing compare the folder name exactly.
                    if (_folderName.ToLower() == "photos" || _folderName.ToLower() == "insurancecards")
                    {
                        SingleScanning();
                    }
                    else
                    {
                        if (_isFastScan)
                        {
                            FastScanning();
                        }
                        else
                        {
                            SlowScanning();
                        }
                    }
                    // Runs after every path returns, including after SlowScanning's recursive loop
                    // has finished, and sets TopMost back to true.
                    ShowScanningFormOnFront();
                }
                else
                {
                    MessageBox.Show("Folder Name provided is not valid. Please close the popup.");
                    FormClosing -= new FormClosingEventHandler(Form1_FormClosing);
                    Close();
                }

            }
            catch (Exception ex)
            {
               ClientStatus.UpdateErrorLog("Error in Scanning: Scan Click",ex.Message);
               
            }
        }

        private void ShowScanningFormOnFront()
        {
            Activate();
            BringToFront();
            TopMost = true;
        }

        /// <summary>
        /// Indexes at or beyond _images.Count are ignored, so the display keeps its last page. The
        /// label is 1-based: counter 0 of 3 pages shows "1 / 3".
        /// </summary>
        private void ShowScannedDocument(int counter)
        {
            if (counter < _images.Count)
            {
                pcResult.Image = _images[counter];
                lblPages.Text = (counter + 1) + " / " + _images.Count;
            }

        }
        
        //Set atfer scanning UI
        private void SetAfterScanningUI()
        {
            // Switches the top bar from acquire mode to review mode. Scan and Devices stay hidden
            // from here on, so only one document is scanned per form.
            btnAccept.Show();
            btnCancel.Show();
            btnScan.Hide();
            btnDevice.Hide();
        }
        
        //Single Scanning
        private void SingleScanning()
        {
            try
            {
                // Closes any device left open by an earlier acquire before a new one starts.
                if(axEZTwainX2.IsDeviceOpen)
                {
                    axEZTwainX2.CloseDevice();
                }

                // Exact-case check. Only SetScanUI is applied on this path, so resolution, color,
                // paper and duplex values are not set by this method before the multipage acquire.
                if (chkDuplex.Checked && _folderName == "insurancecards")
                {
                    _scanningStatus.methodStatus = "Insurance Card Scanning in Progress";
                    SetScanUI();
                    if (axEZTwainX2.AcquireMultipage())
                    {
                        // Page 0 is saved as the front file and page 1 as "-B", and both are read
                        // back from disk. The duplex acquire is therefore expected to return two
                        // pages.
                        axEZTwainX2.SelectImage(0);
                        axEZTwainX2.SavePageToFile(_outputFileName + ".jpg");

                        axEZTwainX2.SelectImage(1);
                        axEZTwainX2.SavePageToFile(_outputFileName + "-B.jpg");

                        // These previews come from ConvertBytesToImage, so they keep the saved
                        // file's own size rather than being resized to pcResult.
                        _images.Add(ConvertBytesToImage(ReadFileFromSystem(_outputFileName + ".jpg")));
                        _images.Add(ConvertBytesToImage(ReadFileFromSystem(_outputFileName + "-B.jpg")));
                        // Shows the last page added; for a two-sided scan on an empty list that is
                        // index 1, the back.
                        ShowScannedDocument(_images.Count - 1);
                        SetAfterScanningUI();
                    }
                    else
                        btnScan.Enabled = true;
                }
                else
                {
                    // The same settings sequence as SlowScanning, except that feeder and duplex
                    // are forced off just below.
                    SetResolution();
                    setJpegQuality();
                    SetScanColor();
                    SetScanUI();
                    axEZTwainX2.ScanFeeder = 0;
                    _scanningStatus.methodStatus = "Photo Scanning in Progress";
                    SetPaperSize();
                    axEZTwainX2.ScanDuplex = 0;
                    if (axEZTwainX2.AcquireSingleImage())
                    {
                        // Images[0] is the page just acquired. It is saved as the .jpg that Accept
                        // uploads, or that Accept overwrites with the cropped image for photos.
                        axEZTwainX2.Images[0].WriteToFile(_outputFileName + ".jpg");
                        _images.Add(convertTwainImageToImage(axEZTwainX2.Images[0]));
                        ShowScannedDocument(_images.Count - 1);
                        // Crop and Reload are enabled only on this single-image path.
                        BindEvents();
                        SetAfterScanningUI();
                    }
                    else
                        btnScan.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in SingleScanning", ex.Message);
            }

        }

        private Image ConvertBytesToImage(byte[] byteArrayIn)
        {
            using (var ms = new MemoryStream(byteArrayIn))
            using (Image image = Image.FromStream(ms))
            {
                // A copy, which needs no stream once this one is disposed.
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// The crop only runs after a drag down and to the right, because only then are Width and
        /// Height both positive.
        /// </summary>
        private void btnCrop_Click(object sender, EventArgs e)
        {
            try
            {


                if (_selection.Width > 0 && _selection.Height > 0)
                {
                    _originalImage = pcResult.Image;
                    // Passes pcResult as well, so the selection can be related to the picture box
                    // and not only to the image.
                    Image croppedImage = ImageExtension.Crop(pcResult.Image, _selection, pcResult);
                    pcResult.Image = ImageExtension.Fit2PictureBox(croppedImage, pcResult);
                    // Zeroing the size means a second click does nothing until a new rectangle is
                    // dragged.
                    _selection.Width = 0;
                    _selection.Height = 0;
                    pcResult.Refresh();
                }
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Cropping", ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the preview from the device's first image, undoing any crops. It only replaces
        /// pcResult.Image; _images is left unchanged.
        /// </summary>
        private void btnUndo_Click(object sender, EventArgs e)
        {
            try
            {
                pcResult.Image = convertTwainImageToImage(axEZTwainX2.Images[0]);
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Undo", ex.Message);
            } 
        }

        /// <summary>
        /// Wires the drag-to-select handlers onto pcResult and shows the Crop and Reload buttons.
        /// </summary>
        private void BindEvents()
        {
            btnCrop.Show();
            btnUndo.Show();
            pcResult.MouseDown += new MouseEventHandler(pcOriginal_MouseDown);
            pcResult.MouseUp += new MouseEventHandler(pcOriginal_MouseUp);
            pcResult.MouseMove += new MouseEventHandler(pcOriginal_MouseMove);
            pcResult.Paint += new PaintEventHandler(pcOriginal_Paint);
            pcResult.Cursor = Cursors.Cross;
        }

        /// <summary>
        /// A left press starts a new selection at the cursor with zero size. Any earlier rectangle
        /// is discarded.
        /// </summary>
        private void pcOriginal_MouseDown(Object sender, MouseEventArgs e)
        {

            // Get the mouse down x,y position
            if (e.Button == MouseButtons.Left)
            {
                _selecting = true;
                _selection.X = e.X;
                _selection.Y = e.Y;
                // Replaces the whole rectangle, so the X and Y set on the two lines above are
                // overwritten with the same values.
                _selection = new Rectangle(new Point(e.X, e.Y), new Size());

            }
        }

        private void pcOriginal_MouseMove(Object sender, MouseEventArgs e)
        {

            // Move selection rectangle
            if (_selecting == true)
            {
                // Size is the cursor position minus the origin. A drag from (100, 50) to (60, 80)
                // gives Width -40 and Height 30.
                _selection.Width = e.X - _selection.X;
                _selection.Height = e.Y - _selection.Y;
                // Refresh forces an immediate repaint so the dashed rectangle follows the mouse.
                pcResult.Refresh();
            }

        }

        private void pcOriginal_MouseUp(Object sender, MouseEventArgs e)
        {


            // Releasing the left button ends the drag but keeps _selection for btnCrop_Click.
            // Because Paint draws only while selecting, the rectangle disappears on the next
            // repaint.
            if (e.Button == MouseButtons.Left)
            {
                if (_selecting == true)
                {
                    try
                    {
                        _selecting = false;
                    }
                    catch (Exception)
                    {
                        this.SendToBack();
                        base.TopMost = false;
                        MessageBox.Show("Please select inside the rectangle");
                        pcResult.Invalidate();
                        _selecting = false;
                        pcResult.Refresh();
                    }
                }
            }
        }

        private void pcOriginal_Paint(Object sender, PaintEventArgs e)
        {
            if (_selecting)
            {
                // A new pen is created and disposed on each paint while dragging.
                Pen imgSelectionColor = new Pen(Color.Gray);
                imgSelectionColor.Width = 3f;
                imgSelectionColor.DashCap = System.Drawing.Drawing2D.DashCap.Round;
                imgSelectionColor.DashPattern = new float[] { 4, 2, 4, 2 };
                Rectangle drawtool = _selection;
                // Normalizes a negative width: Width*-2 + Width equals -Width. With X 100 and
                // Width -40 this draws from X 60 with Width 40. The stored _selection keeps its
                // signed size.
                if (drawtool.Width < 0)
                {
                    drawtool.X = drawtool.X + drawtool.Width;
                    drawtool.Width = (drawtool.Width * -2) + drawtool.Width;
                }
                if (drawtool.Height < 0)
                {
                    drawtool.Y = drawtool.Y + drawtool.Height;
                    drawtool.Height = (drawtool.Height * -2) + drawtool.Height;
                }
                e.Graphics.DrawRectangle(imgSelectionColor, drawtool);
                imgSelectionColor.Dispose();
            }
        }

        /// <summary>
        /// Applies every scan setting before the multipage acquire. Only SetScanUI needs to run
        /// last, because it may push the form behind the device dialog.
        /// </summary>
        private void FastScanning()
        {
            try
            {

                SetFeeder();
                SetResolution();
                setJpegQuality();
                SetScanColor();
                SetPaperSize();
                SetScanUI();
                _scanningStatus.methodStatus = "Fast Scanning in progress";
                if (axEZTwainX2.AcquireMultipage())
                {
                    // Saves all pages from 0 to PageCount into the single output file whose name
                    // GetFileName built.
                    axEZTwainX2.SavePagesToFile(0, axEZTwainX2.PageCount, _outputFileName);
                    // Previews are built after the save, from the device's in-memory image
                    // collection.
                    AddImagesForFastScan();
                    SetAfterScanningUI();
                    _scanningStatus.methodStatus = "Document scanned but not uploaded";
                    ShowScannedDocument(0);
                }
                else
                {
                    // A failed or cancelled acquire is final here: the form closes without
                    // confirmation and leaves no pages behind.
                    this.SendToBack();
                    base.TopMost = false;
                    // The device returned with NO_PAPER
                    _scanningStatus.methodStatus = "Scanning Cancelled";
                    MessageBox.Show("Scanning is Cancelled");
                    FormClosing -= new FormClosingEventHandler(Form1_FormClosing);
                    Close();
                }
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in FastScanning", ex.Message);
            }
        }

        /// <summary>
        /// Walks ImageCount, whereas the save above uses PageCount.
        /// </summary>
        private void AddImagesForFastScan()
        {
            for(int i=0;i<axEZTwainX2.ImageCount;i++)
            {
                _images.Add(convertTwainImageToImage(axEZTwainX2.Images[i]));
            }
        }

        /// <summary>
        /// Converts a device image into a preview by writing it to the temp file, reading the bytes
        /// back and deleting the file. The decoded picture is then copied into a new Bitmap
        /// stretched to pcResult's current size, so the returned preview does not keep the stream
        /// or the file open.
        /// </summary>
        private Image convertTwainImageToImage(EZTwain.Image twainimage)
        {
            twainimage.WriteToFile(_tempFilePath + TEMP_FILENAME);
            FileInfo fileInfo = new FileInfo(_tempFilePath + TEMP_FILENAME);
            Byte[] fileBuffer = new Byte[fileInfo.Length];
            using (FileStream fileStream = fileInfo.OpenRead())
            {
                fileStream.Read(fileBuffer, 0, fileBuffer.Length);
            }
            fileInfo.Delete();
            // Wraps the same buffer that was just read. The Write below fills it with identical
            // bytes, and Position is reset so decoding starts at byte 0.
            MemoryStream fileStrm = new MemoryStream(fileBuffer, 0, fileBuffer.Length);
            fileStrm.Write(fileBuffer, 0, fileBuffer.Length);
            fileStrm.Position = 0;
            Bitmap sourceImg;
            using (Image decoded = Image.FromStream(fileStrm, true))
                sourceImg = new Bitmap(decoded, new System.Drawing.Size(pcResult.Width, pcResult.Height));
           
            return sourceImg;

        }

        /// <summary>
        /// Receives the page count after the increment in SlowScanning. The page is written to
        /// _outputFileName, which SlowScanning flags for appending, and a preview is added and
        /// shown.
        /// </summary>
        private void Afterscan(int currentPage)
        {
            axEZTwainX2.Images[0].WriteToFile(_outputFileName);
            _images.Add(convertTwainImageToImage(axEZTwainX2.Images[0]));
            _imageCounter = _images.Count - 1;
            ShowScannedDocument(_imageCounter);
            DialogResult id;
            // With the feeder loaded and in use, the next page is acquired without asking.
            // Otherwise the user is asked before each further page.
            if (axEZTwainX2.IsFeederLoaded())
            {

                if (axEZTwainX2.ScanFeeder == 1 || chkFeeder.Checked)
                {
                    // SlowScanning and Afterscan call each other, so each extra page adds two
                    // stack frames. The limit of 30 ends the loop: after the 30th page currentPage
                    // is 30 and the review UI is shown.
                    if (currentPage < 30)
                    {
                        SlowScanning();
                    }
                    else
                    {
                        SetAfterScanningUI();
                    }
                }
                else
                {
                    if (currentPage < 30)
                    {
                        // The form is sent behind other windows before the message box so the box
                        // is not covered while TopMost is set.
                        Activate();
                        this.SendToBack();
                        base.TopMost = false;
                        id = MessageBox.Show("Do you want to scan another page into the the current document? \n\n Make sure a page is present in the feeder before clicking Yes.", "Warning", MessageBoxButtons.YesNo);
                        if (id == DialogResult.Yes)
                        {
                            SlowScanning();
                        }
                        else
                        {
                            SetAfterScanningUI();
                        }
                    }
                    else
                    {
                        SetAfterScanningUI();
                    }
                }
            }
            else
            {
                if (currentPage < 30)
                {
                    this.SendToBack();
                    base.TopMost = false;
                    id = MessageBox.Show("Scan another page into the current document?\n\n (Before clicking yes, place the next page on the scanner glass.)", "Warning", MessageBoxButtons.YesNo);
                    if (id == DialogResult.Yes)
                    {
                        SlowScanning();
                    }
                    else
                    {
                        SetAfterScanningUI();
                    }
                }
                else
                {
                    SetAfterScanningUI();
                }
            }

        }

        //Slow Scanning
        private void SlowScanning()
        {
            // Reapplies every setting before each page, so a change to the controls between pages
            // affects the next acquire.
            _scanningStatus.methodStatus = "Slow Scanning in Progress";
            SetFeeder();
            SetResolution();
            setJpegQuality();
            SetScanColor();
            SetPaperSize();
            SetScanUI();
            // Set before every acquire so that each page Afterscan writes goes into the same
            // output file.
            axEZTwainX2.AppendToExistingFiles = true;
            if (axEZTwainX2.AcquireSingleImage())
            {
                currentPage++;
                Afterscan(currentPage);
            }
            else
            {
                // A failed acquire after at least one page counts as the end of the document and
                // keeps the pages. A failure on the first page closes the form as a cancel.
                if (currentPage > 0)
                {
                    _scanningStatus.methodStatus = "Documents Scanned but not uploaded";
                    SetAfterScanningUI();
                }
                else
                {
                    this.SendToBack();
                    base.TopMost = false;
                    // The device returned with NO_PAPER
                    _scanningStatus.methodStatus = "Scanning Cancelled";
                    MessageBox.Show("Scanning is Cancelled");
                    FormClosing -= new FormClosingEventHandler(Form1_FormClosing);
                    Close();
                }

            }

        }

        #endregion

        /// <summary>
        /// Goes through the normal close path, so both FormClosing handlers run.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Runs after Form1_FormClosing on the same event and returns early when that handler
        /// cancelled the close. Otherwise it clears _images and the caller's parameters dictionary,
        /// disposes and nulls the controls, and disposes the form. After this point, any event that
        /// touches these fields would find them null.
        /// </summary>
        private void Form1_FormDispose(object sender, FormClosingEventArgs e)
        {
            try
            {
                ClientStatus.UpdateLogs("Activity in Form1_FormDispose", "Disposing Scanning Form");
                if(e.Cancel)
                {
                    return;
                }
                _scanningStatus.processStatus = "Closed";
                _images.Clear();
                _images = null;
                parameters.Clear();
                cmbPageSize.Dispose(); cmbPageSize = null;
                cmbColorDepth.Dispose(); cmbColorDepth = null;
                cmbResolution.Dispose(); cmbResolution = null;
                chkDeviceInterface.Dispose(); chkDeviceInterface = null;
                chkFeeder.Dispose(); chkFeeder = null;
                lblPageSize.Dispose(); lblPageSize = null;
                lblClrDepth.Dispose(); lblClrDepth = null;
                lblResolution.Dispose(); lblResolution = null;
                // The device's image collection is emptied before the control is disposed.
                axEZTwainX2.Images.RemoveAll();
                axEZTwainX2.Clear();
                axEZTwainX2.Dispose(); axEZTwainX2 = null;
                pcResult.Dispose(); pcResult = null;
                panel1.Dispose(); panel1 = null;
                topPanel.Dispose(); topPanel = null;
                btnScan.Dispose(); btnScan = null;
                btnCancel.Dispose(); btnCancel = null;
                btnDevice.Dispose(); btnDevice = null;
                btnAccept.Dispose(); btnAccept = null;
                lblPages.Dispose(); lblPages = null;
                btnprev.Dispose(); btnprev = null;
                btnnext.Dispose(); btnnext = null;
                btnFirst.Dispose(); btnFirst = null;
               btnLast.Dispose(); btnLast = null;
                // Disposing from inside the closing handler means the form is already disposed
                // before the close finishes.
                Dispose(true);
                ClientStatus.UpdateLogs("Activity in Form1_FormDispose", "Disposed Scanning Form");
            }
            catch(Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Form1_FormDispose", ex.Message);
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Only this close reason triggers the prompt; other reasons are logged and allowed
                // through.
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    this.SendToBack();
                    base.TopMost = false;
                    DialogResult dialogResult = MessageBox.Show("Are you sure you want to close?", "Warning", MessageBoxButtons.YesNo);
                    if (dialogResult == DialogResult.Yes)
                    {
                        _scanningStatus.methodStatus = "Scanning Cancelled";
                        // Photo and insurance-card names are stored without an extension, so
                        // ".jpg" is appended before the delete. The field keeps the extension
                        // afterwards.
                        if (_folderName == "insurancecards" || _folderName == "photos")
                            _outputFileName = _outputFileName + ".jpg";
                        if (File.Exists(_outputFileName))
                        {
                            File.Delete(_outputFileName);
                        }
                        // Answering Yes lets the close proceed, and Form1_FormDispose then sees
                        // e.Cancel as false.
                        e.Cancel = false;
                    }
                    else if (dialogResult == DialogResult.No)
                    {

                        // Answering No cancels the close, and Form1_FormDispose returns early
                        // without touching any control.
                        e.Cancel = true;
                    }
                    ClientStatus.UpdateLogs("Activity in Form1_FormClosing", "Disposed Scanning Form");
                }
                else
                {
                    ClientStatus.UpdateLogs("Activity in Form1_FormClosing", "Force Closing Scanning Form");
                }
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Form1_FormDispose", ex.Message);
            }
        }

        private void btnDevice_Click(object sender, EventArgs e)
        {
            // Lets the user pick which TWAIN source the next acquire uses.
            axEZTwainX2.ChooseSystemTwainDevice();
        }

        private void btnFirst_Click(object sender, EventArgs e)
        {
            // Does nothing while no page has been scanned.
            if(_images.Count >0)
            {
                _imageCounter = 0;
                ShowScannedDocument(0);
            }
        }

        private void btnLast_Click(object sender, EventArgs e)
        {
            if(_images.Count >0)
            {
                _imageCounter = _images.Count - 1;
                ShowScannedDocument(_images.Count - 1);
            }
        }

        

        private void btnprev_Click(object sender, EventArgs e)
        {
            // Moves back only when the previous index is at least 0 and inside the list. From
            // index 0 the check fails and the button does nothing.
            if((_imageCounter - 1 )>=0 && _images.Count > (_imageCounter - 1))
            {
                _imageCounter --;
                ShowScannedDocument(_imageCounter);
            }
        }

        private void btnnext_Click(object sender, EventArgs e)
        {
            // Stops at the last page: with 3 pages and index 2, 3 is not less than 3.
            if((_imageCounter + 1)<_images.Count)
            {
                _imageCounter ++;
                ShowScannedDocument(_imageCounter);
            }

        }

        private void btnAccept_Click(object sender, EventArgs e)
        {
            try
            {
                // Disabled at once so the upload cannot start twice. The form closes afterwards
                // whether or not the upload succeeded.
                btnAccept.Enabled = false;
                ClientStatus.UpdateLogs("Activity in Scanning: Accept Click", "Button Accept Started");
                if (_folderName != null)
                {
                    // For photos the image in pcResult, which may have been cropped, overwrites
                    // the scanned .jpg, so the upload sends what the user sees.
                    if (_folderName == "photos")
                    {
                        pcResult.Image.Save(_outputFileName + ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg);

                    }                 

                    try
                    {
                        _scanningStatus.methodStatus = "Uploading File to Server";
                        // Sends the dropdown selections converted back to their stored codes (for
                        // example, Color as 2, and index 4 as page code 3). It also sends the
                        // connection and document parameters and the output path.
                        _DMWebService.uploadFile(GetScanColorForSettings(cmbColorDepth.SelectedIndex), Convert.ToInt32(GetDropdownResolution(cmbResolution.SelectedIndex)), chkDeviceInterface.Checked, GetPageSizeFromDB(cmbPageSize.SelectedIndex), GetServerName(), GetDBName(), GetPracticeId(), GetUserId(), GetServiceBaseURL(), _folderName, chkDuplex.Checked, GetDocumentId(), GetImageDBName(), _outputFileName);
                        _scanningStatus.methodStatus = "Uploading Complete";
                    }
                    catch (Exception ex)
                    {
                        // Upload failures are only recorded in the status and log. The close below
                        // still happens.
                        _scanningStatus.methodStatus = "Error in Uploading: " + ex.Message;
                        ClientStatus.UpdateErrorLog("Error in Uploading", ex.Message);
                    }

                    // Removing the confirmation handler skips the "Are you sure" prompt and the
                    // file delete, so only Form1_FormDispose runs on close.
                    FormClosing -= new FormClosingEventHandler(Form1_FormClosing);
                    Close();
                    ClientStatus.UpdateLogs("Activity in Scanning: Accept Click", "Button Accepted");
                }
                else
                {
                    ClientStatus.UpdateErrorLog("Error in Scanning: Accept Click", "Provided folder name is not valid");
                    FormClosing -= new FormClosingEventHandler(Form1_FormClosing);
                    Close();
                }


            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in btnAccept_Click", ex.Message);
            }
        }

        #region Helper Methods

        private String GetServiceBaseURL()
        {
            // Like every helper below, this uses the dictionary indexer, which throws
            // KeyNotFoundException when the key is absent.
            return parameters["param0"];
        }

        //Get the device interface paramete for the showing interface screen(Y/N)
        private String GetDeviceInterface()
        {
            // Compared with "true" in InitializeVariables; any other value leaves the
            // device-interface box cleared.
            return parameters["param12"];
        }

        //Get the resolution parameter for the preferred DPI(Dots Per Inch)
        private String GetResolution()
        {
            // Expected to hold one of "75", "100", "150", "200" or "300"; SetDropdownResolution
            // maps anything else to 75.
            return parameters["param11"];
        }

        //Get the colorDepth parameter for the preferred Colour Depth of Scan Type.
        private String GetColorDepth()
        {
            // Numeric code: 1 (or 0) selects Grayscale and 2 selects Color.
            return parameters["param10"];
        }

        //Get the pagesize parameter
        private String GetPageSize()
        {
            // Numeric paper-size code in the form SetPageSizeFromDB translates.
            return parameters["param9"];
        }

        /// <summary>
        /// Get the scan option parameter: Slow Or Fast Scan
        /// </summary>
        /// <returns>String</returns>
        private String GetScanOption()
        {
            // Read as a case-insensitive "true" or anything else.
            return parameters["param8"];
        }
        /// <summary>
        /// Get the foldername which is set by user
        /// </summary>
        /// <returns></returns>
        private String GetFolderName()
        {
            // Compared with "photos" and "insurancecards" to choose the scan path.
            return parameters["param7"];
        }

        /// <summary>
        /// Get the File to be stored on the System
        /// </summary>
        /// <returns> String </returns>
        private String GetFileName()
        {
            // Names use a 14-digit yyyyMMddHHmmss timestamp of local time, so two forms created in
            // the same second share a name.
            if (_folderName != null)
            {
                if (_folderName.ToLower() == "photos" || _folderName.ToLower() == "insurancecards")
                {
                    // No extension here; the single-image paths and the close handler add ".jpg"
                    // or "-B.jpg".
                    return _proxySettings.GetLocalPath() + SYSTEM_FOLDERPATH + DateTime.Now.ToString("yyyyMMddHHmmss");
                }
                else
                {
                    // The fast and slow paths write every page into this one .pdf path.
                    return _proxySettings.GetLocalPath() + SYSTEM_FOLDERPATH + DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";
                }
            }
            else
                return "";

        }
        /// <summary>
        /// Gets the DocumentId parameter
        /// </summary>
        /// <returns>String</returns>
        private String GetDocumentId()
        {
            return parameters["param6"];
        }


        /// <summary>
        /// Gets the userid parameter
        /// </summary>
        /// <returns>String</returns>
        private String GetUserId()
        {
            return parameters["param5"];

        }



        /// <summary>
        /// Gets the practiceid parameter
        /// </summary>
        /// <returns>String</returns>
        private String GetPracticeId()
        {
            return parameters["param4"];

        }


        /// <summary>
        /// Gets the database image name parameter
        /// </summary>
        /// <returns>String</returns>
        private String GetImageDBName()
        {
            return parameters["param3"];
        }


        /// <summary>
        /// Gets the database name parameter
        /// </summary>
        /// <returns>String</returns>
        private String GetDBName()
        {
            return parameters["param2"];
        }

        /// <summary>
        /// Gets the server name parameter
        /// </summary>
        /// <returns>String</returns>
        private String GetServerName()
        {
            return parameters["param1"];

        }


        /// <summary>
        /// Gets Date and Time
        /// </summary>
        /// <returns>String</returns>
        private String GetCurrentDateTime()
        {
            // Uses the default ToString format of the UTC time, so the input text depends on the
            // current culture.
            return EnCrypt(DateTime.UtcNow.ToString());

        }


        /// <summary>
        /// Encryption Algorithm
        /// </summary>
        /// <param name="textData">textToEncrypt</param>
        /// <returns>string</returns>
        public String EnCrypt(String textData)
        {
            char keyChar, textChar;
            String keyStream = "";
            String key = "MinoNia";
            String hex;
            String result = "";
            // The key stream is built from growing prefixes of the key: with keyLength starting at 0, a
            // 3-character input gets "" + k0 + k0k1, so it pairs with k0, k0, k1. Inputs of 1 or 2
            // characters start keyLength at 1 so the stream is never shorter than the text. keyLength wraps to 0
            // once it passes the key length.
            int keyLength = 0;
            if (textData.Length > 2)
                keyLength = 0;
            else
                keyLength = 1;
            for (int i = 0; i < textData.Length; i++)
            {
                keyStream = keyStream + key.Substring(0, keyLength);
                keyLength += 1;
                if (keyLength > key.Length)
                    keyLength = 0;
            }
            // Each character is XORed with the key-stream character at the same position and
            // written as uppercase hex. A result of 0x0A gives "A", which is padded to "0A", so
            // ASCII text yields two hex digits per character.
            for (int i = 0; i < textData.Length; i++)
            {
                keyChar = Convert.ToChar(keyStream.Substring(i, 1));
                textChar = Convert.ToChar(textData.Substring(i, 1));
                var xor = keyChar ^ textChar;
                hex = xor.ToString("X");
                // Only one-digit results are padded. A character above 0xFF after XOR gives three
                // or four digits, and the output then has no fixed width.
                hex = (hex.Length == 1) ? "0" + hex : hex;
                result = result + hex;
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Reads the whole file at once. File.ReadAllBytes throws if the path does not exist, which
        /// in SingleScanning is caught by that method's catch.
        /// </summary>
        public byte[] ReadFileFromSystem(string fileName)
        {
            byte[] fileContent = System.IO.File.ReadAllBytes(fileName);
            return fileContent;
        }
    }
}
