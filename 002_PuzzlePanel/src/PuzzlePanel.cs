/*
 * Draws a square letter grid of GridSize cells per side, scaled to the control, and lets the user
 * drag a straight line across cells to guess a word. Painting reads letters, words, the selected
 * clue and the help state from the PuzzleSolutionPanel set in SolutionPanel; without one, only the
 * empty grid and the drag line are drawn. Mouse down records the start cell, mouse move snaps the
 * end cell to a horizontal, vertical or diagonal line inside the grid, and mouse up reads the
 * letters along that line. If they spell the selected clue's text, mouse up marks that Item as
 * Guessed. Each mouse event calls Refresh, and drawGrid paints in layers: yellow hint cells, the
 * blue drag line, grid lines, red strokes over guessed words, then the letters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PuzzlePanel
{
    public partial class PuzzlePanel : UserControl
    {
        /// <summary>
        /// Source of letters, words, selection and help state; painting and guessing skip their
        /// parts while it is null.
        /// </summary>
        private PuzzleSolutionPanel solutionPanel;
        /// <summary>
        /// Cell where the current drag began, as [column, row]; it is non-null only between mouse
        /// down and mouse up, which MouseMove tests and drawGrid needs before drawing the blue
        /// line.
        /// </summary>
        private int [] dragStart;
        /// <summary>
        /// Snapped end cell of the drag, as [column, row]; it stays set after mouse up but is
        /// ignored once dragStart is null.
        /// </summary>
        private int [] dragEnd;
        public PuzzlePanel()
        {
            InitializeComponent();
            // Double buffering with all painting done in WM_PAINT keeps the synchronous Refresh
            // calls made during a drag from flickering.
            SetStyle(ControlStyles.AllPaintingInWmPaint |
            ControlStyles.UserPaint |
            ControlStyles.OptimizedDoubleBuffer, true);
        }

        //-------------------------------------
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            pe.Graphics.FillRectangle(Brushes.White, ClientRectangle);
            // drawGrid starts at the clip's corner, so a partial repaint must not move the grid.
            pe.Graphics.SetClip(ClientRectangle);
            drawGrid(pe.Graphics);
        }

        public Font getFont(Graphics g)
        {
            Font f = Font;
            double scalefactor = (ClientRectangle.Height - 1) / (double) gridSize; //scale factor with actual rendering size
            SizeF size1 = g.MeasureString("W", f);
            
            // Sizes the font so a "W" fills about 80% of a cell: an 8.25pt font measuring 13px in
            // a 20px cell gives 8.25*20/13*0.8 ≈ 10.15, truncated to 10pt. new Font rejects 0, so a
            // tiny cell gets 1pt.
            return new Font(f.FontFamily,(float) Math.Max(1, (int) ((f.Size * scalefactor) / size1.Height * 0.80))); //scale font back to original
        }
        public void drawGrid(Graphics g)
        {

            // Every cell and line position below is offset by this rectangle's corner, then
            // shifted one pixel right and down.
            RectangleF crboundingbox = g.ClipBounds;

            // Cell sizes are kept as doubles and truncated only after multiplying, so error does
            // not build up along a row: 405px / 20 gives 20.25, and cell 19 starts at pixel 384
            // rather than 380.
            double w = (ClientRectangle.Width / (double) gridSize);
            double h = (ClientRectangle.Height / (double) gridSize);

			//let's render highlighted row if any selected
			if (solutionPanel != null && solutionPanel.StepSelected() != null && solutionPanel.Help())
			{
				String highlight = ((Item)solutionPanel.StepSelected()).PuzzleText;
				Item item = (Item) solutionPanel.StepSelected();
				int xestep = 0;
                int yestep = 0;
                // Turns the direction code into a step of -1, 0 or 1 per axis, e.g.
                // DIRECTION_UP_LEFT gives (-1, -1); an unknown code leaves both at 0, so every
                // letter lands on the start cell.
                if (item.Direction == PuzzleSolutionPanel.DIRECTION_RIGHT || item.Direction == PuzzleSolutionPanel.DIRECTION_DOWN_RIGHT || item.Direction == PuzzleSolutionPanel.DIRECTION_UP_RIGHT)
                    xestep = 1;
                else if (item.Direction == PuzzleSolutionPanel.DIRECTION_LEFT || item.Direction == PuzzleSolutionPanel.DIRECTION_DOWN_LEFT || item.Direction == PuzzleSolutionPanel.DIRECTION_UP_LEFT)
                    xestep = -1;
                if (item.Direction == PuzzleSolutionPanel.DIRECTION_DOWN || item.Direction == PuzzleSolutionPanel.DIRECTION_DOWN_RIGHT || item.Direction == PuzzleSolutionPanel.DIRECTION_DOWN_LEFT)
                    yestep = 1;
                else if (item.Direction == PuzzleSolutionPanel.DIRECTION_UP || item.Direction == PuzzleSolutionPanel.DIRECTION_UP_RIGHT || item.Direction == PuzzleSolutionPanel.DIRECTION_UP_LEFT)
                    yestep = -1;
                int j = 0;
				foreach (char c in highlight)
				{
					// Each fill is one pixel wider and taller than the truncated cell size, so
					// neighbouring cells overlap with no white seam.
					Rectangle rect = new Rectangle((int) ((item.Col + j * xestep)*w + crboundingbox.X) + 1, (int) ((item.Row + j * yestep)*h + crboundingbox.Y) + 1, (int) (w) + 1, (int) (h) + 1);
					g.FillRectangle(Brushes.Yellow,rect);
					j += 1;
				}
			}

            //drag item
            if (dragStart != null && dragEnd != null)
            {
                 // dragEnd was already snapped by MouseMove, so this repeats the step calculation
                 // only to recover the direction and cell count; a click without movement gives
                 // denom 1 and a single blue cell.
                 int denom = Math.Max(Math.Abs(dragEnd[0]-dragStart[0])+1,Math.Abs(dragEnd[1]-dragStart[1])+1);
                 int xestep = (int) (Math.Sign(dragEnd[0]-dragStart[0]) * Math.Round(1.0 * (Math.Abs(dragEnd[0]-dragStart[0])+1) / denom));
                 int yestep = (int) (Math.Sign(dragEnd[1]-dragStart[1]) * Math.Round(1.0 * (Math.Abs(dragEnd[1]-dragStart[1])+1) / denom));
                 for (int j = 0; j < denom; j++)
                 {
                     Rectangle rect = new Rectangle((int) ((dragStart[0] + j * xestep) * w + crboundingbox.X) + 1, (int) ((dragStart[1] +j *yestep) * h + crboundingbox.Y) + 1, (int) (w) + 1, (int) (h) + 1);
				     g.FillRectangle(Brushes.Blue, rect);
                 }
            }

            // getFont builds a new Font on each paint; it is released by the Dispose at the end.
            Font f = getFont(g);
            
            SizeF size1 = g.MeasureString("W", f);
           
            // gridSize+1 lines per axis close both outer edges of the grid.
            for (int i = 0; i <= gridSize; i++)
			{
                g.DrawLine(Pens.Black, (int) (i * w + crboundingbox.X) + 1, crboundingbox.Y + 1, (int)(i * w + crboundingbox.X)+1,  crboundingbox.Y + ClientRectangle.Height + 1);
                g.DrawLine(Pens.Black, crboundingbox.X + 1, (int)(i * h + crboundingbox.Y) + 1, crboundingbox.X + ClientRectangle.Width + 1, (int)(i * h + crboundingbox.Y) + 1);
			}

			int xtemp;
			if (solutionPanel != null && solutionPanel.Items != null) {
				foreach (Item item in solutionPanel.Items.Values)
				{
					if (item.Guessed)
					{
                         int xestep = 0;
                         int yestep = 0;
                         if (item.Direction == PuzzleSolutionPanel.DIRECTION_RIGHT || item.Direction == PuzzleSolutionPanel.DIRECTION_DOWN_RIGHT || item.Direction == PuzzleSolutionPanel.DIRECTION_UP_RIGHT)
                             xestep = 1;
                         else if (item.Direction == PuzzleSolutionPanel.DIRECTION_LEFT || item.Direction == PuzzleSolutionPanel.DIRECTION_DOWN_LEFT || item.Direction == PuzzleSolutionPanel.DIRECTION_UP_LEFT)
                             xestep = -1;
                         if (item.Direction == PuzzleSolutionPanel.DIRECTION_DOWN || item.Direction == PuzzleSolutionPanel.DIRECTION_DOWN_RIGHT || item.Direction == PuzzleSolutionPanel.DIRECTION_DOWN_LEFT)
                             yestep = 1;
                         else if (item.Direction == PuzzleSolutionPanel.DIRECTION_UP || item.Direction == PuzzleSolutionPanel.DIRECTION_UP_RIGHT || item.Direction == PuzzleSolutionPanel.DIRECTION_UP_LEFT)
                             yestep = -1;
                        // A guessed word gets a red stroke from the centre of its first cell to
                        // the centre of its last: a 5-letter word going right from column 2 ends
                        // at column 2+4 = 6. An 8px dot is drawn at each end, moved back by 4 to
                        // centre it.
                        g.DrawLine(Pens.Red, new Point ((int) ((item.Col + .5) * w + crboundingbox.X), (int) ((item.Row + .5) * h + crboundingbox.Y)), new Point ((int) ((item.Col + .5+(item.PuzzleText.Length-1)*xestep) * w + crboundingbox.X), (int) ((item.Row + .5+(item.PuzzleText.Length-1)*yestep) * h + crboundingbox.Y)));
                        g.FillEllipse(Brushes.Red, (int)((item.Col+.5) * w) - 4 + crboundingbox.X, (int)((item.Row+.5) * h) - 4 + crboundingbox.Y, 8, 8);
                        g.FillEllipse(Brushes.Red, (int)((item.Col + .5+(item.PuzzleText.Length-1)*xestep) * w) - 4 + crboundingbox.X, (int)((item.Row + .5 + (item.PuzzleText.Length-1)*yestep) * h) - 4 + crboundingbox.Y, 8, 8);
					}
				}
			}

            // Grid is indexed [column][row], as reloadGrid fills it, and reading it may build the
            // grid and refill the clue list; cells holding '\0' draw nothing.
            for (int i = 0; solutionPanel != null && solutionPanel.Grid != null && i < solutionPanel.Grid.Length; i++)
            {
                for (int j = 0; j < solutionPanel.Grid[i].Length; j++)
                {
                    if (solutionPanel.Grid[i][j] != '\0')
                    {
                        // Each letter is centred across by its own measured width and down by the
                        // height of "W", so all letters in a row share one line.
                        xtemp = (int)g.MeasureString(solutionPanel.Grid[i][j] + "", f).Width;
                        g.DrawString(solutionPanel.Grid[i][j] + "", f, Brushes.Black,
                            (int)(i * w + (w - xtemp) / 2) + crboundingbox.X,
                            (int)(j * h + (h - size1.Height) / 2 + crboundingbox.Y));
                    }
                }
            }
            f.Dispose();
        }

        private void PuzzlePanel_Resize(object sender, EventArgs e)
        {
            // Cell size depends on the client size, so the whole grid is redrawn after a resize.
            Invalidate();
        }

        public PuzzleSolutionPanel SolutionPanel
        {
            get
            {
                return solutionPanel;
            }
            set
            {
                solutionPanel = value;
            }
        }

        private void PuzzlePanel_MouseDown(object sender, MouseEventArgs e)
        {
            // Refresh paints at once rather than waiting, so the start cell turns blue while the
            // button is still down.
            dragStart = getCell(e.Location);
            dragEnd = dragStart;
            Refresh();
        }

        /// <summary>
        /// Maps a pixel to [column, row] by dividing by the cell size, then clamps to 0..gridSize-1
        /// so a drag that leaves the control stays on the edge cell.
        /// </summary>
        int [] getCell(Point point)
        {
            double w = (ClientRectangle.Width / (double) gridSize);
            double h = (ClientRectangle.Height / (double) gridSize);
            int[] cell = new int[2];
            cell[0] = Math.Max(0, Math.Min(gridSize - 1, (int) (point.X / w)));
            cell[1] = Math.Max(0, Math.Min(gridSize - 1, (int) (point.Y / h)));
            return cell;
        }

        private void PuzzlePanel_MouseMove(object sender, MouseEventArgs e)
        {
            // Moves without a drag in progress are ignored.
            if (dragStart != null)
            {
                dragEnd = getCell(e.Location);
                // Rounding the shorter span over the longer one snaps the line: from (2,2) to
                // (5,3) gives denom 4, x step 1, and 2/4 = 0.5, which Math.Round takes to even 0,
                // so the line is horizontal; to (5,4) gives 3/4, which rounds to 1, so the line is
                // diagonal.
                int denom = Math.Max(Math.Abs(dragEnd[0]-dragStart[0])+1,Math.Abs(dragEnd[1]-dragStart[1])+1);
                 int xestep = (int) (Math.Sign(dragEnd[0]-dragStart[0]) * Math.Round(1.0 * (Math.Abs(dragEnd[0]-dragStart[0])+1) / denom));
                 int yestep = (int) (Math.Sign(dragEnd[1]-dragStart[1]) * Math.Round(1.0 * (Math.Abs(dragEnd[1]-dragStart[1])+1) / denom));
                 // A line snapped to a diagonal ends at the grid's edge.
                 while (Math.Min(dragStart[0]+(denom-1)*xestep, dragStart[1]+(denom-1)*yestep) < 0 ||
                        Math.Max(dragStart[0]+(denom-1)*xestep, dragStart[1]+(denom-1)*yestep) >= gridSize)
                     denom--;
                 // From (18,10) toward (19,12) in a 20-cell grid the snap is diagonal with denom
                 // 3, reaching (20,12); column 20 is outside, so denom drops to 2 and the end
                 // becomes (19,11).
                 dragEnd = new int[2] { dragStart[0]+(denom-1)*xestep , dragStart[1]+(denom-1)*yestep};
                Refresh();
            }
        }

        private void PuzzlePanel_MouseUp(object sender, MouseEventArgs e)
        { 
            // This relies on MouseDown having set both ends. Letters are read starting from
            // dragStart, so dragging a word back to front gives the reversed text and no match.
            int denom = Math.Max(Math.Abs(dragEnd[0]-dragStart[0])+1,Math.Abs(dragEnd[1]-dragStart[1])+1);
                 int xestep = (int) (Math.Sign(dragEnd[0]-dragStart[0]) * Math.Round(1.0 * (Math.Abs(dragEnd[0]-dragStart[0])+1) / denom));
                 int yestep = (int) (Math.Sign(dragEnd[1]-dragStart[1]) * Math.Round(1.0 * (Math.Abs(dragEnd[1]-dragStart[1])+1) / denom));
            //compare dragged letters with the selected clue
            String text = "";
            for (int j = 0; solutionPanel != null && j < denom; j++)
            {
                text += solutionPanel.Grid[dragStart[0] + j*xestep][dragStart[1] + j*yestep];
            }
                
            // Only the letters are compared, so any line spelling the selected clue's text marks
            // it guessed, wherever it lies; without a selected clue nothing changes.
            if (solutionPanel != null && solutionPanel.StepSelected() != null &&
                ((Item) solutionPanel.StepSelected()).PuzzleText.Equals(text))
                ((Item)solutionPanel.StepSelected()).Guessed = true;

            // Clearing dragStart ends the drag, which hides the blue line and stops MouseMove from
            // updating.
            dragStart = null;
            Refresh();
            
        }
	}
}
