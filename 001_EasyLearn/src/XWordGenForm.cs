/*
 * Fills two drop-downs with the loaded data set's column names, and on the button starts an
 * XWordSolver with the answer column, grid size and clue column. The solver field is non-null only
 * while a search runs. A second click or the solver's Finished event leads to finished, which
 * cancels and waits, clears the field and draws the best grid with clues from the clue column.
 * Closing the form cancels a running search.
 */
using System;
using System.Windows.Forms;
using EasyLearn.Game;

namespace EasyLearn
{
    /// <summary>
    /// Generates a crossword of one column's words with another column's clues, and lets the user
    /// solve it.
    /// </summary>
    public partial class XWordGenForm : Form
    {
        private DataSet dataSet;
        private GameSolver solver;

        public XWordGenForm()
        {
            InitializeComponent();
            Util.log("XGF.XGF/1");
            dataSet = ELApplicationContext.DataSet;
            foreach (string name in dataSet.ColumnNames)
            {
                answersComboBox.Items.Add(name);
                cluesComboBox.Items.Add(name);
            }
            // With no columns nothing is selected and both indexes stay -1.
            if (dataSet.ColumnNames.Length > 0)
            {
                answersComboBox.SelectedIndex = 0;
                cluesComboBox.SelectedIndex = 0;
            }
        }

        private void finished(GameSolver solver)
        {
            Cursor = Cursors.WaitCursor;
            // A click during the search ends it here with the best grid so far.
            solver.CancelAndWait();
            Cursor = Cursors.Default;
            this.solver = null;
            // When no grid was found, the panel keeps whatever puzzle it showed before.
            if (solver.BestGrid != null)
            {
                crosswordSolutionPanel1.GridSize = solver.BestGrid.Size;
                crosswordSolutionPanel1.init();
                foreach (Step step in solver.BestGrid.Steps)
                {
                    // The clue is the same translation's text in the clue column; the answer is
                    // the placed word's text.
                    crosswordSolutionPanel1.addItem(step.Word.Translation.Data[cluesComboBox.SelectedIndex], step.Word.Text,
                                                    step.Row, step.Col, step.Direction);
                }
                crosswordSolutionPanel1.Refresh();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (solver == null)
            {
                // Size and columns are read once here, so changes made during the search apply
                // only to the next one.
                solver = new XWordSolver(this, dataSet, answersComboBox.SelectedIndex, (int)sizeUpDown.Value, cluesComboBox.SelectedIndex);
                solver.Finished += finished;
                Cursor = Cursors.AppStarting;
                solver.Start();
            }
            else
            {
                finished(solver);
            }
        }

        private void XWordGenForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (solver != null)
                solver.CancelAndWait();
        }
    }
}
