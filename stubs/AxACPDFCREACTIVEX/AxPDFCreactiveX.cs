// Stand-in for the PDF ActiveX control (a renderer, not rebuilt here): a plain Control that holds
// the document's bytes, opens and saves them, and shows which document it holds.
using System.Drawing;
using System.Windows.Forms;

namespace AxACPDFCREACTIVEX
{
    public class AxPDFCreactiveX : Control
    {
        private byte[] document;

        /// <summary>Takes the document to show.</summary>
        public void Open(byte[] data)
        {
            document = data;
            Invalidate();
        }

        /// <summary>The document as it stands now.</summary>
        public byte[] Save()
        {
            return document;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawString(document == null ? "No document" : "PDF document, " + document.Length + " bytes", Font, Brushes.Black, 10, 10);
        }
    }
}
