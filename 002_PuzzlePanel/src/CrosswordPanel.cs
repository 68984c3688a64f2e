/*
 * Draws a square crossword grid and lets the user pick a word by clicking on it. Everything it
 * shows comes from the attached CrosswordSolutionPanel. OnPaint calls drawGrid, which reads the
 * solution's character grid to gray out unused cells, paints the edited word blue, shows the
 * selected word's letters on yellow when help is on, draws the lines, then numbers each word and
 * writes out the letters of guessed words. A mouse click maps the point to a cell, finds the word
 * covering that cell and makes it the edited word. Cell sizes are recomputed from the client size
 * on every paint, so a resize only needs to invalidate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace PuzzlePanel
{
    public partial class CrosswordPanel : UserControl
    {
        /// <summary>
        /// Source of the character grid, both word lists, the selected clue and the help flag;
        /// while it is null, drawGrid draws only the lines and clicks select nothing.
        /// </summary>
        private CrosswordSolutionPanel solutionPanel;
        /// <summary>
        /// Word painted blue; set by a click here and by the clue list handlers in
        /// CrosswordSolutionPanel.
        /// </summary>
        private Item editedItem;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PuzzlePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PuzzlePanel";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PuzzlePanel_MouseDown);
            this.Resize += new System.EventHandler(this.PuzzlePanel_Resize);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Gets or sets the number of cells per side.
        /// </summary>
        public int GridSize {
            get { return gridSize; }
            set { gridSize = value; }
        }

        private IContainer components = null;
        /// <summary>
        /// Cells per side, used for both axes; CrosswordSolutionPanel.GridSize reads and writes
        /// this value and sizes its character grid from it.
        /// </summary>
        private int gridSize = 20;

        public CrosswordPanel() {
            InitializeComponent();
            // OnPaint repaints the whole client area on each call, so double buffering keeps the
            // redraw from flickering.
            this.SetStyle(ControlStyles.UserPaint |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs pe) {
            base.OnPaint(pe);
            pe.Graphics.FillRectangle(Brushes.White, ClientRectangle);
            // drawGrid starts at the clip's corner, so a partial repaint must not move the grid.
            pe.Graphics.SetClip(ClientRectangle);
            drawGrid(pe.Graphics);
        }

        /// <summary>
        /// Scales the control font so the height of "W" fills 80% of a cell. Example: cell height
        /// 20 and a 8.25 font measuring 13 tall give 8.25*20/13*0.8 ≈ 10.2, truncated to 10. A
        /// tiny cell gets 1, as new Font rejects 0.
        /// </summary>
        public Font getFont(Graphics g) {
 	   Font f = Font;

            // The one pixel subtracted keeps the last grid line inside the control, as drawGrid
            // does.
            double cellSize = (ClientRectangle.Height - 1.0) / gridSize;
            SizeF size = g.MeasureString("W", f);
            Font ret = new Font(f.FontFamily, Math.Max(1, (int) (f.Size * cellSize / size.Height * 0.8)));
            return ret;
        }

        public void drawGrid(Graphics g) {
            System.Drawing.RectangleF clip = g.ClipBounds;
            // Example: width 401 with 20 cells gives 20 pixels per cell, so the last vertical line
            // falls at x 400+1, the edge pixel.
            double cellWidth = (ClientRectangle.Width - 1.0) / gridSize;
            double cellHeight = (ClientRectangle.Height - 1.0) / gridSize;
            Font font = getFont(g);
            // Half-size font for the word numbers in cell corners.
            Font smallFont = new Font(font.FontFamily, font.Size/2);
            // Height of "W" in the letter font, used below to centre letters vertically in a cell.
            SizeF size = g.MeasureString("W", font);
            // The grid is indexed [column][row], so i walks x and j walks y. A '\0' cell is one no
            // word writes to and is filled gray; the +1 offsets keep fills inside the lines drawn
            // later.
            for (int i = 0; solutionPanel != null && solutionPanel.Grid != null && i < solutionPanel.Grid.Length; i++) {
                for (int j = 0; j < solutionPanel.Grid[i].Length; j++) {
		   char c = solutionPanel.Grid[i][j];
                   if (c == '\0') {
                      Rectangle rect = new Rectangle((int) (i*cellWidth + clip.X)+1, (int) (j*cellHeight +clip.Y)+1,
                         (int) cellWidth+1, (int) cellHeight+1);
                      g.FillRectangle(Brushes.Gray, rect);
		   }
		}
	    }

            if (editedItem != null) { 
              int colS=0, rowS=0;
              // Only right and down advance k cells; any other direction leaves both steps 0, so
              // every letter lands on the start cell.
              if (editedItem.Direction == CrosswordSolutionPanel.DIRECTION_RIGHT) colS=1;
              if (editedItem.Direction == CrosswordSolutionPanel.DIRECTION_DOWN) rowS=1;
              int k=0;
              String text = editedItem.PuzzleText;
              foreach (char c in text) {
                Rectangle rect = new Rectangle((int) ((editedItem.Col + k*colS)*cellWidth + clip.X)+1, (int) ((editedItem.Row + k*rowS)*cellHeight +clip.Y)+1,
                (int) cellWidth+1, (int) cellHeight+1);
                g.FillRectangle(Brushes.Blue, rect);
                k++;
	      }	
            }

            // With help on, the selected word is shown solved on yellow; it is painted after the
            // blue pass, so it covers the blue when both are the same word.
            if (solutionPanel != null && solutionPanel.StepSelected() != null && solutionPanel.Help()) {
              Item item = solutionPanel.StepSelected();
              int colS=0, rowS=0;
              if (item.Direction == CrosswordSolutionPanel.DIRECTION_RIGHT) colS=1;
              if (item.Direction == CrosswordSolutionPanel.DIRECTION_DOWN) rowS=1;
              int k=0;
              String text = item.PuzzleText;
              foreach (char c in text) {
                Rectangle rect = new Rectangle((int) ((item.Col + k*colS)*cellWidth + clip.X)+1, (int) ((item.Row + k*rowS)*cellHeight +clip.Y)+1,
                (int) cellWidth+1, (int) cellHeight+1);
                g.FillRectangle(Brushes.Yellow, rect);
                // Centres the letter: with a cell 20 wide and a letter 12 wide, it starts 4 pixels
                // into the cell.
                int w = (int) g.MeasureString(""+c, font).Width;
                g.DrawString(""+c, font, Brushes.Black,
                (int) ((item.Col + k*colS)*cellWidth + (cellWidth-w)/2 + clip.X + 1),
                (int) ((item.Row + k*rowS)*cellHeight +clip.Y + (cellHeight-size.Height)/2 + 1)
              );
              k++;
	      }	
            }

            // Lines come after all fills so they stay visible over gray, blue and yellow cells; 20
            // cells need 21 lines each way, hence i <= gridSize.
            for (int i=0; i<=gridSize; i++) {
              g.DrawLine(Pens.Black, (int) (i*cellWidth + clip.X)+1, clip.Y+1, 
                 (int) (i*cellWidth + clip.X)+1, clip.Y + ClientRectangle.Height + 1);
              g.DrawLine(Pens.Black, clip.X+1, (int) (i*cellHeight +clip.Y)+1,
                 clip.X + ClientRectangle.Width + 1, (int) (i*cellHeight +clip.Y)+1);
            }

            if (solutionPanel != null && solutionPanel.Items1 != null)
            foreach (Item item in solutionPanel.Items1) {
                SizeF s = g.MeasureString(item.Num + "", smallFont);
                int nx;
                // Across numbers sit at the top left of the start cell and the others at the top
                // right, so a cell that starts both an across and a down word shows both numbers.
                if (item.Direction == CrosswordSolutionPanel.DIRECTION_RIGHT) nx = (int) (1 + item.Col*cellWidth + clip.X + 1); 
                    else nx = (int) (cellWidth - s.Width + item.Col*cellWidth + clip.X + 1);
                g.DrawString(item.Num + "", smallFont, Brushes.Black, nx, (int) (1 + item.Row*cellHeight +clip.Y + 1));
	        // Guessed words get their letters drawn in black with no fill, on top of whatever the
	        // cell already shows.
	        if (item.Guessed) {
                  int colS=0, rowS=0;
                  if (item.Direction == CrosswordSolutionPanel.DIRECTION_RIGHT) colS=1;
                  if (item.Direction == CrosswordSolutionPanel.DIRECTION_DOWN) rowS=1;
                  int k=0;
                  String text = item.PuzzleText;
                  foreach (char c in text) {
                    Rectangle rect = new Rectangle((int) ((item.Col + k*colS)*cellWidth + clip.X)+1, (int) ((item.Row + k*rowS)*cellHeight +clip.Y)+1,
                    (int) cellWidth+1, (int) cellHeight+1);
                    int w = (int) g.MeasureString(""+c, font).Width;
                    g.DrawString(""+c, font, Brushes.Black,
                    (int) ((item.Col + k*colS)*cellWidth + (cellWidth-w)/2 + clip.X + 1),
                    (int) ((item.Row + k*rowS)*cellHeight +clip.Y + (cellHeight-size.Height)/2 + 1)
                  );
                  k++;
	        }	
	    }
	}
            // Same pass for the second list, which holds the down words.
            if (solutionPanel != null && solutionPanel.Items2 != null)
            foreach (Item item in solutionPanel.Items2) {
                SizeF s = g.MeasureString(item.Num + "", smallFont);
                int nx;
                if (item.Direction == CrosswordSolutionPanel.DIRECTION_RIGHT) nx = (int) (1 + item.Col*cellWidth + clip.X + 1); 
                    else nx = (int) (cellWidth - s.Width + item.Col*cellWidth + clip.X + 1);
                g.DrawString(item.Num + "", smallFont, Brushes.Black, nx, (int) (1 + item.Row*cellHeight +clip.Y + 1));
	        if (item.Guessed) {
                  int colS=0, rowS=0;
                  if (item.Direction == CrosswordSolutionPanel.DIRECTION_RIGHT) colS=1;
                  if (item.Direction == CrosswordSolutionPanel.DIRECTION_DOWN) rowS=1;
                  int k=0;
                  String text = item.PuzzleText;
                  foreach (char c in text) {
                    Rectangle rect = new Rectangle((int) ((item.Col + k*colS)*cellWidth + clip.X)+1, (int) ((item.Row + k*rowS)*cellHeight +clip.Y)+1,
                    (int) cellWidth+1, (int) cellHeight+1);
                    int w = (int) g.MeasureString(""+c, font).Width;
                    g.DrawString(""+c, font, Brushes.Black,
                    (int) ((item.Col + k*colS)*cellWidth + (cellWidth-w)/2 + clip.X + 1),
                    (int) ((item.Row + k*rowS)*cellHeight +clip.Y + (cellHeight-size.Height)/2 + 1)
                  );
                  k++;
	        }	
	    }
	}
            // Both fonts are created anew on every paint and must be released here.
            font.Dispose();
            smallFont.Dispose();
        }

        /// <summary>
        /// With no radius the path is just a closed segment between the two points; otherwise it
        /// also gets a quarter arc, radius wide and high, at point1, starting at 270 degrees.
        /// </summary>
        private GraphicsPath GetRoundedRect(Point point1, Point point2, Single radius) {
           if (radius <= 0f) {  
              GraphicsPath path1 = new GraphicsPath();
              path1.AddLine(point1, point2);
              path1.CloseFigure();
              return path1;
           } else {
              GraphicsPath path1 = new GraphicsPath();
              path1.AddLine(point1, point2);
              path1.CloseFigure();
              path1.AddArc(point1.X,point1.Y, radius,radius, 270f, 90f);
              return path1; 
           }
        }

        /// <summary>
        /// Cell sizes come from the client size, so any resize needs a full repaint.
        /// </summary>
        private void PuzzlePanel_Resize(object sender, EventArgs e) {
          Invalidate();		
        }

        /// <summary>
        /// Gets or sets the SolutionPanel.
        /// </summary>
        public CrosswordSolutionPanel SolutionPanel {
            get { return solutionPanel; }
            set { solutionPanel = value; }
        }

        /// <summary>
        /// Gets or sets EditedItem.
        /// </summary>
        public Item EditedItem {
            get { return editedItem; }
            set { editedItem = value; }
        }

        private void PuzzlePanel_MouseDown(object sender, MouseEventArgs e) {
            CrosswordPanel cp = (CrosswordPanel) sender;
            // A click outside any word gives null, which clears the blue highlight.
            editedItem = getItem(getCell(e.Location));
            // Setting Selected selects the entry in its clue list, which can raise that list's
            // SelectedIndexChanged in CrosswordSolutionPanel and ready the answer box.
            if (editedItem != null) editedItem.Selected = true;
            Refresh();
        }

        /// <summary>
        /// Returns {column, row}. Example: width 400 with 20 cells gives 20 per cell, so a click at
        /// x 45 falls in column 2.
        /// </summary>
        private int[] getCell(Point point) {
            double cellWidth = ClientRectangle.Width / (double) gridSize;
            double cellHeight = ClientRectangle.Height / (double) gridSize;
            int[] cell = new int[2];
            cell[0] = (int) (point.X / cellWidth);
            cell[1] = (int) (point.Y / cellHeight);
            return cell;
	}

        /// <summary>
        /// Both lists must exist. The first list is searched first, so where an across and a down
        /// word cross, the across word is returned.
        /// </summary>
        private Item getItem(int[] cell) {
	   if (cell == null) return null;
           if (solutionPanel == null || solutionPanel.Items1 == null || solutionPanel.Items2 == null) return null;

           foreach (Item item in solutionPanel.Items1) {
                int colS=0, rowS=0;
                if (item.Direction == CrosswordSolutionPanel.DIRECTION_RIGHT) colS=1;
                if (item.Direction == CrosswordSolutionPanel.DIRECTION_DOWN) rowS=1;
                int k=0;
                String text = item.PuzzleText;
                foreach (char c in text) {
		  if (cell[0] == item.Col + k*colS && cell[1] == item.Row + k*rowS) return item; 
                  k++;
	        }	
	    }

           foreach (Item item in solutionPanel.Items2) {
                int colS=0, rowS=0;
                if (item.Direction == CrosswordSolutionPanel.DIRECTION_RIGHT) colS=1;
                if (item.Direction == CrosswordSolutionPanel.DIRECTION_DOWN) rowS=1;
                int k=0;
                String text = item.PuzzleText;
                foreach (char c in text) {
		  if (cell[0] == item.Col + k*colS && cell[1] == item.Row + k*rowS) return item; 
                  k++;
	        }	
	    }

	    return null;
	}
    }
}
