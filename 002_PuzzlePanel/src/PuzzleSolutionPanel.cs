/*
 * Holds the puzzle's words as Items keyed by clue, lays them into a char grid, and pairs a clue
 * list and a help check box with the embedded PuzzlePanel that draws and plays the grid. Callers
 * run init, then addItem for each word. The grid is built lazily on the first read of Grid, and
 * that read also refills the clue list, so the list stays empty until something reads Grid. While
 * painting, the PuzzlePanel reads Grid, Items, StepSelected and Help, and changes to the selection
 * or the check box repaint it through Refresh.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PuzzlePanel	
{
	public partial class PuzzleSolutionPanel: UserControl
    {
        /// <summary>
        /// Direction codes for Item.Direction; reloadGrid and PuzzlePanel turn each code into a
        /// column step and a row step of -1, 0 or 1.
        /// </summary>
        public const int DIRECTION_RIGHT = 0;
        public const int DIRECTION_DOWN = 1;
        public const int DIRECTION_DOWN_RIGHT = 2; //not applicable in a traditional crossword puzzle
        public const int DIRECTION_UP_RIGHT = 3; //not applicable in a traditional crossword puzzle

        public const int DIRECTION_LEFT = 4;
        public const int DIRECTION_UP = 5;
        public const int DIRECTION_DOWN_LEFT = 6; //not applicable in a traditional crossword puzzle
        public const int DIRECTION_UP_LEFT = 7; //not applicable in a traditional crossword puzzle


        /// <summary>
        /// Keyed by clue, so entries stay in clue order and each clue can appear only once.
        /// </summary>
        private SortedList<String, Item> items;
        public SortedList<String, Item> Items
        {
            get
            {
                return items;
            }
            set
            {
                this.items = value;
            }
        }

        /// <summary>
        /// Letters indexed [column][row]; null means the grid is rebuilt from items on the next
        /// read of Grid.
        /// </summary>
        private char[][] grid;

        public PuzzleSolutionPanel()
        {
            InitializeComponent();
            puzzlePanel1.SolutionPanel = this;
        }

        //-------------------------------
        public void init()
        {
            items = new SortedList<String, Item>();
            clueListView.Items.Clear();
        }

        //-------------------------------
        public void addItem(String clue, String text, int row, int col, int direction)
        {
            Item i = new Item(clue, text, row, col, direction);
            // init must run first because items starts null, and SortedList.Add throws
            // ArgumentException for a clue already present. Clearing grid makes the next read lay
            // out the new word.
            items.Add(clue, i);
            grid = null;
        }

        //-------------------------------
        public void setGrid(char[][] grid)
        {
            // A grid set here is used as given until the next addItem discards it, and setting it
            // does not refill the clue list.
            this.grid = grid;
        }

        public PuzzlePanel getPuzzlePanel()
        {
          return puzzlePanel1;
        }

        public ListView getList()
        {
          return clueListView;
        }

        public char[][] Grid
        {
            get
            {
                if (grid == null) reloadGrid();
                return grid;
            }
        }

        //-------------------------------
        private void reloadGrid()
        {
            // Builds a fresh GridSize by GridSize array of '\0', which PuzzlePanel treats as
            // empty.
            grid = new char[GridSize][];
            for (int i = 0; i < GridSize; i++)
                    grid[i] = new char[GridSize];
            
            if (items != null)
            {
                clueListView.Items.Clear();
                //add new content
                foreach (Item item in items.Values)
                {
                    clueListView.Items.Add(item);
                    
                    int xestep = 0;
                    int yestep = 0;
                    if (item.Direction == DIRECTION_RIGHT || item.Direction == DIRECTION_DOWN_RIGHT || item.Direction == DIRECTION_UP_RIGHT)
                        xestep = 1;
                    else if (item.Direction == DIRECTION_LEFT || item.Direction == DIRECTION_DOWN_LEFT || item.Direction == DIRECTION_UP_LEFT)
                        xestep = -1;
                    if (item.Direction == DIRECTION_DOWN || item.Direction == DIRECTION_DOWN_RIGHT || item.Direction == DIRECTION_DOWN_LEFT)
                        yestep = 1;
                    else if (item.Direction == DIRECTION_UP || item.Direction == DIRECTION_UP_RIGHT || item.Direction == DIRECTION_UP_LEFT)
                        yestep = -1;
                    
                    // Writes each letter along the word's step from (Col, Row); every word must
                    // fit inside GridSize, and where words cross, the one later in clue order
                    // overwrites.
                    for (int i = 0; i < item.PuzzleText.Length; i++)
                        grid[item.Col + i * xestep][item.Row + i * yestep] = item.PuzzleText[i];
                }
            }

        }

        /// <summary>
        /// Stored in the grid control, so both panels always use the same size.
        /// </summary>
        public int GridSize
        {
            get 
            {
                return puzzlePanel1.GridSize;
            }
            set
            {
                puzzlePanel1.GridSize = value;
            }
        }

        /// <summary>
        /// Repaints the grid too: under Mono, Refresh reaches only the panel's direct children,
        /// and the grid sits inside the split container.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            puzzlePanel1.Refresh();
        }

        public Item StepSelected()
        {
            // Returns null when no clue is selected, which turns off both the highlight and guess
            // checking.
            if (clueListView.SelectedItems == null || clueListView.SelectedItems.Count == 0) return null;
            return (Item)clueListView.SelectedItems[0];
        }

        public Boolean Help()
        {
            return helpCheckBox.Checked;
        }

        //------------------------------
        private void clueListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Repaints so the yellow highlight follows the new selection.
            this.Refresh();
        }

        //------------------------------
        private void helpCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Repaints so the highlight appears or disappears with the check box.
            this.Refresh();
        }
	}
}
