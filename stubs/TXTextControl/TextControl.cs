// Stand-in for TX Text Control (a commercial word-processing component): the types and members
// that the label-printing window and its designer use. TextControl keeps the text of the HTML it
// loads and prints it on each page inside the set margins, on the set page size and orientation.
// Margins and page size are read in hundredths of an inch, the unit of System.Drawing.Printing.
using System.Drawing;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TXTextControl
{
    public enum StringStreamType { HTMLFormat }

    public enum MeasuringUnit { Inch }

    public enum RulerBarAlignment { LeftOrTop, RightOrBottom }

    public class LoadSettings
    {
    }

    public class ButtonBar : Control
    {
    }

    public class StatusBar : Control
    {
    }

    public class RulerBar : Control
    {
        public RulerBarAlignment Alignment { get; set; }
    }

    public class PageMargins
    {
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public class PageSize
    {
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class TextControl : Control
    {
        private string loadedText = "";

        public TextControl()
        {
            PageMargins = new PageMargins();
            PageSize = new PageSize { Width = 850, Height = 1100 };
        }

        public ButtonBar ButtonBar { get; set; }
        public RulerBar RulerBar { get; set; }
        public RulerBar VerticalRulerBar { get; set; }
        public StatusBar StatusBar { get; set; }
        public string[] UserNames { get; set; }
        public MeasuringUnit PageUnit { get; set; }
        public PageMargins PageMargins { get; private set; }
        public PageSize PageSize { get; private set; }
        public bool Landscape { get; set; }

        /// <summary>Keeps the HTML's text: line breaks for br, p, div, tr and li, tags dropped, entities decoded.</summary>
        public void Load(string text, StringStreamType streamType, LoadSettings settings)
        {
            string lines = Regex.Replace(text, @"<\s*(br|/p|/div|/tr|/li|/h\d)[^>]*>", "\n", RegexOptions.IgnoreCase);
            lines = Regex.Replace(lines, @"<(script|style)[^>]*>.*?</\1>|<[^>]*>", "", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            loadedText = Regex.Replace(System.Web.HttpUtility.HtmlDecode(lines), @"[ \t\r]*\n\s*", "\n").Trim();
            Text = loadedText;
        }

        /// <summary>Prints the loaded text once through the document's printer.</summary>
        public void Print(PrintDocument document)
        {
            PrintPageEventHandler printPage = (sender, e) =>
            {
                float width = (float)(Landscape ? PageSize.Height : PageSize.Width);
                float height = (float)(Landscape ? PageSize.Width : PageSize.Height);
                RectangleF area = new RectangleF((float)PageMargins.Left, (float)PageMargins.Top,
                    width - (float)(PageMargins.Left + PageMargins.Right), height - (float)(PageMargins.Top + PageMargins.Bottom));
                e.Graphics.DrawString(loadedText, Font, Brushes.Black, area);
                e.HasMorePages = false;
            };
            document.PrintPage += printPage;
            try
            {
                document.Print();
            }
            finally
            {
                document.PrintPage -= printPage;
            }
        }
    }

    public class TableEventArgs : System.EventArgs
    {
        public Table Table { get; set; }
    }

    public class Table
    {
        public TableCellCollection Cells { get; set; }
    }

    public class TableCellCollection
    {
        private readonly TableCell[,] cells;

        public TableCellCollection(int rows, int columns)
        {
            cells = new TableCell[rows, columns];
            for (int row = 0; row < rows; row++)
                for (int column = 0; column < columns; column++)
                    cells[row, column] = new TableCell();
        }

        public int Count { get { return cells.Length; } }

        /// <summary>The cell at a 1-based row and column.</summary>
        public TableCell GetItem(int row, int column)
        {
            return cells[row - 1, column - 1];
        }
    }

    public class TableCell
    {
        public int Width { get; set; }
    }
}
