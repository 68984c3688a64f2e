/*
 * Tests the word search games: both puzzle generators run on Demo.eln, solver ranking,
 * PuzzleSolutionPanel laying words in eight directions, guessing by mouse drag, and HTML export.
 * Private fields and handlers are reached through reflection. generate waits, pumping messages
 * with Application.DoEvents, until the form's solver field is null. Tests that need data create an
 * ELApplicationContext, whose static DataSet the forms and checks read, and dispose its MainForm
 * at the end.
 */
using System;
using System.IO;
using System.Linq;
using EasyLearn.Game;
using System.Reflection;
using System.Windows.Forms;
using PuzzlePanel;
using Xunit;

namespace EasyLearn.Tests
{
    public class WordSearchTests
    {
        // Column and row steps of the DIRECTION_* values 0 to 7.
        private static readonly int[] ColStep = { 1, 0, 1, 1, -1, 0, -1, -1 };
        /// <summary>
        /// For example, direction 3 steps one column right and one row up, and direction 7 steps
        /// one left and one up. The star test below checks all eight.
        /// </summary>
        private static readonly int[] RowStep = { 0, 1, 1, -1, 0, -1, 1, -1 };

        private static object field(object target, string name)
        {
            // Reads a private instance field of the object's runtime type, so it works for either
            // generator form.
            return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        private static void call(object target, string name, params object[] args)
        {
            target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>
        /// Generates a puzzle of Demo.eln's German words with the English clues, as the form's
        /// Generate button does, and returns the form once the search has finished.
        /// </summary>
        private static Form generate(Form form, string generateHandler)
        {
            ((ComboBox)field(form, "answersComboBox")).SelectedIndex = 1;
            ((ComboBox)field(form, "cluesComboBox")).SelectedIndex = 0;
            ((NumericUpDown)field(form, "sizeUpDown")).Value = 12;
            form.Show();
            // The sender is null and the args are empty, as in the other handler calls here.
            call(form, generateHandler, null, EventArgs.Empty);
            // A size changed during the search is for the next one.
            ((NumericUpDown)field(form, "sizeUpDown")).Value = 8;
            // Gives the search at most 30 seconds; the assertion after the loop fails if the
            // solver is still set.
            DateTime end = DateTime.Now.AddSeconds(30);
            while (field(form, "solver") != null && DateTime.Now < end)
                Application.DoEvents();
            Assert.Null(field(form, "solver"));
            return form;
        }

        private static void assertWordsReadAlongTheirDirections(Form form, bool eightDirections)
        {
            PuzzleSolutionPanel panel = (PuzzleSolutionPanel)field(form, "puzzleSolutionPanel1");
            // Still 12, because the size was changed to 8 only after the search began.
            Assert.Equal(12, panel.GridSize);
            Assert.True(panel.Items.Count > 5);
            foreach (Item item in panel.Items.Values)
            {
                // The 4-direction generator may only use directions 0 to 3; the 8-direction one
                // may use all eight.
                Assert.InRange(item.Direction, 0, eightDirections ? 7 : 3);
                for (int i = 0; i < item.PuzzleText.Length; i++)
                    Assert.Equal(item.PuzzleText[i], panel.Grid[item.Col + i * ColStep[item.Direction]][item.Row + i * RowStep[item.Direction]]);
                Translation row = ELApplicationContext.DataSet.Rows.Find(t => t.Data[0] == item.Clue);
                // Each clue is a row's first cell, and the word laid in the grid is that row's
                // second cell in lower case.
                Assert.Equal(row.Data[1].ToLower(), item.PuzzleText);
            }
        }

        [Fact]
        public void BothGeneratorsLayTheChosenWordsAlongTheirDirectionsWithTheirClues()
        {
            TestFolders.Reset();
            ELApplicationContext context = new ELApplicationContext();
            // The two generator forms name their Generate handlers differently.
            using (Form form = generate(new WordSearch4GenForm(), "Button1Click"))
                assertWordsReadAlongTheirDirections(form, false);
            using (Form form = generate(new WordSearch8GenForm(), "button1_Click"))
                assertWordsReadAlongTheirDirections(form, true);
            context.MainForm.Dispose();
        }

        [Fact]
        public void SolverRanksWordsByScoreAndGridsByLettersFirst()
        {
            TestFolders.Reset();
            ELApplicationContext context = new ELApplicationContext();
            GameSolver solver = new WoardSearchSolver4(null, ELApplicationContext.DataSet, 1, 12, 0);
            solver.solve(0);
            int[] scores = solver.WordsByScore.Select(w => w.Score).ToArray();
            // WordsByScore must be in ascending score order, and each word's ScoreInd must equal
            // its position.
            Assert.Equal(scores.OrderBy(s => s), scores);
            Assert.Equal(Enumerable.Range(0, scores.Length), solver.WordsByScore.Select(w => w.ScoreInd));
            // Letters count before connections: 22 letters with no connections score above 21
            // letters with 20 connections.
            Assert.True(new Grid(12) { Letters = 22 }.Score() > new Grid(12) { Letters = 21, Connections = 20 }.Score());
            context.MainForm.Dispose();
        }

        private static PuzzleSolutionPanel star()
        {
            PuzzleSolutionPanel panel = new PuzzleSolutionPanel();
            // A 7 by 7 grid with all eight four-letter words starting at the centre, row 3, column
            // 3; three steps from the centre each word ends on an edge, and all share its 'c'.
            panel.GridSize = 7;
            panel.init();
            string[] words = { "cart", "cold", "cube", "clay", "crow", "cash", "coin", "chip" };
            for (int direction = 0; direction < 8; direction++)
                panel.addItem("clue " + direction, words[direction], 3, 3, direction);
            return panel;
        }

        [Fact]
        public void PanelGridHoldsItemsInAllEightDirections()
        {
            PuzzleSolutionPanel panel = star();
            char[][] grid = panel.Grid;
            // panel.Grid is indexed as [column][row], while addItem takes the row before the
            // column.
            Assert.Equal('t', grid[6][3]);
            Assert.Equal('d', grid[3][6]);
            Assert.Equal('e', grid[6][6]);
            Assert.Equal('y', grid[6][0]);
            Assert.Equal('w', grid[0][3]);
            Assert.Equal('h', grid[3][0]);
            Assert.Equal('n', grid[0][6]);
            Assert.Equal('p', grid[0][0]);
            // One list entry for each word.
            Assert.Equal(8, panel.getList().Items.Count);
            // A word added later rebuilds the grid and the list, listing every clue once.
            panel.addItem("clue 8", "ox", 0, 1, PuzzleSolutionPanel.DIRECTION_RIGHT);
            // "ox" starts at row 0, column 1 and runs right, so 'x' is at column 2, row 0.
            Assert.Equal('x', panel.Grid[2][0]);
            Assert.Equal(9, panel.getList().Items.Count);
        }

        private static void drag(PuzzlePanel.PuzzlePanel grid, int col1, int row1, int col2, int row2)
        {
            double w = grid.ClientRectangle.Width / 7.0;
            double h = grid.ClientRectangle.Height / 7.0;
            // Cells are a seventh of the client size; at gives the pixel centre of a cell. With a
            // width of 350, column 3 is at x = 175.
            Func<int, int, MouseEventArgs> at = (c, r) => new MouseEventArgs(MouseButtons.Left, 1, (int)((c + 0.5) * w), (int)((r + 0.5) * h), 0);
            call(grid, "PuzzlePanel_MouseDown", grid, at(col1, row1));
            call(grid, "PuzzlePanel_MouseMove", grid, at(col2, row2));
            // Down, move and up are sent in that order as one drag, with the panel itself as
            // sender.
            call(grid, "PuzzlePanel_MouseUp", grid, at(col2, row2));
        }

        [Fact]
        public void DragAcrossTheSelectedCluesWordMarksItFoundAndAnotherDragDoesNot()
        {
            PuzzleSolutionPanel panel = star();
            Form form = new Form();
            form.Controls.Add(panel);
            form.Show();
            Assert.NotNull(panel.Grid);
            // Clue 7 runs up-left from the centre to column 0, row 0; clue 1 runs down from the
            // centre to column 3, row 6.
            Item upLeft = panel.Items["clue 7"];
            Item down = panel.Items["clue 1"];
            down.Selected = true;
            // Read backwards, from its last letter to its first, the word does not count.
            drag(panel.getPuzzlePanel(), 3, 6, 3, 3);
            Assert.False(down.Guessed);
            drag(panel.getPuzzlePanel(), 3, 3, 3, 6);
            Assert.True(down.Guessed);
            down.Selected = false;
            upLeft.Selected = true;
            // Ending at column 1, row 1 covers only three of the four letters, so the word is not
            // found.
            drag(panel.getPuzzlePanel(), 3, 3, 1, 1);
            Assert.False(upLeft.Guessed);
            drag(panel.getPuzzlePanel(), 3, 3, 0, 0);
            Assert.True(upLeft.Guessed);

            // Snapped to a diagonal, a drag towards the edge stops at the edge.
            panel.init();
            // "mole" starts at column 0, row 3 and runs down-right to column 3, row 6.
            panel.addItem("clue", "mole", 3, 0, PuzzleSolutionPanel.DIRECTION_DOWN_RIGHT);
            Item mole = panel.Items["clue"];
            Assert.Equal('m', panel.Grid[0][3]);
            mole.Selected = true;
            // The drag ends at column 4, row 5, off the word's diagonal; the assertion holds only
            // if it is taken as reaching 'e' at column 3, row 6.
            drag(panel.getPuzzlePanel(), 0, 3, 4, 5);
            Assert.True(mole.Guessed);
            // A panel of its own, with no solution panel, takes a drag too.
            drag(new PuzzlePanel.PuzzlePanel(), 0, 0, 1, 1);
            form.Dispose();
        }
        private static void answerDialogs(Form form, string title, string path)
        {
            // Answers InputBox with the title and the save dialog (Mono's own form) with the path.
            FileDialog saveDialog = (FileDialog)field(form, "saveFileDialog1");
            // A timer is used because both dialogs are modal while Button3Click runs. It keeps
            // ticking after answering the input box so that a later tick can answer the save
            // dialog, and it stops only then.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    if (open.Text == "HTML" && open.Visible)
                    {
                        open.Controls.OfType<TextBox>().First().Text = title;
                        open.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                        return;
                    }
                }
                // The save dialog is answered through its private form, file name box and save
                // button.
                Form dialogForm = (Form)typeof(FileDialog).GetField("form", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(saveDialog);
                if (dialogForm != null && dialogForm.Visible)
                {
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(saveDialog)).Text = path;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(saveDialog)).PerformClick();
                    timer.Stop();
                }
            };
            timer.Start();
        }

        [Fact]
        public void HtmlExportWritesTheGridAndTheWordsSortedByClue()
        {
            TestFolders.Reset();
            ELApplicationContext context = new ELApplicationContext();
            WordSearch4GenForm form = new WordSearch4GenForm();
            form.Show();
            ((ComboBox)field(form, "cluesComboBox")).SelectedIndex = 1;
            Translation dog = new Translation("1", "A", new[] { "dog", "Hund" });
            Translation cat = new Translation("2", "A", new[] { "cat", "die \"Katze\"" });
            Grid grid = new Grid(4);
            grid.Steps.Add(new Step { Word = new Word(dog, 0, 0), Row = 0, Col = 0, Direction = GameSolver.DIRECTION_RIGHT });
            // A 4 by 4 grid with "dog" across row 0 and "cat" down column 0 from row 1. Read row
            // by row, with a space for each empty cell, this gives "dog c   a   t   ".
            grid.Steps.Add(new Step { Word = new Word(cat, 0, 1), Row = 1, Col = 0, Direction = GameSolver.DIRECTION_DOWN });
            // Setting the private grid lets the export run without a search.
            typeof(WordSearch4GenForm).GetField("grid", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, grid);
            PuzzleSolutionPanel panel = (PuzzleSolutionPanel)field(form, "puzzleSolutionPanel1");
            panel.GridSize = 4;
            panel.init();
            foreach (Step step in grid.Steps)
                panel.addItem(step.Word.Translation.Data[1], step.Word.Text, step.Row, step.Col, step.Direction);
            string path = Path.Combine(TestFolders.Root, "puzzle.htm");

            // An ampersand and angle brackets test HTML escaping of the title, and the quoted clue
            // tests escaping inside a JavaScript string.
            answerDialogs(form, "Pets & <co>", path);
            call(form, "Button3Click", null, EventArgs.Empty);

            string page = File.ReadAllText(path);
            Assert.Contains("<title>Pets &amp; &lt;co&gt;</title>", page);
            // Clues are sorted and each word keeps its clue's position, so "cat" comes before
            // "dog" although "dog" was added first.
            Assert.Contains("var size = 4;\nvar gridText = \"dog c   a   t   \"\nsize=4;\n;\n"
                + "var wordsClue = [\n\"die \\\"Katze\\\"\",\"Hund\"];\nvar wordsGrid = [\n\"cat\",\"dog\"];\n", page);
            // The page must include the help text read from the program's resources.
            Assert.Contains(Util.getResStr("wordSearch4HTMLHelp"), page);
            form.Dispose();
            context.MainForm.Dispose();
        }
    }
}
