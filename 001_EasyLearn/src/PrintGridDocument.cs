/*
 * Prints Translation entries as a grid of bordered cards, pairing each front page with a back page
 * so that a sheet printed on both sides forms flash cards. Even pages draw the frontPage fields of
 * a sheet's entries, and odd pages draw the backPage fields of the same entries with the columns
 * mirrored left to right. OnBeginPrint resets the state, and OnPrintPage sizes the cells on its
 * first call, then draws one page per call, advancing currPage until the entries or the chosen
 * page range run out.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;

namespace EasyLearn
{
	
	
	class PrintGridDocument: PrintDocument
	{
        /// <summary>
        /// Zero-based page counter; pages 2n and 2n+1 are the front and back of sheet n.
        /// </summary>
        private int currPage;
        private bool initialized;
        private int columnWidth;
        private int rowHeight;
        private int columns;
        private int rows;
        /// <summary>
        /// Indices into Translation.Data printed on front cells, one per line in this order;
        /// backPage does the same for the back.
        /// </summary>
        private int[] frontPage;
        private int[] backPage;
        private int lastPage;
        private PrinterBounds printerBounds;
        /// <summary>
        /// Public and read on each page, so it can be changed before printing.
        /// </summary>
        public Font PrintFont;
		
		List<Translation> translations;

        public PrintGridDocument(List<Translation> usedTranslations, int columns, int rows, int[] frontPage, int[] backPage, Font PrintFont)
        {
            Util.log("PGD.PGD/1");
            this.rows = rows;
            Util.log("PGD.PGD/2");
            this.columns = columns;
            Util.log("PGD.PGD/3");
            this.frontPage = frontPage;
            Util.log("PGD.PGD/4");
            this.backPage = backPage;
            Util.log("PGD.PGD/5");
            this.PrintFont = PrintFont;
            Util.log("PGD.PGD/6");
            initialized = false;
            Util.log("PGD.PGD/7");
			// The list is kept by reference, so entries added or removed before printing change
			// the output.
			translations = usedTranslations;
        }

        /// <summary>
        /// Every run starts from the first page again, so the document prints after its preview.
        /// </summary>
        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            initialized = false;
            currPage = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Util.log("PGD.OPP/1");
            // Stops at once past the page range or when the grid has no cells, which also keeps
            // the divisions below from dividing by zero.
            if (currPage > lastPage || rows <= 0 || columns <= 0)
            {
                e.HasMorePages = false;
                return;
            }

            Util.log("PGD.OPP/2");
            if (!initialized)
            {
                Util.log("PGD.OPP/3");
                printerBounds = new PrinterBounds(e);

                Util.log("PGD.OPP/4");
                if (this.PrinterSettings.PrintRange == PrintRange.SomePages)
                {
                    // PrinterSettings pages are one-based; currPage and lastPage are zero-based.
                    currPage = this.PrinterSettings.FromPage - 1;
                    lastPage = this.PrinterSettings.ToPage - 1;
                }
                else
                {
                    currPage = 0;
                    lastPage = 999999; // Should be enough
                }

                Util.log("PGD.OPP/5");
                // Integer division: an area 1000 units high over 6 rows gives 166 per row and
                // leaves 4 units unused at the bottom.
                rowHeight = printerBounds.Bounds.Height / rows;

                Util.log("PGD.OPP/6");
                columnWidth = printerBounds.Bounds.Width / columns;

                initialized = true;
            }

            Util.log("PGD.OPP/7");
            int y = printerBounds.Bounds.Top;
            Util.log("PGD.OPP/8");
            Rectangle printRect = new Rectangle();
            Util.log("PGD.OPP/9");
            // Each sheet holds rows*columns entries shared by its two pages; with 6 rows and 3
            // columns, page 3 (the back of sheet 1) starts at entry 18.
            int firstEntryFront = (currPage/2)*rows*columns;
            Util.log("PGD.OPP/10");
            bool isFrontPage = ((currPage % 2) == 0);
            Util.log("PGD.OPP/11");
            for (int i = 0; i < rows; i++)
            {
                Util.log("PGD.OPP/12");
                // Stops at the end of the list, so the last sheet can be partly filled.
                for (int j = 0; j < columns && firstEntryFront + i*columns + j < translations.Count; j++)
                {
                    Util.log("PGD.OPP/13");
                    String s = "";
                    if (isFrontPage)
                    {
                        Util.log("PGD.OPP/14");
                        printRect.X = printerBounds.Bounds.Left + j*columnWidth;
                        Util.log("PGD.OPP/15");
                        for (int k = 0; k < frontPage.Length; k++)
                        {
                            Util.log("PGD.OPP/16");
                            s += translations[firstEntryFront + i*columns + j].Data[frontPage[k]] + "\n";
                        }
                    }
                    else
                    {
                        Util.log("PGD.OPP/17");
                        for (int k = 0; k < backPage.Length; k++)
                        {
                            Util.log("PGD.OPP/18");
                            s += translations[firstEntryFront + i*columns + j].Data[backPage[k]] + "\n";
                        }

                        Util.log("PGD.OPP/19");
                        if (printRect.X < 0)
                        {
                            printRect.X = 0;
                        }

                        Util.log("PGD.OPP/20");
                        // Column j is placed from the right edge, so each back cell sits opposite
                        // its front cell once the sheet is turned over left to right.
                        printRect.X = printerBounds.Bounds.Left + printerBounds.Bounds.Width - (j + 1)*columnWidth;
                    }
                    Util.log("PGD.OPP/21");
                    printRect.Y = y;
                    Util.log("PGD.OPP/22");
                    printRect.Width = columnWidth;
                    Util.log("PGD.OPP/23");
                    printRect.Height = rowHeight;
                    Util.log("PGD.OPP/24");
                    e.Graphics.DrawRectangle(Pens.Black, printRect);

                    Util.log("PGD.OPP/25");
                    // The text is inset 2 units inside the border on every side.
                    printRect.Y += 2;
                    Util.log("PGD.OPP/26");
                    printRect.X += 2;
                    Util.log("PGD.OPP/27");
                    printRect.Width -= 4;
                    Util.log("PGD.OPP/28");
                    printRect.Height -= 4;
                    Util.log("PGD.OPP/29");
                    e.Graphics.DrawString(s, PrintFont, Brushes.Black, printRect);
                }
                Util.log("PGD.OPP/30");
                y += rowHeight;
            }
            Util.log("PGD.OPP/31");
            currPage++;
            Util.log("PGD.OPP/32");
            // More pages follow while the next page's sheet still has entries and lies in range.
            // With 20 entries and 18 per sheet, pages 0 to 3 print, and the check fails at
            // currPage 4 because 36 is not below 20.
            if (currPage / 2 * rows * columns < translations.Count && currPage <= lastPage)
            {
                e.HasMorePages = true;
                return;
            }
            e.HasMorePages = false;
        }
	}
}
