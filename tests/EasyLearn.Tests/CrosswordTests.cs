/*
 * Tests the crossword generator form and the puzzle panel. The first test drives XWordGenForm
 * through its private fields and click handler, pumps messages until the solver field clears, then
 * checks each placed word against the grid. Each word must have an empty cell before and after it,
 * and a letter crossed by no perpendicular word must have empty neighbours on both sides. The
 * other tests build a small fixed puzzle to check clue numbering and that a clipped paint matches
 * a whole paint, and check that a short panel gets a font of size 1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using PuzzlePanel;
using Xunit;

namespace EasyLearn.Tests
{
    public class CrosswordTests
    {
        private static object field(object target, string name)
        {
            // GetField returns null for an unknown name, so a wrong name fails here with a
            // NullReferenceException.
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        [Fact]
        public void GeneratedCrosswordRunsAcrossOrDownWithoutTouchingParallelWords()
        {
            TestFolders.Reset();
            ELApplicationContext context = new ELApplicationContext();
            XWordGenForm form = new XWordGenForm();
            ((ComboBox)field(form, "cluesComboBox")).SelectedIndex = 1;
            form.Show();
            typeof(XWordGenForm).GetMethod("button1_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            // A size changed during the search is for the next one.
            ((NumericUpDown)field(form, "sizeUpDown")).Value = 5;
            DateTime end = DateTime.Now.AddSeconds(30);
            // Gives up after 30 seconds; DoEvents keeps the message loop running while the search
            // finishes.
            while (field(form, "solver") != null && DateTime.Now < end)
                Application.DoEvents();

            CrosswordSolutionPanel panel = (CrosswordSolutionPanel)field(form, "crosswordSolutionPanel1");
            char[][] grid = panel.Grid;
            int size = panel.GridSize;
            // 15 is the designer's default, which shows that setting the size to 5 after the start
            // did not affect the running search.
            Assert.Equal(15, size);
            List<Item> items = new List<Item>(panel.Items1);
            items.AddRange(panel.Items2);
            Assert.True(items.Count > 5);
            // Which cells the across (0) and the down (1) words cover.
            bool[,,] covered = new bool[2, size, size];
            foreach (Item item in items)
            {
                Assert.InRange(item.Direction, 0, 1);
                for (int k = 0; k < item.PuzzleText.Length; k++)
                    covered[item.Direction, item.Col + k * (1 - item.Direction), item.Row + k * item.Direction] = true;
            }
            // Cells outside the grid read as '\0', so words at an edge still pass the
            // empty-neighbour checks; the grid is indexed [column][row].
            Func<int, int, char> at = (c, r) => c < 0 || r < 0 || c >= size || r >= size ? '\0' : grid[c][r];
            foreach (Item item in items)
            {
                int dc = 1 - item.Direction, dr = item.Direction;
                Translation row = ELApplicationContext.DataSet.Rows.Find(t => t.Data[0].ToLower() == item.PuzzleText);
                // Answers are stored lower-cased, and clues read "number-text", so the text after
                // the first '-' must equal the row's second column.
                Assert.Equal(row.Data[1], item.Clue.Substring(item.Clue.IndexOf('-') + 1));
                Assert.Equal('\0', at(item.Col - dc, item.Row - dr));
                Assert.Equal('\0', at(item.Col + item.PuzzleText.Length * dc, item.Row + item.PuzzleText.Length * dr));
                for (int k = 0; k < item.PuzzleText.Length; k++)
                {
                    int c = item.Col + k * dc, r = item.Row + k * dr;
                    Assert.Equal(item.PuzzleText[k], grid[c][r]);
                    // (c - dr, r - dc) turns the step sideways: for an across word (dc 1, dr 0) it
                    // checks the cells at rows r-1 and r+1 in the same column.
                    if (!covered[1 - item.Direction, c, r])
                    {
                        Assert.Equal('\0', at(c - dr, r - dc));
                        Assert.Equal('\0', at(c + dr, r + dc));
                    }
                }
            }
            form.Dispose();
            context.MainForm.Dispose();
        }

        /// <summary>
        /// A 6x6 puzzle; addItem takes clue, answer, row, column and direction, and the items are
        /// added out of numbering order.
        /// </summary>
        private static CrosswordSolutionPanel sample()
        {
            CrosswordSolutionPanel panel = new CrosswordSolutionPanel();
            panel.GridSize = 6;
            panel.init();
            panel.addItem("b", "cat", 2, 0, CrosswordSolutionPanel.DIRECTION_RIGHT);
            panel.addItem("a", "owl", 0, 3, CrosswordSolutionPanel.DIRECTION_RIGHT);
            panel.addItem("d", "ox", 4, 1, CrosswordSolutionPanel.DIRECTION_DOWN);
            panel.addItem("c", "tea", 2, 2, CrosswordSolutionPanel.DIRECTION_DOWN);
            panel.addItem("e", "ant", 4, 3, CrosswordSolutionPanel.DIRECTION_RIGHT);
            return panel;
        }

        [Fact]
        public void AcrossItemsAreNumberedByRowThenDownItemsByColumn()
        {
            CrosswordSolutionPanel panel = sample();
            Assert.NotNull(panel.Grid);
            // Across words are numbered by row (a at row 0, b at row 2, e at row 4), then down
            // words by column (d at column 1, c at column 2).
            Assert.Equal(new[] { "1-a", "2-b", "3-e" }, panel.Items1.ConvertAll(i => i.Clue));
            Assert.Equal(new[] { "4-d", "5-c" }, panel.Items2.ConvertAll(i => i.Clue));
            Assert.Equal("3-e", panel.getList().Items[2].Text);
            // A word added later renumbers the words and lists each clue once.
            panel.addItem("f", "eel", 3, 0, CrosswordSolutionPanel.DIRECTION_DOWN);
            Assert.NotNull(panel.Grid);
            Assert.Equal(new[] { "1-a", "2-b", "3-e" }, panel.Items1.ConvertAll(i => i.Clue));
            // eel sits at column 0, so it takes number 4 and pushes d and c to 5 and 6, while the
            // across numbers stay the same.
            Assert.Equal(new[] { "4-f", "5-d", "6-c" }, panel.Items2.ConvertAll(i => i.Clue));
            // The list still holds three entries, the number of across clues, after the down word
            // is added.
            Assert.Equal(3, panel.getList().Items.Count);
        }

        private static Bitmap paint(Control control, Rectangle clip)
        {
            // Paints through the protected OnPaint via reflection, with the same clip on the
            // Graphics and in the event args, into a bitmap the size of the control.
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SetClip(clip);
                control.GetType().GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new PaintEventArgs(g, clip) });
            }
            return bitmap;
        }

        [Fact]
        public void GridsPaintTheSameInAPartialRepaintAndAtAHeightOfAFewPixels()
        {
            CrosswordPanel grid = sample().getPuzzlePanel();
            grid.Size = new Size(121, 121);
            Rectangle part = new Rectangle(40, 10, 60, 40);
            using (Bitmap whole = paint(grid, grid.ClientRectangle))
            using (Bitmap partly = paint(grid, part))
            {
                // Only pixels inside the clip are compared, since a partial paint leaves the rest
                // of its bitmap untouched.
                for (int x = part.Left; x < part.Right; x++)
                    for (int y = part.Top; y < part.Bottom; y++)
                        Assert.Equal(whole.GetPixel(x, y), partly.GetPixel(x, y));
            }

            CrosswordPanel crossword = new CrosswordPanel();
            PuzzlePanel.PuzzlePanel puzzle = new PuzzlePanel.PuzzlePanel();
            puzzle.Size = crossword.Size = new Size(100, 20);
            using (Bitmap bitmap = new Bitmap(100, 20))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // A panel 20 pixels tall gives both panel kinds a font of size 1.
                Assert.Equal(1, crossword.getFont(g).Size);
                Assert.Equal(1, puzzle.getFont(g).Size);
            }
        }
    }
}
