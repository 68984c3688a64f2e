/*
 * Prints a deck of flash cards to preview bitmaps and checks the page count and where the cards
 * land by sampling pixels. The tests cover fronts and mirrored backs alternating, printing the
 * same document twice, and a chosen page range limiting the output. render captures each page
 * through PreviewPrintController, and edgeAt looks for a dark pixel where a card's left edge would
 * start in the first row of a column.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using Xunit;

namespace EasyLearn.Tests
{
    public class PrintGridDocumentTests
    {
        /// <summary>
        /// 19 cards, one more than a page of 3 by 6 holds.
        /// </summary>
        private static PrintGridDocument cards()
        {
            List<Translation> rows = new List<Translation>();
            for (int i = 0; i < 19; i++)
                rows.Add(new Translation("" + i, "A", new[] { "front" + i, "back" + i }));
            // A sheet holds 3 by 6 = 18 cards, so 19 cards need two sheets; each sheet gives a
            // front page and a back page, 4 pages in all. The two index arrays select data columns
            // 0 and 1.
            return new PrintGridDocument(rows, 3, 6, new[] { 0 }, new[] { 1 }, new Font(FontFamily.GenericSansSerif, 10));
        }

        private static Bitmap[] render(PrintDocument document)
        {
            PreviewPrintController controller = new PreviewPrintController();
            document.PrintController = controller;
            document.Print();
            PreviewPageInfo[] pages = controller.GetPreviewPageInfo();
            Bitmap[] images = new Bitmap[pages.Length];
            for (int i = 0; i < pages.Length; i++)
                images[i] = new Bitmap(pages[i].Image);
            return images;
        }

        /// <summary>
        /// Whether a card's left edge is drawn in the first row of the page's left or right
        /// column.
        /// </summary>
        private static bool edgeAt(Bitmap page, bool right)
        {
            // The right column starts two thirds across: for a width of 850 this gives 850 - 283 =
            // 567. The left column starts at 0.
            int x = right ? page.Width - page.Width / 3 : 0;
            for (int dx = 0; dx < 3; dx++)
                if (page.GetPixel(x + dx, page.Height / 12).GetBrightness() < 0.5)
                    return true;
            return false;
        }

        [Fact]
        public void FrontsAndMirroredBacksAlternateOverTwoSheetsEvenWhenPrintedAgain()
        {
            PrintGridDocument document = cards();
            // The first print is discarded, so the asserts check that a second run over the same
            // document starts again from the first card.
            render(document);
            Bitmap[] pages = render(document);
            Assert.Equal(4, pages.Length);
            // The 19th card alone: on the left of its front, on the right of its back.
            Assert.True(edgeAt(pages[2], false));
            Assert.False(edgeAt(pages[2], true));
            Assert.False(edgeAt(pages[3], false));
            Assert.True(edgeAt(pages[3], true));
        }

        [Fact]
        public void PrintingStopsAtTheChosenPageRange()
        {
            PrintGridDocument document = cards();
            // Pages 2 and 3 are the first sheet's back and the second sheet's front. The back's
            // first row is full, so its right column has an edge; the front holds only the 19th
            // card, on the left.
            document.PrinterSettings.PrintRange = PrintRange.SomePages;
            document.PrinterSettings.FromPage = 2;
            document.PrinterSettings.ToPage = 3;
            Bitmap[] pages = render(document);
            Assert.Equal(2, pages.Length);
            Assert.True(edgeAt(pages[0], true));
            Assert.False(edgeAt(pages[1], true));
        }
    }
}
