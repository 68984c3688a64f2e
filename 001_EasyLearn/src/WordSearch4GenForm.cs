/*
 * Lets the user pick an answer column, a clue column and a grid size, runs a WoardSearchSolver4
 * search, and shows the best grid it found in the puzzle panel. The same click that starts a
 * search also stops it early. The result can then be printed on one page as the grid beside a
 * comma-separated word list, or saved as a self-contained interactive HTML page. The solver and
 * grid fields carry state between these handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Text;
using EasyLearn.PrintPreview;
using PuzzlePanel;
using EasyLearn.Game;

namespace EasyLearn
{
    public partial class WordSearch4GenForm : Form
    {

        List<Translation> usedTranslations;
        DataSet dataSet;
        /// <summary>
        /// Non-null only while a search is running; Button1Click uses it to choose between starting
        /// and stopping, and finished clears it.
        /// </summary>
        GameSolver solver;
        /// <summary>
        /// Best grid from the last finished search, or null before any search has produced one; the
        /// HTML export checks for null.
        /// </summary>
        Grid grid;

        public WordSearch4GenForm()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            Util.log("WPG.WPG/1");
            usedTranslations = ELApplicationContext.getUsedTranslations();
            Util.log("WPG.WPG/2");
            dataSet = ELApplicationContext.DataSet;
            Util.log("WPG.WPG/3");
            String[] names = dataSet.ColumnNames;
            Util.log("PF.PF/5");
            // Both combo boxes get the same names in the same order, so a SelectedIndex can be
            // used directly as a column index into Translation.Data and by the solver.
            foreach (String name in names) {
                Util.log("WPG.WPG/6");
                answersComboBox.Items.Add(name);
                Util.log("WPG.WPG/7");
                cluesComboBox.Items.Add(name);
            }
            // With no columns, both selections stay at -1.
            if (names.Length > 0) {
                Util.log("WPG.WPG/8");
                answersComboBox.SelectedIndex = 0;
                Util.log("WPG.WPG/9");
                cluesComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Cancels and waits before reading BestGrid, so the result is not read while the search is
        /// still running. Clue texts use the clue column selected now, which may differ from the
        /// one passed to the solver.
        /// </summary>
        private void finished(GameSolver solver)
        {
            Cursor = Cursors.WaitCursor;
            solver.CancelAndWait();
            Cursor = Cursors.Default;

            this.solver = null;

            // If the search produced no grid, the panel and the grid field keep their previous
            // contents.
            if (solver.BestGrid != null) {
                grid = solver.BestGrid;
                puzzleSolutionPanel1.GridSize = grid.Size;
                puzzleSolutionPanel1.init();
                foreach (Step step in solver.BestGrid.Steps) {
                    puzzleSolutionPanel1.addItem(step.Word.Translation.Data[cluesComboBox.SelectedIndex], step.Word.Text,
                                                 step.Row, step.Col, step.Direction);
                }
                puzzleSolutionPanel1.Refresh();
            }

        }


        /// <summary>
        /// The first click starts a search in the background. A second click while it runs stops it
        /// and shows the best grid found so far.
        /// </summary>
        void Button1Click(object sender, EventArgs e) {
            if (solver == null) {
                solver = new WoardSearchSolver4(this, dataSet, answersComboBox.SelectedIndex, (int)sizeUpDown.Value, cluesComboBox.SelectedIndex);
                solver.Finished += finished;
                Cursor = Cursors.AppStarting;
                solver.Start();
            } else {
                finished(solver);
            }
        }
        
        /// <summary>
        /// Waits for the search to stop so it does not outlive the form.
        /// </summary>
        void WordPuzzleGen_FormClosing(object sender, FormClosingEventArgs e) {
            if (solver != null)
                solver.CancelAndWait();
        }
        
        void Button2Click(object sender, EventArgs e) {
            PrintPreviewForm preview = new PrintPreviewForm(printDocument1);
            preview.ShowDialog();
            preview.Dispose();
        }
        
        /// <summary>
        /// Scales the drawing so the grid and the word list fit the page margins. Example: margins
        /// 700×900, grid panel 400×400 and a 260-wide list give min(900/400, 700/660), a scale of
        /// about 1.06.
        /// </summary>
        void PrintDocument1PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
            // drawing scale
            float minResolution = Math.Max(puzzleSolutionPanel1.getPuzzlePanel().Height, puzzleSolutionPanel1.getList().Height);
            float minWidth = puzzleSolutionPanel1.getPuzzlePanel().Width + printList(e.Graphics, puzzleSolutionPanel1.getList(), e.MarginBounds, 
                                 new Point(puzzleSolutionPanel1.getPuzzlePanel().Width, puzzleSolutionPanel1.getPuzzlePanel().Height), true);
            e.Graphics.SetClip(e.MarginBounds);
            float scale = (float) Math.Min((double) e.MarginBounds.Height / minResolution, (double) e.MarginBounds.Width / minWidth);
            
            e.Graphics.ScaleTransform(scale, scale);
            // The clip and the origin are divided by the scale so that, after ScaleTransform, they
            // still match the page margins.
            e.Graphics.SetClip(new RectangleF(e.MarginBounds.X / scale, e.MarginBounds.Y / scale, e.MarginBounds.Width / scale, e.MarginBounds.Height / scale));
            puzzleSolutionPanel1.getPuzzlePanel().drawGrid(e.Graphics);
            printList(e.Graphics, puzzleSolutionPanel1.getList(), 
                      new RectangleF(e.MarginBounds.X / scale, e.MarginBounds.Y / scale, e.MarginBounds.Width / scale, e.MarginBounds.Height / scale), 
                                 new Point(puzzleSolutionPanel1.getPuzzlePanel().Width, puzzleSolutionPanel1.getPuzzlePanel().Height), false);

            // Always prints a single page.
            e.HasMorePages = false;
        }
        
        /// <summary>
        /// Joins the item texts with ", " and widens a 50-pixel box in 10-pixel steps until
        /// MeasureString fits every character within leftSize.Y. The increment follows each
        /// measurement, so a text that first fits at 70 gives 80. An empty list returns 50. With
        /// tryOnly set, the text is measured but not drawn.
        /// </summary>
        int printList(Graphics g, ListView list, RectangleF pageMargins, Point leftSize, bool tryOnly) {
            // The list starts 10 pixels to the right of the grid.
            int x = (int)(pageMargins.X + leftSize.X + 10);
            int y = (int)pageMargins.Y;
            int height = leftSize.Y;
            Font font = puzzleSolutionPanel1.getPuzzlePanel().getFont(g);

            string text = "";
            foreach (ListViewItem item in list.Items) {
                text = text + (text.Equals("") ? "" : ", ") + item.Text;
            }
            int lastSymbol = 0;
            int width = 50;
            StringFormat format = new StringFormat();
            while (lastSymbol < text.Length) {
                int lastRowLen;
                g.MeasureString(text, font, new SizeF(width, leftSize.Y), format, out lastSymbol, out lastRowLen);
                width = width + 10;
            }
            format.Dispose();
            if (!tryOnly)
                g.DrawString(text, font, Brushes.Black, new Rectangle(x, y, width, height));
            return width;
        }
        
        
        void WordSearch4GenFormLayout(object sender, LayoutEventArgs e) {
            // Leaves 70 pixels of client height outside the puzzle panel.
            puzzleSolutionPanel1.Height = this.ClientRectangle.Height - 70;
        }

        string charToHTML(char c) {
            StringBuilder sb = new StringBuilder();
            appendScriptChar(sb, c);
            return sb.ToString();
        }

        string stringToHTML(string text) {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text) {
                appendScriptChar(sb, c);
            }
            return sb.ToString();
        }

        private static void appendScriptChar(StringBuilder sb, char c) {
            if (c < ' ')
                sb.Append(" ");
            else if (c == '\\' || c == '"' || c == '\'')
                sb.Append('\\').Append(c);
            else if (c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                sb.Append("\\u").Append(((int)c).ToString("x4"));
            else
                sb.Append(c);
        }

        void Button3Click(object sender, EventArgs e) {
            // A null title means the input box was cancelled, so nothing is written.
            String title = InputBox.getText("HTML", Util.getResStr("getHTMLTitle"));
            if (title == null)
                return;

            // The title goes into HTML markup, so it is HTML-encoded; grid and word data go into
            // script strings and use appendScriptChar instead.
            String text = WordSearchToHtml.HtmlHeadStyle + System.Net.WebUtility.HtmlEncode(title) + WordSearchToHtml.HtmlTitleScriptStart;
            
            text += "var size = " + puzzleSolutionPanel1.GridSize + ";\nvar gridText = \"";
            // Cells are written row by row, but the panel's Grid is indexed column first, giving a
            // string of size × size characters.
            for (int r = 0; r < puzzleSolutionPanel1.GridSize; r++) {
                for (int c = 0; c < puzzleSolutionPanel1.GridSize; c++) {
                     text += charToHTML(puzzleSolutionPanel1.Grid[c][r]);
                }
            }
            text += "\"\nsize=" + (grid != null ? grid.Size : puzzleSolutionPanel1.GridSize) + ";\n";
            
            string wordsClue = ""; 
            string wordsGrid = "";
            if (grid != null) {
                List<Step> steps = grid.Steps;
                // Sorts the steps by clue text so the two arrays come out in the same order.
                steps.Sort(delegate(Step s1, Step s2) { return s1.Word.Translation.Data[cluesComboBox.SelectedIndex].CompareTo(s2.Word.Translation.Data[cluesComboBox.SelectedIndex]); });
                foreach (Step step in steps) {
                    // The comma goes before every entry except the first, so index i in wordsClue
                    // always pairs with index i in wordsGrid.
                    if (!wordsClue.Equals("")) {
                        wordsClue += ",";
                        wordsGrid += ",";
                    }
                    wordsClue += "\"" + stringToHTML(step.Word.Translation.Data[cluesComboBox.SelectedIndex]) + "\"";
                    wordsGrid += "\"" + stringToHTML(step.Word.Text) + "\"";
                }
            }

            text += ";\nvar wordsClue = [\n" + wordsClue + "];\nvar wordsGrid = [\n" + wordsGrid + "];\n";
            text += WordSearchToHtml.GridRenderScriptCompact;
            // Localized help and win texts are placed between the script pieces.
            text += Util.getResStr("wordSearch4HTMLHelp");
            text += WordSearchToHtml.GameLogicScriptCompact;
            text += Util.getResStr("congratulationsYouWon");
            text += WordSearchToHtml.ScriptFooterCompact;
            
            
            // FileMode.Create replaces an existing file with the same name.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                FileStream stream = 
                    new FileStream(saveFileDialog1.FileName, 
                                   FileMode.Create, FileAccess.Write, FileShare.None);
                StreamWriter writer = new StreamWriter(stream);
                writer.Write(text);
                writer.Flush();
                writer.Close();
            }
        }
        
    }
}
