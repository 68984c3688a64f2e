/*
 * Hosts the crossword grid next to two clue lists and an answer box, and holds the puzzle data the
 * grid draws from. Callers run init, then addItem for each word; down words go to the second list
 * and all other words to the first. Adding a word drops the cached grid, so the next read of Grid
 * rebuilds the character grid, sorts both lists, numbers the words and refills the list views.
 * Picking a clue makes it the grid's edited word and readies the answer box, where Enter marks the
 * word guessed on an exact match. Each change ends in Refresh so the grid repaints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PuzzlePanel
{
    public partial class CrosswordSolutionPanel : UserControl
    {
        /// <summary>
        /// Only DIRECTION_RIGHT and DIRECTION_DOWN step from cell to cell when the grid is built,
        /// drawn or hit-tested; a word with any other value stays on its start cell.
        /// </summary>
        public const int DIRECTION_RIGHT = 0;
        public const int DIRECTION_DOWN = 1;
        public const int DIRECTION_DOWN_RIGHT = 2;
        public const int DIRECTION_UP_RIGHT = 3;
        public const int DIRECTION_LEFT = 4;
        public const int DIRECTION_UP = 5;
        public const int DIRECTION_DOWN_LEFT = 6;
        public const int DIRECTION_UP_LEFT = 7;

        private System.Windows.Forms.SplitContainer splitContainer1;
        private CrosswordPanel puzzlePanel1;
        private System.Windows.Forms.ListView clueListView1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox editTextBox;
        private System.Windows.Forms.CheckBox helpCheckBox;
        private ListView clueListView2;
        /// <summary>
        /// items1 holds every word whose direction is not DIRECTION_DOWN and items2 the down words;
        /// both stay null until init runs.
        /// </summary>
        private List<Item> items1, items2;
        /// <summary>
        /// Cells indexed [column][row]; '\0' marks a cell no word covers. Null means the grid is
        /// rebuilt on the next read of Grid.
        /// </summary>
        private char[][] grid;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public List<Item> Items1 {
            get { return items1; }
            set { items1 = value; }
        }

        public List<Item> Items2 {
            get { return items2; }
            set { items2 = value; }
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CrosswordSolutionPanel));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.puzzlePanel1 = new CrosswordPanel();
            this.clueListView2 = new System.Windows.Forms.ListView();
            this.panel1 = new System.Windows.Forms.Panel();
            this.editTextBox = new System.Windows.Forms.TextBox();
            this.helpCheckBox = new System.Windows.Forms.CheckBox();
            this.clueListView1 = new System.Windows.Forms.ListView();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.puzzlePanel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.clueListView2);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.clueListView1);
            // 
            // puzzlePanel1
            // 
            resources.ApplyResources(this.puzzlePanel1, "puzzlePanel1");
            this.puzzlePanel1.EditedItem = null;
            this.puzzlePanel1.GridSize = 20;
            this.puzzlePanel1.Name = "puzzlePanel1";
            this.puzzlePanel1.SolutionPanel = null;
            // 
            // clueListView2
            // 
            resources.ApplyResources(this.clueListView2, "clueListView2");
            this.clueListView2.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.clueListView2.HideSelection = false;
            this.clueListView2.MultiSelect = false;
            this.clueListView2.Name = "clueListView2";
            this.clueListView2.UseCompatibleStateImageBehavior = false;
            this.clueListView2.View = System.Windows.Forms.View.List;
            this.clueListView2.SelectedIndexChanged += new System.EventHandler(this.clueListView2_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.editTextBox);
            this.panel1.Controls.Add(this.helpCheckBox);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // editTextBox
            // 
            resources.ApplyResources(this.editTextBox, "editTextBox");
            this.editTextBox.Name = "editTextBox";
            this.editTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editTextBox_KeyPress);
            // 
            // helpCheckBox
            // 
            resources.ApplyResources(this.helpCheckBox, "helpCheckBox");
            this.helpCheckBox.Name = "helpCheckBox";
            this.helpCheckBox.UseVisualStyleBackColor = true;
            this.helpCheckBox.CheckedChanged += new System.EventHandler(this.helpCheckBox_CheckedChanged);
            // 
            // clueListView1
            // 
            resources.ApplyResources(this.clueListView1, "clueListView1");
            this.clueListView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.clueListView1.HideSelection = false;
            this.clueListView1.MultiSelect = false;
            this.clueListView1.Name = "clueListView1";
            this.clueListView1.UseCompatibleStateImageBehavior = false;
            this.clueListView1.View = System.Windows.Forms.View.List;
            this.clueListView1.SelectedIndexChanged += new System.EventHandler(this.clueListBox_SelectedIndexChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "CrosswordSolutionPanel";
            this.Resize += new System.EventHandler(this.CrosswordSolutionPanel_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components = null;

        public CrosswordSolutionPanel() {
            InitializeComponent();
            // Set after InitializeComponent, which assigns null, so the grid can read this panel's
            // words.
            puzzlePanel1.SolutionPanel = this;
        }

        /// <summary>
        /// Must run before addItem, which adds to both lists without checking for null.
        /// </summary>
        public void init() {
            items1 = new List<Item>();
            items2 = new List<Item>();
            clueListView1.Items.Clear();
            clueListView2.Items.Clear();
            puzzlePanel1.EditedItem = null;
        }

        public void addItem(String clue, String text, int row, int col, int direction) {
            Item item = new Item(clue, text, row, col, direction);
            if (direction == DIRECTION_DOWN)
              items2.Add(item);
            else items1.Add(item);
            // Forces the next read of Grid to rebuild the cells, numbering and list views.
            grid = null;
        }

        /// <summary>
        /// Replaces the cached cells directly, so the lists are not renumbered until a later
        /// addItem clears the cache.
        /// </summary>
        public void setGrid(char[][] grid) {
        this.grid=grid;
        }

        public CrosswordPanel getPuzzlePanel() {
            return puzzlePanel1;
        }

        public ListView getList() {
            return clueListView1;
        }

        public char[][] Grid {
	    get {
              if (grid == null) reloadGrid();
              return grid;
	    }
	}

        /// <summary>
        /// Each word must fit within GridSize cells from its start, or the array indexing throws
        /// IndexOutOfRangeException.
        /// </summary>
        private void reloadGrid() {
          grid = new char[GridSize][];
          for (int i=0; i < GridSize; i++) {
            grid[i] = new char[GridSize];
	  }	

            if (items1 != null && items2 != null) {
              foreach (Item item in items1) {
                int colS=0, rowS=0;
                if (item.Direction == DIRECTION_RIGHT) colS=1;
                int k=0;
                String text = item.PuzzleText;
                foreach (char c in text) {
                  grid[item.Col + k*colS][item.Row + k*rowS] = c; 
                  k++;
                }
	      }	
              foreach (Item item in items2) {
                int colS=0, rowS=0;
                if (item.Direction == DIRECTION_DOWN) rowS=1;
                int k=0;
                String text = item.PuzzleText;
                foreach (char c in text) {
                  grid[item.Col + k*colS][item.Row + k*rowS] = c; 
                  k++;
                }
	      }		

              // Numbering runs on from the across words into the down words: three across and two
              // down words get 1-3 and 4-5. Setting Num also makes the list text read
              // "number-clue".
              int j=0;
              clueListView1.Items.Clear();
              clueListView2.Items.Clear();
              // Across words go by row then column and down words by column then row, so numbers
              // follow reading order.
              items1.Sort( delegate(Item i1, Item i2) { 
 		return ((i1.Row == i2.Row)?(i1.Col.CompareTo(i2.Col)):(i1.Row.CompareTo(i2.Row)));
               } );
              items2.Sort( delegate(Item i1, Item i2) { 
 		return ((i1.Col == i2.Col)?(i1.Row.CompareTo(i2.Row)):(i1.Col.CompareTo(i2.Col)));
               } );
              foreach (Item item in items1) {
                      item.Num = ++j;
                      clueListView1.Items.Add(item);
	      }
              foreach (Item item in items2) {
                      item.Num = ++j;
                      clueListView2.Items.Add(item);
	      }

            }
        }

        public int GridSize {
	    get { return puzzlePanel1.GridSize; }
            set { puzzlePanel1.GridSize = value; }
        }

        /// <summary>
        /// Repaints the grid too: under Mono, Refresh reaches only the panel's direct children,
        /// and the grid sits inside the split container.
        /// </summary>
        public override void Refresh() {
            base.Refresh();
            puzzlePanel1.Refresh();
        }

        /// <summary>
        /// A selection in the first list wins over one in the second.
        /// </summary>
        public Item StepSelected() {
            if (clueListView1.SelectedItems != null && clueListView1.SelectedItems.Count != 0)
	      return (Item) clueListView1.SelectedItems[0];
	    else if (clueListView2.SelectedItems != null && clueListView2.SelectedItems.Count != 0)
	      return (Item) clueListView2.SelectedItems[0];
            else return null;
        }

        public bool Help() {
          return helpCheckBox.Checked;
        }

        private void clueListBox_SelectedIndexChanged(object sender, EventArgs e) {
          if (clueListView1.SelectedItems.Count > 0) {
              // Clearing the other list can fire its handler, which sets EditedItem to null and
              // disables the box; the lines after it run later and restore both, so this order
              // matters.
              clueListView2.SelectedItems.Clear();
              puzzlePanel1.EditedItem= (Item) clueListView1.SelectedItems[0];
              editTextBox.Enabled = true;
              editTextBox.Text = "";
              editTextBox.Focus();
          } else {
              puzzlePanel1.EditedItem = null;
              editTextBox.Enabled = false;
          }
          Refresh();
        }

        private void helpCheckBox_CheckedChanged(object sender, EventArgs e) {
          Refresh();
        }

        private void editTextBox_KeyPress(object sender, KeyPressEventArgs e) {
          // Only Enter is acted on. The comparison is exact and case-sensitive; a match sets
          // Guessed, which turns the clue red.
          if (e.KeyChar == '\r') {
            if (puzzlePanel1.EditedItem != null) {
              String s1 = puzzlePanel1.EditedItem.PuzzleText;
              String s2 = editTextBox.Text;
              if (s1 != null && s2 != null && s2.Equals(s1)) {
	        puzzlePanel1.EditedItem.Guessed = true;
              } else Console.Beep(250, 100);
            }
            // Marking the key handled keeps the Enter out of the box.
            e.Handled = true;
            editTextBox.Text = "";
            Refresh();
          }
        }

        private void CrosswordSolutionPanel_Resize(object sender, EventArgs e) {
          // The lists share the height left above panel1: a height of 400 with a 40-pixel panel
          // gives 180 each.
          clueListView1.Height = (ClientRectangle.Height-panel1.Height) / 2;
          clueListView2.Top = clueListView1.Height + clueListView1.Top;
          clueListView2.Height = clueListView1.Height;
        }

        private void clueListView2_SelectedIndexChanged(object sender, EventArgs e) {
          if (clueListView2.SelectedItems.Count > 0) {
              // Same ordering as in clueListBox_SelectedIndexChanged: clear the other list first,
              // then set the edited word.
              clueListView1.SelectedItems.Clear();
              puzzlePanel1.EditedItem= (Item) clueListView2.SelectedItems[0];
              editTextBox.Enabled = true;
              editTextBox.Text = "";
              editTextBox.Focus();
          } else {
              puzzlePanel1.EditedItem = null;
              editTextBox.Enabled = false;
          }
          Refresh();
        }
    }
}
