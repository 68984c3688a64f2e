using System;
using System.Drawing;
using System.Windows.Forms;

namespace PuzzlePanel
{
    /// <summary>
    /// A ListViewItem, so it can go straight into the clue lists and show its clue as text.
    /// </summary>
    public class Item : ListViewItem
    {
        private int num=0;
        private String clue;
        private String puzzleText;
        private int row, col;
        private int direction;
        private bool guessed=false;

        /// <summary>
        /// Row and col are the start cell; grid cells are indexed [col][row].
        /// </summary>
        public Item(String clue, String puzzleText, int row, int col, int direction) : base(clue) {
	  this.clue=clue;
	  this.puzzleText=puzzleText;
	  this.row=row;
	  this.col=col;
	  this.direction=direction;
        }

        /// <summary>
        /// Gets or sets num.
        /// </summary>
        public int Num {
            get { return num; }
            // Refreshes the list text so the number appears.
            set { num = value; this.Text=Clue; }
        }

        /// <summary>
        /// Gets or sets clue.
        /// </summary>
        public String Clue {
            // Zero means not numbered yet. Example: num 4 and clue "River" give "4-River".
            get { return num==0?clue:(num + "-" + clue); }
            set { clue = value; this.Text=Clue;}
        }

        /// <summary>
        /// Gets or sets the puzzle text.
        /// </summary>
        public String PuzzleText {
            get { return puzzleText; }
            set { puzzleText = value; }
        }

        /// <summary>
        /// Gets or sets the start row.
        /// </summary>
        public int Row {
            get { return row; }
            set { row = value; }
        }

       	/// <summary>
        /// Gets or sets the start col.
        /// </summary>
        public int Col {
            get { return col; }
            set { col = value; }
        }

        public int Direction {
            get { return direction; }
            set { direction = value; }
        }

        /// <summary>
        /// true if the item has been already guessed.
        /// </summary>
        public bool Guessed {
            get { return guessed; }
            // Red marks a solved clue in the list.
            set { guessed = value; ForeColor = guessed ? Color.Red : Color.Black; }
        }
    }
}
