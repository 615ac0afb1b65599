/*
 * Drives a TWAIN scanner through the EZTwain ActiveX control, shows previews of the scanned pages,
 * and uploads the saved files. The constructor stores the caller's parameter dictionary and sets
 * default scan settings. The setting buttons write small integer fields, and the scan methods push
 * those fields onto the control just before they acquire. A scan saves files under the
 * DocumentManager folder, records their names in _filenames and keeps preview bitmaps in _images;
 * Accept then uploads each file and reports the result through the shared ClientStatus. Closing
 * runs two FormClosing handlers in order: a confirmation that may cancel, then a teardown that
 * skips itself when cancelled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Management;

namespace DradeRel
{
    public partial class ScanningUpdated : Form
    {
        /// <summary>
        /// Folder that every scan writes into; Accept passes it together with each bare file name
        /// to the upload call.
        /// </summary>
        private string _path;
        /// <summary>
        /// Shared ClientStatus instance; methodStatus and processStatus are rewritten at each stage
        /// so the scan's progress and outcome can be read from outside this form.
        /// </summary>
        private ClientStatus _scanningStatus;
        /// <summary>
        /// Base output path from GetFileName; it has no extension for the photo and card folders,
        /// so their callers add ".jpg" themselves.
        /// </summary>
        private string _outputFileName;
        private bool _isFastScan;
        /// <summary>
        /// Index into _images of the page the navigation buttons treat as current.
        /// </summary>
        private int _imageCounter;
        /// <summary>
        /// Preview bitmaps in scan order; the pager label counts against this list.
        /// </summary>
        private List<Image> _images;
        private List<int> _documentIds;
        /// <summary>
        /// Bare file names, without folder, that btnAccept_Click uploads one by one from _path.
        /// </summary>
        private List<string> _filenames;
        /// <summary>
        /// Folder where convertTwainImageToImage writes and deletes its temporary JPEG.
        /// </summary>
        private string _tempFilePath;
        private string _folderName;
        /// <summary>
        /// Caller-supplied values keyed "param0" to "param12"; the getters below read them with the
        /// indexer, which throws KeyNotFoundException when a key is absent.
        /// </summary>
        private Dictionary<string, string> parameters;
        private ProxySetting _proxySettings;
        private DMServiceWrapper _DMWebService;
        /// <summary>
        /// True only while the left button is held on the preview, so that MouseMove and Paint draw
        /// a selection only during a drag.
        /// </summary>
        private bool _selecting;
        private Rectangle _selection;
        private Image _originalImage;
        /// <summary>
        /// Each getter maps one positional key to its meaning; a missing key throws rather than
        /// returning null, so only a present key whose value is null gets past the null checks in
        /// InitializeVariables.
        /// </summary>
        private string GetServiceBaseURL()
        {
            return parameters["param0"];
        }
        private string GetDeviceInterface()
        {
            return parameters["param12"];
        }
        private string GetResolution()
        {
            return parameters["param11"];
        }
        private string GetColorDepth()
        {
            return parameters["param10"];
        }
        private string GetPageSize()
        {
            return parameters["param9"];
        }
        private string GetScanOption()
        {
            return parameters["param8"];
        }
        private string GetFolderName()
        {
            return parameters["param7"];
        }
        private string GetFileName()
        {
            // With no folder name the result is "", and any later file name built from it lacks a
            // folder.
            if (_folderName != null)
            {
                // The comparison ignores case here, so "Photos" and "photos" both get the
                // extensionless form that callers complete with ".jpg" or "-B.jpg".
                if (_folderName.ToLower() == "photos" || _folderName.ToLower() == "insurancecards")
                {
                    // The stamp is local time to the second, so two calls within the same second
                    // give the same path.
                    return _proxySettings.GetLocalPath() + "\\DocumentManager\\" + DateTime.Now.ToString("yyyyMMddHHmmss");
                }
                else
                {
                    return _proxySettings.GetLocalPath() + "\\DocumentManager\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";
                }
            }
            return "";
        }
        private string GetDocumentId()
        {
            return parameters["param6"];
        }
        private string GetUserId()
        {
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

        /// <summary>
        /// Runs the UTC time string through EnCrypt, so the result is the hex form described there.
        /// </summary>
        private string GetCurrentDateTime()
        {
            return EnCrypt(DateTime.UtcNow.ToString());
        }
        /// <summary>
        /// Each input character is XORed with the character at the same position in a key stream
        /// built from growing prefixes of the fixed key, and each result is written as uppercase
        /// hex. Values of 0xF or less are padded to two digits; values above 0xFF produce more than
        /// two digits. Worked example for "ab": the start length is 1, so the stream is "M" + "Mi"
        /// = "MMi". Then 'a' ^ 'M' is 0x61 ^ 0x4D = 0x2C and 'b' ^ 'M' is 0x62 ^ 0x4D = 0x2F,
        /// giving "2C2F".
        /// </summary>
        public string EnCrypt(string textData)
        {
            Char keyChar;
            Char textChar;
            string keyStream = "";
            string key = "MinoNia";
            string result = "";
            // The key stream appends prefixes of length keyLength, keyLength+1, and so on, wrapping
            // back to length 0 once past the word's length. Starting at 0 covers inputs of three or
            // more characters: for three characters the lengths are 0+1+2 = 3.
            int keyLength = 0;
            // For inputs of one or two characters, starting at 1 makes the stream long enough. For
            // two characters the lengths are 1+2 = 3, and for one character the length is 1.
            // Starting at 0 would leave too few characters for Substring(i, 1).
            if (!(textData.Length > 2))
                keyLength = 1;

            // With the seven-character key, the prefix lengths run 0,1,...,7 and then wrap to 0
            // once keyLength reaches 8.
            for (int i = 0; i < textData.Length; i++)
            {
                keyStream += key.Substring(0, keyLength);
                keyLength++;
                if (keyLength > key.Length)
                    keyLength = 0;
            }
            // Only the first textData.Length characters of the stream are used; the stream is
            // longer than that for every input.
            for (int i = 0; i < textData.Length; i++)
            {
                keyChar = Convert.ToChar(keyStream.Substring(i, 1));
                textChar = Convert.ToChar(textData.Substring(i, 1));
                var xor = keyChar ^ textChar;
                string hex = xor.ToString("X");
                if (hex.Length == 1)
                {
                    hex = "0" + hex;
                }
                result += hex;
            }
            return result;
        }
        /// <summary>
        /// InitializeComponent must run before InitializeVariables, which hides controls and sets
        /// the check box, and parameters must be assigned before it because it reads them. Any
        /// exception is only logged, so the form can still open half set up.
        /// </summary>
        public ScanningUpdated(Dictionary<string, string> parameter)
        {
            try
            {
                _proxySettings = new ProxySetting();
                ClientStatus.UpdateLogs("Scanning Launching", "Proxy setting intialization");
                InitializeComponent();
                axEZTwainX2.BringToFront();
                ClientStatus.UpdateLogs("Scanning Launching", "Components Initialized");
                _scanningStatus = ClientStatus.Instance;
                parameters = parameter;
                // The two handlers run in the order they are added: the confirmation can set
                // e.Cancel, and Form1_FormDispose checks that flag before tearing anything down.
                // Paths that close from code remove only the first handler, so they skip the
                // prompt but still dispose.
                this.FormClosing += new FormClosingEventHandler(Form1_FormClosing);
                this.FormClosing += new FormClosingEventHandler(Form1_FormDispose);
                InitializeVariables();
                // Assigned after InitializeVariables, so nothing called from there may rely on
                // _path yet.
                _path = _proxySettings.GetLocalPath() + "\\DocumentManager\\";
                ClientStatus.UpdateLogs("Scanning Launching", "Variables Initialized");
                _scanningStatus.methodStatus = "Scanner Launched";
                _scanningStatus.processStatus = "Open";
                _DMWebService = new DMServiceWrapper();
                ClientStatus.UpdateLogs("Scanning Launching", "Wrapper Initialized");

            }
            catch (Exception e)
            {
                ClientStatus.UpdateErrorLog("Error in Launching", e.Message);
            }
        }
        #region Preperation
        /// <summary>
        /// Sets the defaults: 100 DPI, color depth 1, single-sided pages, PDF format and scan type
        /// 1, which saves all pages to one file. An exception stops the remaining steps, so Accept
        /// and the control may stay visible and the lists may stay null.
        /// </summary>
        private void InitializeVariables()
        {
            try
            {
                axEZTwainX2.AppTitle = "MinoNia.com";
                axEZTwainX2.LicenseKey = 0;
                ClientStatus.UpdateLogs("Scanning Launching", "TWAIN Settings");
                _folderName = GetFolderName();
                _DocId = 0;
                _tempFilePath = _proxySettings.GetLocalPath() + "\\DocumentManager\\";
                _outputFileName = GetFileName();
                _cmbResolution = 100;
                _cmbColorDepth = 1;
                _pgSides = 1;
                _pgFormat = 1;
                _scanType = 1;
                _isFastScan = true;
                // A null value leaves the check box as the designer set it; any value other than
                // "true", in any case, unchecks it.
                if (GetDeviceInterface() != null)
                {
                    if (GetDeviceInterface().ToLower() == "true")
                        chkDeviceInterface.Checked = true;
                    else
                        chkDeviceInterface.Checked = false;
                }
                ClientStatus.UpdateLogs("Scanning Launching", "Setting Device Interface");
                // Whatever value is supplied, the resolution becomes 100 DPI; param11 is only
                // tested for null.
                if (GetResolution() != null)
                {
                    _cmbResolution = 100;
                }
                if (GetPageSize() != null)
                    ClientStatus.UpdateLogs("Scanning Launching", "Setting Resolution and Feeder Details");
                _imageCounter = 0;
                _images = new List<Image>();
                _filenames = new List<string>();
                _documentIds = new List<int>();
                // Accept takes the Scan button's place only after a scan succeeds (see
                // SetAfterScanningUI); the control itself is never shown.
                btnAccept.Hide();
                axEZTwainX2.Hide();
                ClientStatus.UpdateLogs("Scanning Launching", "Hide Required Buttons");
            }
            catch (Exception e)
            {
                ClientStatus.UpdateErrorLog("Error in Launching", e.Message);
            }
        }
        /// <summary>
        /// DPI that SetResolution sends to the control; the resolution buttons set it to 75, 100,
        /// 150, 200 or 300.
        /// </summary>
        private int _cmbResolution = 1;
        /// <summary>
        /// Passed unchanged to the control's ScanType: 1 from the B/W button, 2 from the colour
        /// button.
        /// </summary>
        private int _cmbColorDepth = 1;
        /// <summary>
        /// 1 for single-sided, 2 for duplex; btnScan_Click turns 2 into the argument 1 for the scan
        /// methods, which enables ScanDuplex.
        /// </summary>
        private int _pgSides = 1;
        /// <summary>
        /// 1 = PDF, 2 = JPEG, 3 = PNG; getExtension and ConstructFileName map any other value to
        /// ".png".
        /// </summary>
        private int _pgFormat = 1;
        /// <summary>
        /// 1 saves all acquired pages into one file (FastScanning); 2 saves one file per page
        /// (FastScanningUpdated).
        /// </summary>
        private int _scanType = 1;
        private int _DocId = 0;
        /// <summary>
        /// Pages acquired so far by the SlowScanning/Afterscan loop; it caps that loop at 30 pages.
        /// </summary>
        private int currentPage = 0;
        private int counter = 0;
        private void Scanning_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// When the driver's own dialog is requested, the form drops TopMost and moves back so it
        /// does not cover other windows while the scan runs.
        /// </summary>
        private void SetScanUI()
        {
            if (chkDeviceInterface.Checked)
            {
                axEZTwainX2.ScanWithUI = true;
                this.SendToBack();
                this.TopMost = false;
            }
            else
            {
                axEZTwainX2.ScanWithUI = false;
            }
        }
        /// <summary>
        /// Index 0 gives 2; every other index, negative ones included, gives 1.
        /// </summary>
        private int GetScanColorForSettings(int index)
        {
            if (index == 0)
                return 2;
            return 1;
        }
        private void SetScanColor()
        {
            // Called after setJpegQuality in every scan path, so the ScanType test there sees the
            // value from before this call.
            axEZTwainX2.ScanType = _cmbColorDepth; 
        }
        /// <summary>
        /// The page-size button names its size by the PaperSize member's name; without one the
        /// scanner takes any size.
        /// </summary>
        private void SetPaperSize()
        {
            EZTwain.PaperSize paperSize;
            // When Text names no PaperSize member, TryParse fails and PS_ANY is used; TryParse
            // also accepts a numeric string, and it is case-sensitive in this overload.
            axEZTwainX2.PaperSize = Enum.TryParse(cmbPageSize.Text, out paperSize) ? paperSize : EZTwain.PaperSize.PS_ANY;
        }
        /// <summary>
        /// Maps list positions 0 to 4 onto the five DPI strings; any other index falls back to
        /// "100".
        /// </summary>
        private string GetDropdownResolution(int index)
        {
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
            return "100";
        }
        /// <summary>
        /// The reverse of GetDropdownResolution. An unknown string gives 0, the 75 DPI position,
        /// and a null param11 throws at the ToString call.
        /// </summary>
        private int SetDropdownResolution()
        {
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
            return 0;
        }
        /// <summary>
        /// Positions -1 to 7 shift up by one, positions 9 to 16 keep their value, and 53 maps to
        /// 18. Any other value, including 8 and 17, gives 2. For example, 3 gives 4, and
        /// GetPageSizeFromDB(4) gives 3 again.
        /// </summary>
        private int SetPageSizeFromDB(int index)
        {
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
            return 2;
        }
        /// <summary>
        /// The inverse of SetPageSizeFromDB for 0 to 16 and 18. Values 0 and 1 both map down (0
        /// gives -1, 1 gives 0), and any unlisted value, such as 17, gives -1.
        /// </summary>
        private int GetPageSizeFromDB(int index)
        {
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
            return -1;
        }
        /// <summary>
        /// A value of zero or less leaves the control's current DPI unchanged.
        /// </summary>
        private void SetResolution()
        {
            if (_cmbResolution > 0)
            {
                axEZTwainX2.ScanDPI = _cmbResolution;
            }
        }
        /// <summary>
        /// Reads ScanDPI, so it must follow SetResolution. Higher DPI gets a lower quality number:
        /// 150 DPI gives 17 and 300 gives 10. Below 75 DPI the quality is left unchanged, and
        /// ScanType 0 overrides everything with 50.
        /// </summary>
        private void setJpegQuality()
        {
            if (axEZTwainX2.ScanDPI >= 300)
                axEZTwainX2.JpegQuality = 10;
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
            if (axEZTwainX2.ScanType == 0)
                axEZTwainX2.JpegQuality = 50;
        }
        #endregion
        #region scannerErrors
        private void Error()
        {
            // Each call adds one more handler, so after two calls every control error shows two
            // message boxes.
            axEZTwainX2.Error += new AxEZTwain._IEZTwainEvents_ErrorEventHandler((s, e) =>
            {
                this.SendToBack();
                this.TopMost = false;
                MessageBox.Show(e.description);
            });
        }
        private void ReportLastError()
        {
        }
        #endregion
        #region ScanButton
        /// <summary>
        /// Disables the settings first so they cannot change once scanning starts. Only the "temp"
        /// folder, in any case, starts a scan: scan type picks one file or one file per page, and
        /// two-sided picks duplex. Other non-null names leave the controls disabled and do nothing
        /// more. A null folder closes the form without the confirmation prompt.
        /// </summary>
        private void btnScan_Click(object sender, EventArgs e)
        {   try
            {
                DisableControls();
                ClientStatus.UpdateLogs("11111", "");
                if (_folderName != null)
                {
                    ClientStatus.UpdateLogs("2222", "");
                    btnScan.Enabled = false;
                    ShowScanningFormOnFront();
                    ClientStatus.UpdateLogs("_folderName", _folderName);
                    if (_folderName.ToLower() == "temp")
                    {
                        ClientStatus.UpdateLogs("Activity in Scanning: In temp flow : _scanType===>  " + _scanType, "");
                        if (_scanType == 1)
                        {
                            if (_pgSides == 1)
                            {
                                ClientStatus.UpdateLogs("Activity in Scanning: In fast scanning for batch scan  _pgSides====> " + _pgSides, "");
                                FastScanning(0);
                            }
                            else
                            {
                                
                                ClientStatus.UpdateLogs("Activity in Scanning: In temp flow", "");
                                FastScanning(1);
                            }
                        }
                        else
                        {
                            if (_pgSides == 1)
                            {
                                ClientStatus.UpdateLogs("Activity in Scanning: In  eachPageInASingleScanning(1);", "");
                                FastScanningUpdated(0);
                            }
                            else
                            {
                                ClientStatus.UpdateLogs("Activity in Scanning: In  eachPageInASingleScanning(0);", "");
                                FastScanningUpdated(1);
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Folder Name provided is not valid. Please close the popup.");
                    this.FormClosing -= new FormClosingEventHandler(Form1_FormClosing);
                    Close();
                }
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Scanning: Scan Click", ex.Message);
            }
        }
        /// <summary>
        /// Raises the form above other windows before acquiring; SetScanUI may lower it again when
        /// the driver's dialog is shown.
        /// </summary>
        private void ShowScanningFormOnFront()
        {
            Activate();
            this.BringToFront();
            TopMost = true;
        }
        /// <summary>
        /// Only the upper bound is checked, so a negative index, such as Count - 1 on an empty
        /// list, throws. The label is 1-based: index 0 of 3 images shows "1 / 3".
        /// </summary>
        private void ShowScannedDocument(int counter)
        {
            if (counter < _images.Count)
            {
                pcResult.Image = _images[counter];
                lblPages.Text = (counter + 1) + " / " + _images.Count;
            }
        }
        /// <summary>
        /// Accept and Scan share one position, so hiding Scan and showing Accept swaps the
        /// bottom-right button.
        /// </summary>
        private void SetAfterScanningUI()
        {
            btnAccept.Show();
            btnCancel.Show();
            btnScan.Hide();
            btnDevice.Hide();
        }
        private void SingleScanning()
        {
            try
            {
                // An open device is closed first so that the acquire below starts from a closed
                // session.
                if (axEZTwainX2.IsDeviceOpen)
                {
                    axEZTwainX2.CloseDevice();
                }
                // This test is case-sensitive, unlike GetFileName. The card path saves image 0 as
                // the front file and image 1 as the "-B" back file, then reloads both from disk
                // for the preview; it expects at least two images.
                if (_folderName == "insurancecards")
                {
                    _scanningStatus.methodStatus = "Insurance Card Scanning in Progress";

                    SetScanUI();
                    if (axEZTwainX2.AcquireMultipage())
                    {
                        axEZTwainX2.SelectImage(0);
                        axEZTwainX2.SavePageToFile(_outputFileName + ".jpg");
                        axEZTwainX2.SelectImage(1);
                        axEZTwainX2.SavePageToFile(_outputFileName + "-B.jpg");
                        _images.Add(ConvertBytesToImage(ReadFileFromSystem(_outputFileName + ".jpg")));
                        _images.Add(ConvertBytesToImage(ReadFileFromSystem(_outputFileName + "-B.jpg")));
                        ShowScannedDocument(_images.Count - 1);
                        SetAfterScanningUI();
                    }
                }
                else
                {

                    SetResolution();
                    setJpegQuality();
                    SetScanColor();
                    SetScanUI();
                    // Feeder and duplex are both switched off, so this path takes one single-sided
                    // image.
                    axEZTwainX2.ScanFeeder = 0;
                    _scanningStatus.methodStatus = "Photo Scanning in Progress";
                    SetPaperSize();
                    axEZTwainX2.ScanDuplex = 0;
                    if (axEZTwainX2.AcquireSingleImage())
                    {
                        axEZTwainX2.Images[0].WriteToFile(_outputFileName + ".jpg");
                        _images.Add(convertTwainImageToImage(axEZTwainX2.Images[0]));
                        ShowScannedDocument(_images.Count - 1);
                        // Attaches the drag-selection handlers; each successful scan through this
                        // path adds another set.
                        BindEvents();
                        SetAfterScanningUI();
                    }
                }
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in SingleScanning", ex.Message);
            }
        }
        /// <summary>
        /// The stream and the decoded image are disposed once a copy is made; the copy needs
        /// neither.
        /// </summary>
        private Image ConvertBytesToImage(byte[] byteArrayIn)
        {
            using (var ms = new MemoryStream(byteArrayIn))
            using (Image returnImage = Image.FromStream(ms))
            {
                return new Bitmap(returnImage);
            }
        }
        /// <summary>
        /// Resets the preview to the first acquired image, rescaled to the picture box.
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
        private void BindEvents()
        {
            pcResult.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pcOriginal_MouseDown);
            pcResult.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pcOriginal_MouseUp);
            pcResult.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pcOriginal_MouseMove);
            pcResult.Paint += new System.Windows.Forms.PaintEventHandler(pcOriginal_Paint);
            pcResult.Cursor = Cursors.Cross;
        }

        private void pcOriginal_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _selecting = true;
                _selection.X = e.X;
                _selection.Y = e.Y;
                // Starts a zero-size selection at the press point; MouseMove then grows it.
                _selection = new Rectangle(new Point(e.X, e.Y), new Size());
            }
        }
        private void pcOriginal_MouseMove(object sender, MouseEventArgs e)
        {
            if (_selecting)
            {
                // Width and height turn negative when the drag goes left or up; Paint normalises
                // them.
                _selection.Width = e.X - _selection.X;
                _selection.Height = e.Y - _selection.Y;
                // Refresh repaints at once, so the dashed rectangle follows the cursor while
                // dragging.
                pcResult.Refresh();
            }
        }
        private void pcOriginal_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (_selecting == true)
                {
                    try
                    {
                        // Ending the drag makes Paint draw nothing, so the rectangle disappears at
                        // the next repaint.
                        _selecting = false;
                    }
                    catch (Exception)
                    {
                        this.SendToBack();
                        this.TopMost = false;
                        MessageBox.Show("Please select inside the rectangle");
                        pcResult.Invalidate();
                        _selecting = false;
                        pcResult.Refresh();
                    }
                }
            }
        }
        private void pcOriginal_Paint(object sender, PaintEventArgs e)
        {
            if (_selecting)
            {
                Pen pen = new Pen(Color.Gray);
                pen.Width = 3.0F;
                pen.DashCap = System.Drawing.Drawing2D.DashCap.Round;
                pen.DashPattern = new float[] { 4.0F, 2.0F, 4.0F, 2.0F };
                // Works on a copy, so normalising does not change the stored selection. Example: X
                // = 100 and Width = -30 become X = 70 and Width = 30, because (-30 * -2) + -30 =
                // 30.
                Rectangle r = _selection;
                if (r.Width < 0)
                {
                    r.X = r.X + r.Width;
                    r.Width = (r.Width * -2) + r.Width;
                }
                if (r.Height < 0)
                {
                    r.Y = r.Y + r.Height;
                    r.Height = (r.Height * -2) + r.Height;
                }
                e.Graphics.DrawRectangle(pen, r);
                pen.Dispose();
            }
        }
        /// <summary>
        /// Writes every acquired page into one file named by a second-level timestamp plus the
        /// chosen extension. Only the bare name goes into _filenames, because the upload takes the
        /// folder separately. An argument of 0 does not reset ScanDuplex, so a value set earlier in
        /// the same session carries over. A cancelled or failed acquire closes the form without the
        /// prompt.
        /// </summary>
        private void FastScanning(int a)
        {
            try
            {
                SetResolution();
                setJpegQuality();
                SetScanColor();
                SetPaperSize();
                SetScanUI();
                _scanningStatus.methodStatus = "Fast Scanning in progress";
                if (a == 1)
                {
                    axEZTwainX2.ScanDuplex = 1;
                }
                if (axEZTwainX2.AcquireMultipage())
                {
                    string temp = Path.Combine(_proxySettings.GetLocalPath(), "DocumentManager", DateTime.Now.ToString("yyyyMMddHHmmss") + getExtension());
                    // Saves pages 0 through PageCount in one call, so a PDF holds all pages in one
                    // document.
                    axEZTwainX2.SavePagesToFile(0, axEZTwainX2.PageCount, temp);
                    string filename = Path.GetFileName(temp);
                    _filenames.Add(filename);
                    temp = _proxySettings.GetLocalPath() + "\\DocumentManager\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + getExtension();
                    AddImagesForFastScan();
                    SetAfterScanningUI();
                    _scanningStatus.methodStatus = "Document scanned but not uploaded";
                    ShowScannedDocument(0);
                }
                else
                {
                    this.SendToBack();
                    this.TopMost = false;
                    _scanningStatus.methodStatus = "Scanning Cancelled";
                    MessageBox.Show("Scanning is Cancelled");
                    this.FormClosing -= new FormClosingEventHandler(Form1_FormClosing);
                    Close();
                }
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in FastScanning", ex.Message);
            }
        }
        /// <summary>
        /// Like FastScanning, but each image gets its own file, with the index added after the
        /// timestamp: with PDF selected, the names end in "0.pdf", "1.pdf" and so on. Those indexes
        /// keep the names distinct even within the same second.
        /// </summary>
        private void FastScanningUpdated(int a)
        {
            try
            {
                SetResolution();
                setJpegQuality();
                SetScanColor();
                SetPaperSize();
                SetScanUI();
                _scanningStatus.methodStatus = "Fast Scanning in progress";
                if (a == 1)
                {
                    axEZTwainX2.ScanDuplex = 1;
                }
                if (axEZTwainX2.AcquireMultipage())
                {
                    for (int j = 0; j < axEZTwainX2.ImageCount; j++) 
                    {
                        string temp = Path.Combine(_proxySettings.GetLocalPath(), "DocumentManager", DateTime.Now.ToString("yyyyMMddHHmmss") + j + getExtension());
                        // SavePageToFile writes the selected image, so the selection must come
                        // before each save.
                        axEZTwainX2.SelectImage(j);
                        axEZTwainX2.SavePageToFile(temp);
                        string filename = Path.GetFileName(temp);
                        _filenames.Add(filename);
                        temp = _proxySettings.GetLocalPath() + "\\DocumentManager\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + getExtension();
                    }
                    AddImagesForFastScan();
                    SetAfterScanningUI();
                    _scanningStatus.methodStatus = "Document scanned but not uploaded";
                    ShowScannedDocument(0);
                }
                else
                {
                    this.SendToBack();
                    this.TopMost = false;
                    _scanningStatus.methodStatus = "Scanning Cancelled";
                    MessageBox.Show("Scanning is Cancelled");
                    this.FormClosing -= new FormClosingEventHandler(Form1_FormClosing);
                    Close();
                }
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in FastScanning", ex.Message);
            }
        }
        /// <summary>
        /// Appends previews, so pages from earlier scans in the same session stay in the list.
        /// </summary>
        private void AddImagesForFastScan()
        {
            for (int i = 0; i < axEZTwainX2.ImageCount; i++)
            {
                _images.Add(convertTwainImageToImage(axEZTwainX2.Images[i]));
            }
        }
        /// <summary>
        /// Goes through a temporary JPEG on disk because the control writes images to files. The
        /// result is stretched to the picture box's current size, so the aspect ratio is not kept.
        /// Two conversions running at once would share the same temp file name.
        /// </summary>
        private Image convertTwainImageToImage(EZTwain.Image twainimage)
        {
            twainimage.WriteToFile(_tempFilePath + "\\temp.jpeg");
            FileInfo fi = new FileInfo(_tempFilePath + "\\temp.jpeg");
            byte[] docBytes = new byte[fi.Length];
            using (FileStream fs = fi.OpenRead())
            {
                fs.Read(docBytes, 0, docBytes.Length);
            }
            // The bytes are already in memory, so the temp file can be deleted before decoding.
            fi.Delete();
            System.IO.MemoryStream mStream = new System.IO.MemoryStream(docBytes, 0, docBytes.Length);
            // Write leaves the position at the end of the stream, so it is reset to 0 before
            // FromStream reads.
            mStream.Write(docBytes, 0, docBytes.Length);
            mStream.Position = 0;
            Bitmap bmp;
            using (System.Drawing.Image decoded = System.Drawing.Image.FromStream(mStream, true))
                bmp = new Bitmap(decoded, new Size(pcResult.Width, pcResult.Height));
            return bmp;
        }
        /// <summary>
        /// Same mapping as ConstructFileName: 1 gives .pdf, 2 gives .jpg, anything else gives .png.
        /// </summary>
        private string getExtension()
        {
            if (_pgFormat == 1)
            {
                return ".pdf";
            }
            else if (_pgFormat == 2)
            {
                return ".jpg";
            }
            return ".png";
        }
        /// <summary>
        /// Saves each acquired page as ScannedPage plus its index, and counts pages in counter
        /// starting from 1. It fills neither _images nor _filenames, so the preview only changes if
        /// earlier scans left images, and Accept uploads nothing from this path.
        /// </summary>
        private void ScanAndSaveMultipleImages(int duplex)
        {
            try
            {
                ClientStatus.UpdateLogs("try 1111111", "");
                ClientStatus.UpdateLogs("try 222222", "");
                counter = 1;
                ClientStatus.UpdateLogs("try 111133333111", "");
                if (axEZTwainX2.AcquireMultipage())
                {
                    ClientStatus.UpdateLogs("try 111133333111", "");
                    for(int i = 0; i < axEZTwainX2.ImageCount; i++)
                    {
                        ClientStatus.UpdateLogs("try 111133333111", "");
                        axEZTwainX2.SelectImage(i);            
                        string tempFileName = ConstructFileName(i);
                        // ConstructFileName already adds _path; when that path is rooted,
                        // Path.Combine returns it unchanged.
                        axEZTwainX2.SavePageToFile(Path.Combine(_path, tempFileName));
                        ClientStatus.UpdateLogs("try 111133333111", "");
                        counter++;
                    }
                    SetAfterScanningUI();
                    _scanningStatus.methodStatus = "Document scanned but not uploaded";
                    ShowScannedDocument(0);
                }
                else
                {
                    this.SendToBack();
                    this.TopMost = false;
                    _scanningStatus.methodStatus = "Scanning Cancelled";
                    MessageBox.Show("Scanning is Cancelled");
                    this.FormClosing -= new FormClosingEventHandler(Form1_FormClosing);
                    Close();
                }
                // Also runs after the cancel branch, replacing the "Scanning Cancelled" status.
                _scanningStatus.methodStatus = "Scanning Completed";
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in FastScanning", ex.Message);
            }
        }
        private void SaveScannedPages()
        {
            for (int i = 0; i < axEZTwainX2.ImageCount; i++)
            {
                axEZTwainX2.SelectImage(i);
                string tempFileName = ConstructFileName(i);
                axEZTwainX2.SavePageToFile(Path.Combine(_path, tempFileName));
            }
        }
        /// <summary>
        /// Example: i = 2 with JPEG selected gives _path + "ScannedPage2.jpg". The names restart at
        /// 0 on every scan, so a later scan overwrites earlier files.
        /// </summary>
        private string ConstructFileName(int i)
        {
            if (_pgFormat == 1)
            {
                return (_path + "ScannedPage" + i + ".pdf");
            }
            else if (_pgFormat == 2)
            {
                return (_path + "ScannedPage" + i + ".jpg");
            }
            return (_path + "ScannedPage" + i + ".png");
        }
        /// <summary>
        /// Keeps what the page-by-page loop already scanned if at least one page was taken;
        /// otherwise reports cancellation and closes without the prompt.
        /// </summary>
        private void HandleScanCancellation()
        {
            if (currentPage > 0)
            {
                _scanningStatus.methodStatus = "Documents Scanned but not uploaded";
                SetAfterScanningUI();
            }
            else
            {
                this.SendToBack();
                this.TopMost = false;
                _scanningStatus.methodStatus = "Scanning Cancelled";
                MessageBox.Show("Scanning is Cancelled");
                this.FormClosing -= new FormClosingEventHandler(Form1_FormClosing);
                Close();
            }
        }
        /// <summary>
        /// The parameter hides the currentPage field. Every image held by the control is written to
        /// a timestamped PDF and added to the preview, and the preview shows the last one. The loop
        /// then continues: with a loaded feeder and ScanFeeder 1, or with no feeder, it scans again
        /// automatically; with a loaded feeder and ScanFeeder 0, it asks the user first. Each
        /// repeat nests another SlowScanning/Afterscan call, and after 30 pages (currentPage
        /// reaching 30) it stops and offers Accept.
        /// </summary>
        private void Afterscan(int currentPage)
        {
            string tempPath = _outputFileName;
            for (int i = 0; i < axEZTwainX2.Images.Count; i++)
            {
                // The index keeps names distinct within the same second; across loop rounds, names
                // from the same second can repeat and overwrite earlier files.
                tempPath = _proxySettings.GetLocalPath() + "\\DocumentManager\\" + DateTime.Now.ToString("yyyyMMddHHmmss") + i + ".pdf";
                axEZTwainX2.Images[i].WriteToFile(tempPath);
                _images.Add(convertTwainImageToImage(axEZTwainX2.Images[i]));
            }
            ShowScannedDocument(_images.Count - 1);
            if (axEZTwainX2.IsFeederLoaded())
            {
                if (axEZTwainX2.ScanFeeder == 1)
                {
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
                        Activate();
                        this.SendToBack();
                        this.TopMost = false;
                        DialogResult dialogResult = MessageBox.Show("Do you want to scan another page into the the current document? \n\n Make sure a page is present in the feeder before clicking Yes.", "Warning", MessageBoxButtons.YesNo);
                        if (dialogResult == DialogResult.Yes)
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
                    SlowScanning();
                }
                else
                {
                    SetAfterScanningUI();
                }
            }
        }
        /// <summary>
        /// Applies the settings and acquires one image from the feeder. Success increments
        /// currentPage and hands off to Afterscan, which may call back here. A failure or cancel
        /// keeps the pages scanned so far, or closes the form when there are none; this is the same
        /// logic as HandleScanCancellation.
        /// </summary>
        private void SlowScanning()
        {
            _scanningStatus.methodStatus = "Slow Scanning in Progress";
            SetResolution();
            setJpegQuality();
            SetScanColor();
            SetPaperSize();
            SetScanUI();
            axEZTwainX2.ScanFeeder = 1;
            // Each page is saved to its own file rather than appended to an existing one.
            axEZTwainX2.AppendToExistingFiles = false;
            if (axEZTwainX2.AcquireSingleImage())
            {
                currentPage++;
                Afterscan(currentPage);
            }
            else
            {
                if (currentPage > 0)
                {
                    _scanningStatus.methodStatus = "Documents Scanned but not uploaded";
                    SetAfterScanningUI();
                }
                else
                {
                    this.SendToBack();
                    this.TopMost = false;
                    _scanningStatus.methodStatus = "Scanning Cancelled";
                    MessageBox.Show("Scanning is Cancelled");
                    this.FormClosing -= new FormClosingEventHandler(Form1_FormClosing);
                    Close();
                }
            }
        }
        #endregion
        #region Cancel
        /// <summary>
        /// The confirmation handler stays subscribed here, and Close() called from code reports
        /// CloseReason.UserClosing, so the user is asked before the form closes.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion
        #region closingreleasing
        /// <summary>
        /// Runs after Form1_FormClosing and does nothing if that handler cancelled the close. It
        /// marks the process Closed, clears the lists and parameters, releases the control's images
        /// and then disposes and nulls the controls. Any code that later touches these fields gets
        /// a NullReferenceException.
        /// </summary>
        private void Form1_FormDispose(object sender, FormClosingEventArgs e)
        {
            try
            {
                ClientStatus.UpdateLogs("Activity in Form1_FormDispose", "Disposing Scanning Form");
                if (e.Cancel)
                {
                    return;
                }
                _scanningStatus.processStatus = "Closed";
                _images.Clear();
                _images = null;
                parameters.Clear();
                cmbPageSize.Dispose();
                cmbPageSize = null;
                cmbColorDepthBW.Dispose();
                cmbColorDepthBW = null;
                cmbResolution75.Dispose();
                cmbResolution75 = null;
                chkDeviceInterface.Dispose();
                chkDeviceInterface = null;
                axEZTwainX2.Images.RemoveAll();
                axEZTwainX2.Clear();
                axEZTwainX2.Dispose();
                axEZTwainX2 = null;
                pcResult.Dispose();
                pcResult = null;
                panel1.Dispose();
                panel1 = null;
                topPanel.Dispose();
                topPanel = null;
                btnScan.Dispose();
                btnScan = null;
                btnCancel.Dispose();
                btnCancel = null;
                btnDevice.Dispose();
                btnDevice = null;
                btnAccept.Dispose();
                btnAccept = null;
                lblPages.Dispose();
                lblPages = null;
                btnprev.Dispose();
                btnprev = null;
                btnnext.Dispose();
                btnnext = null;
                btnFirst.Dispose();
                btnFirst = null;
                btnLast.Dispose();
                btnLast = null;
                Dispose(true);
                ClientStatus.UpdateLogs("Activity in Form1_FormDispose", "Disposed Scanning Form");
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in Form1_FormDispose", ex.Message);
            }
        }
        /// <summary>
        /// Only closes started by the user or by Close() prompt; other reasons, such as application
        /// exit, close without asking. On Yes, the output file is deleted, and for the photo and
        /// card folders ".jpg" is added to the field first, because GetFileName left it without an
        /// extension. The folder test is case-sensitive.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    this.SendToBack();
                    this.TopMost = false;
                    DialogResult dialogResult = MessageBox.Show("Are you sure you want to close?", "Warning", MessageBoxButtons.YesNo);
                    if (dialogResult == DialogResult.Yes)
                    {
                        _scanningStatus.methodStatus = "Scanning Cancelled";
                        if (_folderName == "insurancecards" || _folderName == "photos")
                            _outputFileName += ".jpg";
                        if (File.Exists(_outputFileName))
                        {
                            File.Delete(_outputFileName);
                        }
                        e.Cancel = false;
                    }
                    else if (dialogResult == DialogResult.No)
                    {
                        // Cancelling also makes Form1_FormDispose return early, so the form stays
                        // fully usable.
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
        #endregion
        #region activityButtons
        private void btnDevice_Click(object sender, EventArgs e)
        {
            // Opens the system TWAIN source chooser; the chosen device is used by later acquires.
            axEZTwainX2.ChooseSystemTwainDevice();
        }
        /// <summary>
        /// First, Last, Previous and Next all move _imageCounter and show that index. Scan methods
        /// that show the last page leave the counter unchanged, so Next and Previous start from the
        /// counter's stored value.
        /// </summary>
        private void btnFirst_Click(object sender, EventArgs e)
        {
            if (_images.Count > 0)
            {
                _imageCounter = 0;
                ShowScannedDocument(0);
            }
        }
        private void btnLast_Click(object sender, EventArgs e)
        {
            if (_images.Count > 0)
            {
                _imageCounter = _images.Count - 1;
                ShowScannedDocument(_images.Count - 1);
            }
        }
        private void btnprev_Click(object sender, EventArgs e)
        {
            // Example: counter 2 with three images shows index 1 and the label "2 / 3". At counter
            // 0, nothing happens.
            if ((_imageCounter - 1) >= 0 && _images.Count > (_imageCounter - 1))
            {
                _imageCounter--;
                ShowScannedDocument(_imageCounter);
            } 
        }
        private void btnnext_Click(object sender, EventArgs e)
        {
            if ((_imageCounter + 1) < _images.Count)
            {
                _imageCounter++;
                ShowScannedDocument(_imageCounter);
            }
        }
        private void btnAccept_Click(object sender, EventArgs e)
        {
            try
            {
                string response = "";
                // Disabled at once so a second click cannot upload the same files again.
                btnAccept.Enabled = false;
                ClientStatus.UpdateLogs("Activity in Scanning: Accept Click", "Button Accept Started");
                if (_folderName != null)
                {
                    if (_folderName.ToLower() == "temp")
                    {
                        try
                        {
                            ClientStatus.UpdateLogs("_filenames.Count------" + _filenames.Count, "");
                            // Each upload returns an id, and the response collects "id,name|"
                            // pairs: ids 5 and 6 for a.pdf and b.pdf give "5,a.pdf|6,b.pdf|" and
                            // the status "Uploading Complete|5,a.pdf|6,b.pdf||". An exception
                            // stops the remaining uploads, and its message replaces the status, so
                            // earlier ids are not reported.
                            for (int i = 0; i < _filenames.Count; i++)
                            {
                                ClientStatus.UpdateLogs("Uploading File to Server", "");
                                _scanningStatus.methodStatus = "Uploading File to Server";
                                int id = _DMWebService.UploadFileInformation(GetServerName(), GetDBName(), GetPracticeId(), 
                                    GetUserId(), GetServiceBaseURL(),GetImageDBName(), _path, _filenames[i], _folderName);
                                response += id + "," + _filenames[i] + "|";
                                ClientStatus.UpdateLogs("Uploading Complete", "");
                            }
                            _scanningStatus.methodStatus = "Uploading Complete|" + response + "|";
                            ClientStatus.UpdateErrorLog("St--------", response + "----------" + _scanningStatus.methodStatus);
                        }
                        catch (Exception ex)
                        {
                            _scanningStatus.methodStatus = "Error in Uploading: " + ex.Message;
                            ClientStatus.UpdateErrorLog("Error in Uploading", ex.Message);
                        }
                        // The form closes without the prompt whether the upload succeeded or
                        // failed.
                        this.FormClosing -= new FormClosingEventHandler(Form1_FormClosing);
                        Close();
                        ClientStatus.UpdateLogs("Activity in Scanning: Accept Click", "Button Accepted");
                    }
                }
                else
                {
                    ClientStatus.UpdateErrorLog("Error in Scanning: Accept Click", "Provided folder name is not valid");
                    this.FormClosing -= new FormClosingEventHandler(Form1_FormClosing);
                    Close();
                }
            }
            catch (Exception ex)
            {
                ClientStatus.UpdateErrorLog("Error in btnAccept_Click", ex.Message);
            }
        }
        #endregion
        /// <summary>
        /// File.ReadAllBytes throws if the file is missing; SingleScanning relies on its own saves
        /// just before reading.
        /// </summary>
        public byte[] ReadFileFromSystem(string fileName)
        {
            var content = File.ReadAllBytes(fileName);
            return content;
        }
        #region scannerUI
        private void cmbResolution75_Click(object sender, EventArgs e)
        {
            SetScanResolution(75);
        }
        private void cmbResolution100_Click(object sender, EventArgs e)
        {
            SetScanResolution(100);
        }
        private void cmbResolution150_Click(object sender, EventArgs e)
        {
            SetScanResolution(150);
        }
        private void cmbResolution200_Click(object sender, EventArgs e)
        {
            SetScanResolution(200);
        }
        private void cmbResolution300_Click(object sender, EventArgs e)
        {
            SetScanResolution(300);
        }
        /// <summary>
        /// Each setting group resets all its buttons to the unselected image first and then marks
        /// the chosen one. An unknown value leaves every button unselected and keeps the previous
        /// DPI. The new value only reaches the scanner at the next scan, through SetResolution.
        /// </summary>
        private void SetScanResolution(int resolution)
        {
            // Set the backcolor of clicked button to white
            ResetButtonColors();
            switch (resolution)
            {
                case 75:
                    cmbResolution75.BackColor = System.Drawing.Color.White;
                    _cmbResolution = 75;
                    cmbResolution75.BackgroundImage = global::DradeRel.Properties.Resources.Component_75;
                    break;
                case 100:
                    cmbResolution100.BackColor = System.Drawing.Color.White;
                    _cmbResolution = 100;
                    cmbResolution100.BackgroundImage = global::DradeRel.Properties.Resources.Component_100;
                    break;
                case 150:
                    cmbResolution150.BackColor = System.Drawing.Color.White;
                    _cmbResolution = 150;
                    cmbResolution150.BackgroundImage = global::DradeRel.Properties.Resources.Component_150;
                    break;
                case 200:
                    cmbResolution200.BackColor = System.Drawing.Color.White;
                    _cmbResolution = 200;
                    cmbResolution200.BackgroundImage = global::DradeRel.Properties.Resources.Component_200;
                    break;
                case 300:
                    cmbResolution300.BackColor = System.Drawing.Color.White;
                    _cmbResolution = 300;
                    cmbResolution300.BackgroundImage = global::DradeRel.Properties.Resources.Component_300;
                    break;
                default:
                    break;
            }
        }
        private void ResetButtonColors()
        {
            cmbResolution75.BackgroundImage = global::DradeRel.Properties.Resources.cmbResolution75;
            cmbResolution100.BackgroundImage = global::DradeRel.Properties.Resources._100_res;
            cmbResolution150.BackgroundImage = global::DradeRel.Properties.Resources._150_res;
            cmbResolution200.BackgroundImage = global::DradeRel.Properties.Resources._200_res;
            cmbResolution300.BackgroundImage = global::DradeRel.Properties.Resources._300_res;
            cmbResolution75.BackColor = System.Drawing.SystemColors.Control;
            cmbResolution100.BackColor = System.Drawing.SystemColors.Control;
            cmbResolution150.BackColor = System.Drawing.SystemColors.Control;
            cmbResolution200.BackColor = System.Drawing.SystemColors.Control;
            cmbResolution300.BackColor = System.Drawing.SystemColors.Control;
        }
        private void cmbColorDepthBW_Click(object sender, EventArgs e)
        {
            SetColorDepth(1);
        }
        private void cmbColorDepthColor_Click(object sender, EventArgs e)
        {
            SetColorDepth(2);
        }
        /// <summary>
        /// The number chosen here goes unchanged to the control's ScanType through SetScanColor: 1
        /// from B/W, 2 from colour.
        /// </summary>
        private void SetColorDepth(int color)
        {
            // Set the backcolor of clicked button
            ResetButtonColorsColorDepth();
            switch (color)
            {
                case 1:
                    cmbColorDepthBW.BackColor = System.Drawing.Color.White;
                    _cmbColorDepth = 1;
                    cmbColorDepthBW.BackgroundImage = global::DradeRel.Properties.Resources.Component_BW;
                    break;
                case 2:
                    cmbColorDepthColor.BackColor = System.Drawing.Color.White;
                    _cmbColorDepth = 2;
                    cmbColorDepthColor.BackgroundImage = global::DradeRel.Properties.Resources.Component_color;
                    break;
                default:
                    break;
            }

        }
        private void ResetButtonColorsColorDepth()
        {
            cmbColorDepthBW.BackgroundImage = global::DradeRel.Properties.Resources.cmbColorDepthBW;
            cmbColorDepthColor.BackgroundImage = global::DradeRel.Properties.Resources.cmbColorDepthColor;
            cmbColorDepthBW.BackColor = System.Drawing.SystemColors.Control;
            cmbColorDepthColor.BackColor = System.Drawing.SystemColors.Control;
        }
        private void pgSideSingle_Click(object sender, EventArgs e)
        {
            SetPageSide(1);
        }
        private void pgSideDouble_Click(object sender, EventArgs e)
        {
            SetPageSide(2);
        }
        /// <summary>
        /// Value 2 makes btnScan_Click pass 1 to the scan methods, which sets ScanDuplex.
        /// </summary>
        private void SetPageSide(int side)
        {
            // Set the backcolor of clicked button
            ResetButtonColorsPageSides();
            switch (side)
            {
                case 1:
                    pgSideSingle.BackColor = System.Drawing.Color.White;
                    _pgSides = 1;
                    pgSideSingle.BackgroundImage = global::DradeRel.Properties.Resources.Component_single;
                    break;
                case 2:
                    pgSideDouble.BackColor = System.Drawing.Color.White;
                    _pgSides = 2;
                    pgSideDouble.BackgroundImage = global::DradeRel.Properties.Resources.Component_double;
                    break;
                default:
                    break;
            }
        }
        private void ResetButtonColorsPageSides()
        {
            pgSideSingle.BackgroundImage = global::DradeRel.Properties.Resources.pgSideSingle;
            pgSideDouble.BackgroundImage = global::DradeRel.Properties.Resources.pgSideDouble;
            pgSideSingle.BackColor = System.Drawing.SystemColors.Control;
            pgSideDouble.BackColor = System.Drawing.SystemColors.Control;
        }
        private void pdfFormat_Click(object sender, EventArgs e)
        {
            SetPageFormat(1);
        }
        private void jpegFormat_Click(object sender, EventArgs e)
        {
            SetPageFormat(2);
        }
        private void pngFormat_Click(object sender, EventArgs e)
        {
            SetPageFormat(3);
        }
        /// <summary>
        /// Each choice also rebuilds _outputFileName with a new timestamp. JPEG and PNG also switch
        /// to one file per page through SetScanType(2). This cannot loop: SetScanType(2) never
        /// calls back here, and SetPageFormat(1) never calls SetScanType.
        /// </summary>
        private void SetPageFormat(int format)
        {
            // Set the backcolor of clicked button
            ResetButtonColorsFormat();
            switch (format)
            {
                case 1:
                    pdfFormat.BackColor = System.Drawing.Color.White;
                    _pgFormat = 1;
                    pdfFormat.BackgroundImage = global::DradeRel.Properties.Resources.Component_pdf;
                    _outputFileName = GetFileName();
                    break;
                case 2:
                    jpegFormat.BackColor = System.Drawing.Color.White;
                    _pgFormat = 2;
                    jpegFormat.BackgroundImage = global::DradeRel.Properties.Resources.Component_jpeg;
                    _outputFileName = GetFileName();
                    SetScanType(2);
                    break;
                case 3:
                    pngFormat.BackColor = System.Drawing.Color.White;
                    _pgFormat = 3;
                    pngFormat.BackgroundImage = global::DradeRel.Properties.Resources.Component_png;
                    _outputFileName = GetFileName();
                    SetScanType(2);
                    break;
                default:
                    break;
            }

        }
        private void ResetButtonColorsFormat()
        {
            pdfFormat.BackgroundImage = global::DradeRel.Properties.Resources.pdfFormat;
            jpegFormat.BackgroundImage = global::DradeRel.Properties.Resources.jpegFormat;
            pngFormat.BackgroundImage = global::DradeRel.Properties.Resources.pngFormat;
            pdfFormat.BackColor = System.Drawing.SystemColors.Control;
            jpegFormat.BackColor = System.Drawing.SystemColors.Control;
            pngFormat.BackColor = System.Drawing.SystemColors.Control;
        }
        private void singlePageScan_Click(object sender, EventArgs e)
        {
            SetScanType(1);
        }
        private void multiplePageScan_Click(object sender, EventArgs e)
        {
            SetScanType(2);
        }
        /// <summary>
        /// Choosing scan type 1 forces PDF through SetPageFormat(1), so picking one file for all
        /// pages always produces a PDF.
        /// </summary>
        private void SetScanType(int type)
        {
            // Set the backcolor of clicked button
            ResetButtonColorsScanType();
            switch (type)
            {
                case 1:
                    singlePageScan.BackColor = System.Drawing.Color.White;
                    _scanType = 1;
                    singlePageScan.BackgroundImage = global::DradeRel.Properties.Resources.Component_all_in_one;
                    SetPageFormat(1);
                    break;
                case 2:
                    multiplePageScan.BackColor = System.Drawing.Color.White;
                    _scanType = 2;
                    multiplePageScan.BackgroundImage = global::DradeRel.Properties.Resources.Component_in_single;
                    break;
                default:
                    break;
            }

        }
        private void ResetButtonColorsScanType()
        {
            singlePageScan.BackgroundImage = global::DradeRel.Properties.Resources.singlePageScan;
            multiplePageScan.BackgroundImage = global::DradeRel.Properties.Resources.multiplePageScan;
            singlePageScan.BackColor = System.Drawing.SystemColors.Control;
            multiplePageScan.BackColor = System.Drawing.SystemColors.Control;
        }
        /// <summary>
        /// Freezes every scan setting and the device controls once scanning starts; the navigation,
        /// Scan, Accept and Cancel buttons are not touched here.
        /// </summary>
        private void DisableControls()
        {
            cmbResolution75.Enabled = false;
            cmbResolution100.Enabled = false;
            cmbResolution150.Enabled = false;
            cmbResolution200.Enabled = false;
            cmbResolution300.Enabled = false;
            cmbColorDepthBW.Enabled = false;
            cmbColorDepthColor.Enabled = false;
            pgSideSingle.Enabled = false;
            pgSideDouble.Enabled = false;
            pdfFormat.Enabled = false;
            jpegFormat.Enabled = false;
            pngFormat.Enabled = false;
            singlePageScan.Enabled = false;
            multiplePageScan.Enabled = false;
            btnDevice.Enabled = false;
            chkDeviceInterface.Enabled = false;
        }
        #endregion
    }
}
