using System.Drawing;
using System.Drawing.Printing;

namespace EasyLearn
{
    /// <summary>
    /// The printable rectangle of the page being printed, in the coordinates of its Graphics.
    /// </summary>
    class PrinterBounds
    {
        private Rectangle bounds;

        public PrinterBounds(PrintPageEventArgs e)
        {
            RectangleF area = e.PageSettings.PrintableArea;
            float width = e.PageSettings.Landscape ? area.Height : area.Width;
            float height = e.PageSettings.Landscape ? area.Width : area.Height;
            // The page's Graphics starts at the hard margin, so the printable area begins where
            // the hard margin leaves off.
            bounds = Rectangle.Round(new RectangleF(area.X - e.PageSettings.HardMarginX, area.Y - e.PageSettings.HardMarginY, width, height));
        }

        public Rectangle Bounds
        {
            get { return bounds; }
        }
    }
}
