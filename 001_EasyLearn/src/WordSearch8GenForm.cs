/*
 * Builds an 8-direction word search from a chosen dataset column and shows it in a puzzle panel,
 * then prints it or exports it as a playable HTML page. The generate button drives a background
 * solver: the first click starts it, and a second click or the solver's own Finished event both
 * run finished(), which stops it and copies its best grid into the panel. The grid field and the
 * panel's contents are the shared state that printing and HTML export read afterwards, so
 * generation has to finish before either gives a filled result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using EasyLearn.PrintPreview;
using EasyLearn.Game;
using PuzzlePanel;

namespace EasyLearn
{
    /// <summary>
    /// This is the word search 8 generator... this includes generation and output and the solving GUI.
    /// </summary>
    public partial class WordSearch8GenForm : Form
    {
        private List<Translation> usedTranslations;
        private DataSet dataSet;
        private GameSolver solver;
        private Grid grid;

        public WordSearch8GenForm()
        {
            InitializeComponent();
            Util.log("WPG.WPG/1");
            usedTranslations = ELApplicationContext.getUsedTranslations();
            Util.log("WPG.WPG/2");
            dataSet = ELApplicationContext.DataSet;
            Util.log("WPG.WPG/3");
            string[] columnNames = dataSet.ColumnNames;
            Util.log("PF.PF/5");
            // Both combo boxes list the same column names, so one index serves as the answer
            // column and the other as the clue column into each translation's Data.
            foreach (string str in columnNames)
            {
                Util.log("WPG.WPG/6");
                answersComboBox.Items.Add(str);
                Util.log("WPG.WPG/7");
                cluesComboBox.Items.Add(str);
            }
            // With no columns, neither box gets a selection and both SelectedIndex values stay -1
            // when passed to the solver.
            if (columnNames.Length > 0)
            {
                Util.log("WPG.WPG/8");
                answersComboBox.SelectedIndex = 0;
                Util.log("WPG.WPG/9");
                cluesComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Runs both on the solver's Finished event and from a second generate click; waiting for
        /// the cancel before reading BestGrid means the grid is no longer being changed while it is
        /// copied.
        /// </summary>
        private void finished(GameSolver solver)
        {
            this.Cursor = Cursors.WaitCursor;
            solver.CancelAndWait();
            this.Cursor = Cursors.Default;
            // Clearing the field makes the next generate click start a new solver instead of
            // stopping this one.
            this.solver = null;
            if (solver.BestGrid != null)
            {
                this.grid = solver.BestGrid;
                this.puzzleSolutionPanel1.GridSize = this.grid.Size;
                this.puzzleSolutionPanel1.init();
                foreach (Step step in solver.BestGrid.Steps)
                {
                    // Each placed word is shown in the panel with the clue from the selected clue
                    // column, not with its grid text.
                    this.puzzleSolutionPanel1.addItem(step.Word.Translation.Data[cluesComboBox.SelectedIndex],
                        step.Word.Text, step.Row, step.Col, step.Direction);
                }
                this.puzzleSolutionPanel1.Refresh();
            }
        }

        /// <summary>
        /// Acts as a start/stop toggle: a running solver is stopped and its best result so far is
        /// kept.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (this.solver == null)
            {
                this.solver = new WoardSearchSolver8(this, dataSet, answersComboBox.SelectedIndex,
                                                     (int) sizeUpDown.Value, cluesComboBox.SelectedIndex);
                this.solver.Finished += new GameSolver.MatchEvent(finished);
                this.Cursor = Cursors.AppStarting;
                this.solver.Start();
            }
            else
                finished(this.solver as Game.GameSolver);
        }

        private void WordPuzzleGen_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops a running solver before the form goes away.
            if (this.solver != null)
                this.solver.CancelAndWait();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            PrintPreviewForm ppf = new PrintPreview.PrintPreviewForm(printDocument1);
            ppf.ShowDialog();
            ppf.Dispose();
        }

        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // The first printList call has tryOnly set, so it only measures how wide the word list
            // needs to be beside the grid.
            float height = Math.Max(puzzleSolutionPanel1.getPuzzlePanel().Height, puzzleSolutionPanel1.getList().Height);
            float width = puzzleSolutionPanel1.getPuzzlePanel().Width + printList(e.Graphics, puzzleSolutionPanel1.getList(), e.MarginBounds,
                new Point(puzzleSolutionPanel1.getPuzzlePanel().Width, puzzleSolutionPanel1.getPuzzlePanel().Height), true);
            e.Graphics.SetClip(e.MarginBounds);

            // The smaller ratio fits both height and width; for example, 900x650 margins and
            // content 600 high by 1300 wide give min(1.5, 0.5) = 0.5.
            float scale = Math.Min((float)e.MarginBounds.Height / height, (float)e.MarginBounds.Width / width);
            e.Graphics.ScaleTransform(scale, scale);

            // After ScaleTransform, the margin rectangle is divided by the scale so that it still
            // matches the page margins in the scaled coordinates.
            e.Graphics.SetClip(new RectangleF((float)e.MarginBounds.X / scale, (float)e.MarginBounds.Y / scale,
                (float)e.MarginBounds.Width / scale, (float)e.MarginBounds.Height / scale));
            puzzleSolutionPanel1.getPuzzlePanel().drawGrid(e.Graphics);
            printList(e.Graphics, puzzleSolutionPanel1.getList(), new RectangleF((float)e.MarginBounds.X / scale, 
                (float)e.MarginBounds.Y / scale,
                (float)e.MarginBounds.Width / scale, (float)e.MarginBounds.Height / scale),
                new Point(puzzleSolutionPanel1.getPuzzlePanel().Width, puzzleSolutionPanel1.getPuzzlePanel().Height), false);
            // Everything is scaled onto one page.
            e.HasMorePages = false;
        }

        private int printList(Graphics g, ListView list, RectangleF pageMargins, Point leftSize, bool tryOnly)
        {
            // The list starts 10 units to the right of the grid, which has width leftSize.X.
            int x = (int)(pageMargins.X + (float)leftSize.X + 10);
            int y = (int)pageMargins.Y;
            Font font = this.puzzleSolutionPanel1.getPuzzlePanel().getFont(g);
            string allWords = "";
            foreach (ListViewItem item in list.Items)
            {
                allWords += (allWords.Equals("") ? "" : ", ") + item.Text;
            }
            int pos=0;
            int widthUsed = 50;
            StringFormat format = new StringFormat();
            // Widens the layout box by 10 from 50 until MeasureString reports that every character
            // fits within the grid's height; the final width is returned and used for the drawn
            // box. An empty list skips the loop and gives 50.
            while (pos < allWords.Length)
            {
                int len;
                g.MeasureString(allWords, font, new SizeF(widthUsed, leftSize.Y), format,
                    out pos, out len);
                widthUsed += 10;
             }
            format.Dispose();
            if (!tryOnly)
            g.DrawString(allWords, font, Brushes.Black, new Rectangle(x, y, widthUsed, leftSize.Y));
            return widthUsed;
        }

        private void WordSearch8GenForm_Layout(object sender, LayoutEventArgs e)
        {
            // cheep trick to resize elements as I dont actually want proper layout.
            this.puzzleSolutionPanel1.Height = this.ClientRectangle.Height - 70;
        }

        /// <summary>
        /// Convert a normal char the the HTML version.
        /// </summary>
        private string charToHTML(char c)
        {
            // Control characters become spaces, since c == 10 is already covered by c < 32.
            if (c < 32 || c == 10)
                return " ";
            if (c == '"' || c == '\\' || c == '\'' || c == '<' || c == '>' || c == '&'
                || c == '\u2028' || c == '\u2029')
                return "\\u" + ((int)c).ToString("x4");
            return c + "";
        }

        private string stringToHTML(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                sb.Append(charToHTML(c));
            }
            return sb.ToString();
        }

        // The single button for HTML generation and output.
        private void button3_Click(object sender, EventArgs e)
        {
            // A null title means the input box was cancelled, so nothing is written.
            string title = InputBox.getText("HTML", Util.getResStr("getHTMLTitle"));
            if (title == null)
                return;
            string result = WordSearchToHtml.HtmlHeadStyle + System.Net.WebUtility.HtmlEncode(title) + WordSearchToHtml.HtmlTitleScriptStart;
            result += "var size = " + puzzleSolutionPanel1.GridSize + ";\n" + "var gridText = \"";
            // The outer index is used as the second grid index, so gridText lists the cells with
            // the first index varying fastest.
            for (int i = 0; i < puzzleSolutionPanel1.GridSize; i++)
            {
                for (int j = 0; j < puzzleSolutionPanel1.GridSize; j++)
                    result += charToHTML(puzzleSolutionPanel1.Grid[j][i]);
            }
            // The leading quote closes the gridText literal; size is then set again from the
            // generated grid when one exists.
            result += "\"\nsize=" + (grid != null ? grid.Size : puzzleSolutionPanel1.GridSize) + ";\n"; 
            string wordsStrClues = "";
            string wordsStrGrid = "";
            if (grid != null)
            {
                List<Step> steps = grid.Steps;
                // Sorting by clue text orders the game's clue list alphabetically; because both
                // arrays are built in the same loop, wordsClue[k] and wordsGrid[k] still refer to
                // the same word.
                steps.Sort((s1, s2) => s1.Word.Translation.Data[cluesComboBox.SelectedIndex]
                        .CompareTo(s2.Word.Translation.Data[cluesComboBox.SelectedIndex]));
                foreach (Step step in steps)
                {
                    if (!wordsStrClues.Equals(""))
                    {
                        wordsStrClues += ",";
                        wordsStrGrid += ",";
                    }
                    wordsStrClues += "\"" + stringToHTML(step.Word.Translation.Data[cluesComboBox.SelectedIndex]) + "\"";
                    wordsStrGrid += "\"" + stringToHTML(step.Word.Text) + "\"";
                }
            }
            result += ";\nvar wordsClue = [\n" + wordsStrClues + "];\n" + "var wordsGrid = [\n" + wordsStrGrid + "];\n"; 
            result += WordSearchToHtml.GridRenderScript + Util.getResStr("wordSearch8HTMLHelp") + WordSearchToHtml.GameLogicScript;
            result += Util.getResStr("congratulationsYouWon");
            result += WordSearchToHtml.ScriptFooter;
            // FileMode.Create overwrites an existing file, and closing the writer also closes the
            // underlying stream.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                System.IO.FileStream stream = new System.IO.FileStream(saveFileDialog1.FileName,
                    System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                System.IO.StreamWriter sw = new System.IO.StreamWriter(stream);
                sw.Write(result);
                sw.Flush();
                sw.Close();
            }
        }
    }
}
