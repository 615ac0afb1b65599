/*
 * Prints an HTML page fetched from a callback URL through a TX Text Control editor, then closes
 * itself. The constructor turns a parameter dictionary into a PrintingInformationDto holding
 * margins, orientation, copy count, printer name and the callback URL. Loading the form runs
 * GetHtmlDataFromURL. That method downloads the HTML, loads it into the editor, sets margins and
 * page size from the printer's default paper, and prints once per specimen. The form closes itself
 * during Load whether printing succeeded or not.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TXTextControl;
using System.Net;
using System.IO;
using System.Drawing.Printing;
namespace DradeRel
{
    public partial class PrintingForm : Form
    {
        /// <summary>
        /// Filled by the constructor and read by GetHtmlDataFromURL.
        /// </summary>
        public PrintingInformationDto printDto;
        public PrintingForm(Dictionary<string, string> parameter)
        {
            printDto = new PrintingInformationDto();
            // The keys vtop, vbottom, vleft, vright, callbackurl, bOrientation and printer are
            // required; a missing one throws KeyNotFoundException. The numbers are parsed with the
            // current culture.
            printDto.MarginTop = Convert.ToDecimal(parameter["vtop"]);
            printDto.MarginBottom = Convert.ToDecimal(parameter["vbottom"]);
            printDto.MarginLeft = Convert.ToDecimal(parameter["vleft"]);
            printDto.MarginRight = Convert.ToDecimal(parameter["vright"]);
            printDto.callBackURL = parameter["callbackurl"];
            // Removes any embedded "&callbackurl=" fragment and every occurrence of "undefined".
            printDto.callBackURL = printDto.callBackURL.Replace("&callbackurl=", "");
            printDto.callBackURL = printDto.callBackURL.Replace("undefined", "");
            // Only "0" means portrait; any other value, including an empty one, gives landscape.
            printDto.isPotrait = parameter["bOrientation"] == "0";
            // The counter is accepted in either casing, and the lowercase key wins when both are
            // present.
            if(parameter.ContainsKey("specimencounter")||parameter.ContainsKey("specimenCounter"))
            {
                if (parameter.ContainsKey("specimencounter")) printDto.specimenCount = Convert.ToInt32(parameter["specimencounter"]);
                else printDto.specimenCount = Convert.ToInt32(parameter["specimenCounter"]);
                // 0 and -1 become a single copy; other values pass through unchanged.
                if (printDto.specimenCount == 0 || printDto.specimenCount == -1)
                {
                    printDto.specimenCount = 1;
                }
            }
            else
            {
                printDto.specimenCount = 1;
            }
            printDto.PrinterName = parameter["printer"];
            // Decodes the printer path: "%20" becomes a space and "^" becomes a backslash, so
            // "^^server^printer" becomes "\\server\printer".
            printDto.PrinterName = printDto.PrinterName.Replace("%20", " ");
            printDto.PrinterName = printDto.PrinterName.Replace("^", "\\");
            InitializeComponent();
        }

        /// <summary>
        /// All printing happens here, synchronously, before the form is shown; Close runs on both
        /// paths.
        /// </summary>
        private void PrintingForm_Load(object sender, EventArgs e)
        {
            try
            {
                GetHtmlDataFromURL();
                this.Close();
            }
            catch (Exception ex)
            {
                this.Close();
            }
        }

        public void SetPrinterInformation()
        {
        }
        public void GetHtmlDataFromURL()
        {
            try
            {
                string htmlData = "";
                // "&outside=1" is appended with "&", which assumes the callback URL already
                // carries a query string.
                HttpWebRequest myReq = (HttpWebRequest)WebRequest.Create(printDto.callBackURL + "&outside=1");
                HttpWebResponse response = (HttpWebResponse)myReq.GetResponse();
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    Stream receiveStream = response.GetResponseStream();
                    StreamReader readStream = null;
                    // Uses the response's charset when it is given; otherwise StreamReader falls
                    // back to its default encoding.
                    if (response.CharacterSet == null)
                    {
                        readStream = new StreamReader(receiveStream);
                    }
                    else
                    {
                        readStream = new StreamReader(receiveStream, System.Text.Encoding.GetEncoding(response.CharacterSet));
                    }
                    htmlData = readStream.ReadToEnd();
                    response.Close();
                    readStream.Close();
                    TXTextControl.LoadSettings loadSettings = new TXTextControl.LoadSettings();
                    textControl.Load(htmlData, StringStreamType.HTMLFormat, loadSettings);
                    textControl.PageUnit = MeasuringUnit.Inch;
                    if (printDto.isPotrait)
                    {
                        // Margins are multiplied by 100, so a value of 0.25 becomes 25.
                        textControl.PageMargins.Left = (double)(100 * printDto.MarginLeft);
                        textControl.PageMargins.Top = (double)(100 * printDto.MarginTop);
                        textControl.PageMargins.Right = (double)(100 * printDto.MarginRight);
                        textControl.PageMargins.Bottom = (double)(100 * printDto.MarginBottom);
                    }
                    else
                    {
                        // In landscape the margins are rotated: top goes to left, right to top,
                        // bottom to right, and left to bottom.
                        textControl.PageMargins.Left = (double)(100 * printDto.MarginTop);
                        textControl.PageMargins.Top = (double)(100 * printDto.MarginRight);
                        textControl.PageMargins.Right = (double)(100 * printDto.MarginBottom);
                        textControl.PageMargins.Bottom = (double)(100 * printDto.MarginLeft);
                    }
                    // DefaultPageSettings.PaperSize comes from the named printer's defaults, in
                    // hundredths of an inch.
                    PrintDocument doc = new PrintDocument();
                    doc.PrinterSettings = new PrinterSettings();
                    doc.PrinterSettings.PrinterName = printDto.PrinterName;
                    PaperSize paperSize;
                    if (!printDto.isPotrait)
                    {
                        // For printers whose name contains "Dymo" (case-insensitive), 4 is taken
                        // off the width in landscape. A 400-wide default paper becomes 396.
                        if(printDto.PrinterName.IndexOf("Dymo", StringComparison.CurrentCultureIgnoreCase) > -1)
                        {
                            textControl.PageSize.Height = doc.DefaultPageSettings.PaperSize.Height;
                            textControl.PageSize.Width = doc.DefaultPageSettings.PaperSize.Width - 4;
                            paperSize = new PaperSize("label", doc.DefaultPageSettings.PaperSize.Width - 4, doc.DefaultPageSettings.PaperSize.Height);
                        }
                        else
                        {
                            textControl.PageSize.Height = doc.DefaultPageSettings.PaperSize.Height;
                            textControl.PageSize.Width = doc.DefaultPageSettings.PaperSize.Width;
                            paperSize = new PaperSize("label", doc.DefaultPageSettings.PaperSize.Width, doc.DefaultPageSettings.PaperSize.Height);
                        }
                        doc.DefaultPageSettings.Landscape = true;
                        textControl.Landscape = true;
                    }
                    else
                    {
                        // In portrait, Dymo printers lose 4 from the height instead.
                        if (printDto.PrinterName.IndexOf("Dymo", StringComparison.CurrentCultureIgnoreCase) > -1)
                        {
                            textControl.PageSize.Height = doc.DefaultPageSettings.PaperSize.Height - 4;
                            textControl.PageSize.Width = doc.DefaultPageSettings.PaperSize.Width;
                            paperSize = new PaperSize("label", doc.DefaultPageSettings.PaperSize.Width, doc.DefaultPageSettings.PaperSize.Height - 4);
                        }
                        else
                        {
                            textControl.PageSize.Height = doc.DefaultPageSettings.PaperSize.Height;
                            textControl.PageSize.Width = doc.DefaultPageSettings.PaperSize.Width;
                            paperSize = new PaperSize("label", doc.DefaultPageSettings.PaperSize.Width, doc.DefaultPageSettings.PaperSize.Height);
                        }
                        doc.DefaultPageSettings.Landscape = false;
                        textControl.Landscape = false;
                    }
                    // The custom "label" paper size replaces the printer default for every print
                    // call below.
                    doc.DefaultPageSettings.PaperSize = paperSize;
                    doc.DefaultPageSettings.PaperSize.Width = paperSize.Width;
                    doc.DefaultPageSettings.PaperSize.Height = paperSize.Height;
                    doc.PrinterSettings.ToPage = 1;
                    // Each specimen is a separate Print call, so a count of 3 sends three jobs.
                    for (int k = 0; k < printDto.specimenCount; k++)
                    {
                        textControl.Print(doc);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so Load still closes the form.
                ClientStatus.UpdateErrorLog("GetHtmlDataFromURL Exception", ex.Message);
            }
        }
        /// <summary>
        /// Sets column 1 to width 500 for rows 1 through Cells.Count / 2: a table with 6 cells gets
        /// rows 1 to 3 resized.
        /// </summary>
        public void TableEventHandler1(object sender, TXTextControl.TableEventArgs e)
        {
            for (int i = 1; i <= e.Table.Cells.Count / 2; i++)
            {
                e.Table.Cells.GetItem(i, 1).Width = 500;
            }
        }
        private void button1_Click(object sender, EventArgs e)
        {
        }
    }
}
