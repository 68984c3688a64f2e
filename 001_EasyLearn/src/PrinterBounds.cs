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
            // The page's Graphics starts at the hard margin, which the printer keeps on every side.
            // (PrintableArea would say the same, but Mono leaves it empty.)
            bounds = new Rectangle(0, 0, (int)(e.PageBounds.Width - 2 * e.PageSettings.HardMarginX),
                                   (int)(e.PageBounds.Height - 2 * e.PageSettings.HardMarginY));
        }

        public Rectangle Bounds
        {
            get { return bounds; }
        }
    }
}
