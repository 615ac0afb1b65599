using System;
using System.Drawing;
using System.Windows.Forms;

namespace DradeRel
{
    /// <summary>
    /// Crop and preview helpers of the scanning window.
    /// </summary>
    public static class ImageExtension
    {
        /// <summary>
        /// Cuts the selection, given in the picture box's coordinates, out of the image it shows.
        /// </summary>
        public static Image Crop(this Image image, Rectangle selection, PictureBox pictureBox)
        {
            float scaleX = (float)image.Width / pictureBox.ClientSize.Width;
            float scaleY = (float)image.Height / pictureBox.ClientSize.Height;
            Rectangle area = Rectangle.Intersect(new Rectangle((int)(selection.X * scaleX), (int)(selection.Y * scaleY), (int)(selection.Width * scaleX), (int)(selection.Height * scaleY)), new Rectangle(Point.Empty, image.Size));
            Bitmap cropped = new Bitmap(Math.Max(1, area.Width), Math.Max(1, area.Height));
            using (Graphics graphics = Graphics.FromImage(cropped))
            {
                graphics.DrawImage(image, new Rectangle(Point.Empty, cropped.Size), area, GraphicsUnit.Pixel);
            }
            return cropped;
        }

        /// <summary>
        /// Scales the image to the largest size that fits the picture box, keeping its proportions.
        /// </summary>
        public static Image Fit2PictureBox(this Image image, PictureBox pictureBox)
        {
            float ratio = Math.Min((float)pictureBox.ClientSize.Width / image.Width, (float)pictureBox.ClientSize.Height / image.Height);
            return new Bitmap(image, new Size(Math.Max(1, (int)(image.Width * ratio)), Math.Max(1, (int)(image.Height * ratio))));
        }
    }
}
