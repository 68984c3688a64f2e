/*
 * Places words on a square character grid for a word-search game, extending GameSolver with eight
 * line directions. A zero cell means empty. pickWord proposes a starting step that is always
 * horizontal left-to-right or vertical top-to-bottom: either the last word of WordsByScore placed
 * against a random corner, or a random word at a random position where it fits. findDirection uses
 * directionOK to pick a direction at a given cell whose neighbours along that line are empty.
 * findWord reads a step's direction, looks for an unused word that can cross the letter at a given
 * cell, and writes the chosen start cell and word back into the step. All three share the Grid,
 * Rand, CharWords and WordsByScore supplied by the base class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using EasyLearn.Game;

namespace EasyLearn.Game
{
    /// <summary>
    /// Direction codes are given as the way a word's characters advance from its start cell: 0
    /// right, 1 down, 2 down-right, 3 up-right, 4 left, 5 up, 6 down-left, 7 up-left.
    /// </summary>
    class WoardSearchSolver8 : EasyLearn.Game.GameSolver
    {
        /// <summary>
        /// Passes every argument straight to GameSolver; this subclass keeps no state of its own.
        /// </summary>
        public WoardSearchSolver8(ISynchronizeInvoke isi, DataSet dataSet, int textInd, int size, int clueIndex)
            : base(isi, dataSet, textInd, size, clueIndex)
        {            
        }

        /// <summary>
        /// Returns true and fills step.Row, step.Col and step.Word when an unused word can be laid
        /// through (row, col) in step.Direction, with one of its letters on that cell and every
        /// non-empty cell it covers agreeing with it. Row and Col are where the word's first
        /// character lands, not (row, col). An empty cell, a direction code outside 0 to 7, or no
        /// fitting word gives false and leaves step unchanged.
        /// </summary>
        protected override bool findWord(int row, int col, Step step)
        {
            // Each fit records its start cell and how many already-filled cells the word would
            // share. That count includes (row, col) itself, so it is at least one.
            List <MatchInfo> matches = new List<MatchInfo>();

            char c = Grid.Data[row][col];
            if (c != 0)
            {

                // Every branch below has the same shape. It walks CharWords[c] from the last entry
                // backwards and skips used words. For each index k where the word holds c, it
                // places the word so that character k lands on (row, col), rejects it if it leaves
                // the grid, then compares it with the grid cell by cell.
                if (step.Direction == 1)// up/down
                {
                    // The cap matchesEnough is checked only before each word. A word containing c
                    // several times can therefore add several fits and push the list past the cap.
                    // j is reset to zero for every candidate k.
                    for (int i = CharWords[c].Count - 1, j = 0; matches.Count < matchesEnough && i >= 0; i--)
                    {
                        Word word = (Word)CharWords[c][i];
                        if (!word.Used)
                        {
                            char[] chars = word.Asc;
                            for (int k = 0; k < chars.Length; k++)
                            {
                                if (chars[k] == c)
                                {
                                    j = 0;
                                    bool bad = false;
                                    // The vertical start is row - k, and the word covers rows row
                                    // - k to row - k + len - 1. Example with Grid.Size 10, a
                                    // 4-letter word and c at k = 2: at row 1 the start would be
                                    // -1, so the word is rejected; at row 5 it covers rows 3 to 6.
                                    if (row - k < 0 || row - k + chars.Length > Grid.Size)
                                    {
                                        bad = true;
                                    }
                                    else for (int step1 = 0; step1 < chars.Length; step1++)
                                        {
                                            // Empty cells are free. A filled cell must hold the
                                            // same character; each such cell adds to j, while a
                                            // single mismatch marks the placement bad. The loop
                                            // keeps going after a mismatch.
                                            if (Grid.Data[row - k + step1][col] != 0)
                                            {
                                                if (Grid.Data[row - k + step1][col] == chars[step1])
                                                {
                                                    j++;
                                                }
                                                else
                                                {
                                                    bad = true;
                                                }
                                            }
                                        }
                                    // Only placements with no conflicting cell are kept, and the
                                    // overlap count j becomes the fit's match score.
                                    if (!bad)
                                    {
                                        matches.Add(new MatchInfo(word, row - k, col, j));
                                    }
                                }
                            }
                        }
                    }
                }
                else if (step.Direction == 0) // left/right
                {
                    // Same search laid out left to right along the row; the word's start column is
                    // col - k.
                    for (int i = CharWords[c].Count - 1, j = 0; matches.Count < matchesEnough && i >= 0; i--)
                    {
                        Word word = (Word)CharWords[c][i];
                        if (!word.Used)
                        {
                            char[] chars = word.Asc;
                            for (int k = 0; k < chars.Length; k++)
                            {
                                if (chars[k] == c)
                                {
                                    j = 0;
                                    bool bad = false;
                                    // Example with Grid.Size 8, word length 5 and k = 0: col 3
                                    // gives columns 3 to 7 and fits, while col 4 would need column
                                    // 8 and is rejected.
                                    if (col - k < 0 || col - k + chars.Length > Grid.Size)
                                    {
                                        bad = true;
                                    }
                                    else for (int step1 = 0; step1 < chars.Length; step1++)
                                        {
                                            if (Grid.Data[row][col - k + step1] != 0)
                                            {
                                                if (Grid.Data[row][col - k + step1] == chars[step1])
                                                {
                                                    j++;
                                                }
                                                else
                                                {
                                                    bad = true;
                                                }
                                            }
                                        }
                                    if (!bad)
                                    {
                                        matches.Add(new MatchInfo(word, row, col - k, j));
                                    }
                                }
                            }
                        }
                    }
                }
                else if (step.Direction == 2) // up-left/down-right
                {
                    // Down-right diagonal: row and column advance together, so both ranges must
                    // stay inside the grid.
                    for (int i = CharWords[c].Count - 1, j = 0; matches.Count < matchesEnough && i >= 0; i--)
                    {
                        Word word = (Word)CharWords[c][i];
                        if (!word.Used)
                        {
                            char[] chars = word.Asc;
                            for (int k = 0; k < chars.Length; k++)
                            {
                                if (chars[k] == c)
                                {
                                    j = 0;
                                    bool bad = false;
                                    // Example with Grid.Size 6, word length 3 and k = 1 at (0, 2):
                                    // row - k is -1, so the placement is rejected even though the
                                    // column range 1 to 3 fits.
                                    if (row - k < 0 || row - k + chars.Length > Grid.Size || col - k < 0 || col - k + chars.Length > Grid.Size)
                                    {
                                        bad = true;
                                    }
                                    else for (int step1 = 0; step1 < chars.Length; step1++)
                                        {
                                            if (Grid.Data[row - k + step1][col - k + step1] != 0)
                                            {
                                                if (Grid.Data[row - k + step1][col - k + step1] == chars[step1])
                                                {
                                                    j++;
                                                }
                                                else
                                                {
                                                    bad = true;
                                                }
                                            }
                                        }
                                    if (!bad)
                                    {
                                        matches.Add(new MatchInfo(word, row - k, col - k, j));
                                    }
                                }
                            }
                        }
                    }
                }
                else if (step.Direction == 3) // down-left/up-right
                {
                    // Up-right diagonal: the start is k rows below and k columns left of (row,
                    // col), and the word climbs one row for each column it moves right.
                    for (int i = CharWords[c].Count - 1, j = 0; matches.Count < matchesEnough && i >= 0; i--)
                    {
                        Word word = (Word)CharWords[c][i];
                        if (!word.Used)
                        {
                            char[] chars = word.Asc;
                            for (int k = 0; k < chars.Length; k++)
                            {
                                if (chars[k] == c)
                                {
                                    j = 0;
                                    bool bad = false;
                                    // Rows run from row + k down to row + k - len + 1, and columns
                                    // from col - k up to col - k + len - 1. All four ends must lie
                                    // within 0 to Grid.Size - 1.
                                    if (row + k >= Grid.Size || row + k - chars.Length + 1 < 0 || col - k < 0 || col - k + chars.Length > Grid.Size)
                                    {
                                        bad = true;
                                    }
                                    else for (int step1 = 0; step1 < chars.Length; step1++)
                                        {

                                            if (Grid.Data[row + k - step1][col - k + step1] != 0)
                                            {
                                                if (Grid.Data[row + k - step1][col - k + step1] == chars[step1])
                                                {
                                                    j++;
                                                }
                                                else
                                                {
                                                    bad = true;
                                                }
                                            }
                                        }
                                    if (!bad)
                                    {
                                        // The recorded start is the bottom-left cell of the word,
                                        // where its first character lies.
                                        matches.Add(new MatchInfo(word, row + k, col - k, j));
                                    }
                                }
                            }
                        }
                    }
                }
                else if (step.Direction == 5) // down2up
                {
                    // Bottom to top: the first character sits k rows below (row, col), and later
                    // characters move upward.
                    for (int i = CharWords[c].Count - 1, j = 0; matches.Count < matchesEnough && i >= 0; i--)
                    {
                        Word word = (Word)CharWords[c][i];
                        if (!word.Used)
                        {
                            char[] chars = word.Asc;
                            for (int k = 0; k < chars.Length; k++)
                            {
                                if (chars[k] == c)
                                {
                                    j = 0;
                                    bool bad = false;
                                    // Example with Grid.Size 10, word length 4 and k = 3: at row 7
                                    // the start row 10 is off the grid, so the word is rejected;
                                    // at row 6 the word covers rows 9 down to 6.
                                    if (row + k - chars.Length + 1 < 0 || row + k >= Grid.Size)
                                    {
                                        bad = true;
                                    }
                                    else for (int step1 = 0; step1 < chars.Length; step1++)
                                        {
                                            if (Grid.Data[row + k - step1][col] != 0)
                                            {
                                                if (Grid.Data[row + k - step1][col] == chars[step1])
                                                {
                                                    j++;
                                                }
                                                else
                                                {
                                                    bad = true;
                                                }
                                            }
                                        }
                                    if (!bad)
                                    {
                                        matches.Add(new MatchInfo(word, row + k, col, j));
                                    }
                                }
                            }
                        }
                    }
                }
                else if (step.Direction == 4) // rigth2left
                {
                    // Right to left along the row: the start column is col + k, and the word reads
                    // toward column zero.
                    for (int i = CharWords[c].Count - 1, j = 0; matches.Count < matchesEnough && i >= 0; i--)
                    {
                        Word word = (Word)CharWords[c][i];
                        if (!word.Used)
                        {
                            char[] chars = word.Asc;
                            for (int k = 0; k < chars.Length; k++)
                            {
                                if (chars[k] == c)
                                {
                                    j = 0;
                                    bool bad = false;
                                    if (col + k - chars.Length + 1 < 0 || col + k >= Grid.Size)
                                    {
                                        bad = true;
                                    }
                                    else for (int step1 = 0; step1 < chars.Length; step1++)
                                        {
                                            if (Grid.Data[row][col + k - step1] != 0)
                                            {
                                                if (Grid.Data[row][col + k - step1] == chars[step1])
                                                {
                                                    j++;
                                                }
                                                else
                                                {
                                                    bad = true;
                                                }
                                            }
                                        }
                                    if (!bad)
                                    {
                                        // The start column is the rightmost cell of the word.
                                        matches.Add(new MatchInfo(word, row, col + k, j));
                                    }
                                }
                            }
                        }
                    }
                }
                else if (step.Direction == 6) // up-right to down-left
                {
                    // Down-left diagonal: the start is k rows above and k columns right of (row,
                    // col), and each following character moves one row down and one column left.
                    for (int i = CharWords[c].Count - 1, j = 0; matches.Count < matchesEnough && i >= 0; i--)
                    {
                        Word word = (Word)CharWords[c][i];
                        if (!word.Used)
                        {
                            char[] chars = word.Asc;
                            for (int k = 0; k < chars.Length; k++)
                            {
                                if (chars[k] == c)
                                {
                                    j = 0;
                                    bool bad = false;
                                    if (row - k < 0 || row - k + chars.Length > Grid.Size || col + k >= Grid.Size || col + k - chars.Length + 1 < 0)
                                    {
                                        bad = true;
                                    }
                                    else for (int step1 = 0; step1 < chars.Length; step1++)
                                        {
                                            if (Grid.Data[row - k + step1][col + k - step1] != 0)
                                            {
                                                if (Grid.Data[row - k + step1][col + k - step1] == chars[step1])
                                                {
                                                    j++;
                                                }
                                                else
                                                {
                                                    bad = true;
                                                }
                                            }
                                        }
                                    if (!bad)
                                    {
                                        matches.Add(new MatchInfo(word, row - k, col + k, j));
                                    }
                                }
                            }
                        }
                    }
                }
                else if (step.Direction == 7) // down-right to up-left
                {
                    // Up-left diagonal: the start is k rows below and k columns right of (row,
                    // col), and each following character moves up and left.
                    for (int i = CharWords[c].Count - 1, j = 0; matches.Count < matchesEnough && i >= 0; i--)
                    {
                        Word word = (Word)CharWords[c][i];
                        if (!word.Used)
                        {
                            char[] chars = word.Asc;
                            for (int k = 0; k < chars.Length; k++)
                            {
                                if (chars[k] == c)
                                {
                                    j = 0;
                                    bool bad = false;
                                    // Both rows and columns run from index + k down to index + k -
                                    // len + 1, so both ranges must stay inside the grid.
                                    if (row + k >= Grid.Size || row + k - chars.Length + 1 < 0 || col + k >= Grid.Size || col + k - chars.Length + 1 < 0)
                                    {
                                        bad = true;
                                    }
                                    else for (int step1 = 0; step1 < chars.Length; step1++)
                                        {
                                            if (Grid.Data[row + k - step1][col + k - step1] != 0)
                                            {
                                                if (Grid.Data[row + k - step1][col + k - step1] == chars[step1])
                                                {
                                                    j++;
                                                }
                                                else
                                                {
                                                    bad = true;
                                                }
                                            }
                                        }
                                    if (!bad)
                                    {
                                        matches.Add(new MatchInfo(word, row + k, col + k, j));
                                    }
                                }
                            }
                        }
                    }
                }

            }

            // With no fit, step keeps the values it had.
            if (matches.Count == 0)
            {
                return false;
            }
            else
                if (matches.Count == 1)
                {
                    // A single fit is taken as is.
                    step.Col = matches[0].Col;
                    step.Row = matches[0].Row;
                    step.Word = matches[0].Word;
                    return true;
                }
                else
                {
                    // With several fits, the one sharing the most already-filled cells wins.
                    // Because the test is strictly greater-than, the fit found first wins among
                    // ties. Example: scores 2, 3, 3 in list order select the second entry.
                    MatchInfo best = null;
                    foreach (MatchInfo m in matches)
                    {
                        if (best == null)
                            best = m;
                        else if (m.Matches > best.Matches)
                            best = m;
                    }
                    step.Col = best.Col;
                    step.Row = best.Row;
                    step.Word = best.Word;
                    return true;
                }


        }

        /// <summary>
        /// Builds an initial step without reading the grid's contents. When Rand.Next(2) is below
        /// 1, it takes the last word of WordsByScore and puts it against a corner. Otherwise it
        /// places a random word at a random position where it fits. Direction is always 0 or 1
        /// here, and every position assumes the word is no longer than Grid.Size.
        /// </summary>
        protected override Step pickWord()
        {
            Step step = new Step();
            int method = Rand.Next(2);
            if (method < 1)
            {
                step.Word = (Word)WordsByScore[WordsByScore.Count - 1];
                // Chooses a corner: 0 top-left, 1 top-right, 2 bottom-right, anything else
                // bottom-left.
                int where = Rand.Next(4);
                switch (where)
                {
                    case 0:
                        step.Row = 0;
                        step.Col = 0;
                        step.Direction = Rand.Next(2);
                        break;
                    case 1:
                        step.Direction = Rand.Next(2);
                        if (step.Direction == 0)
                        {
                            step.Row = 0;
                            // Column Size - len puts the last letter in the final column. With
                            // Grid.Size 10 and a 4-letter word, the word starts at column 6 and
                            // covers 6 to 9.
                            step.Col = Grid.Size - 1 - step.Word.Asc.Length + 1;
                        }
                        else if (step.Direction == 1)
                        {
                            step.Row = 0;
                            // Vertical from the top-right corner: the word starts in the corner
                            // and runs down the last column.
                            step.Col = Grid.Size - 1;
                        }
                        break;
                    case 2:
                        step.Direction = Rand.Next(2);
                        if (step.Direction == 0)
                        {
                            step.Row = Grid.Size - 1;
                            step.Col = Grid.Size - 1 - step.Word.Asc.Length + 1;
                        }
                        else if (step.Direction == 1)
                        {
                            // Both choices for this corner end the word on the bottom-right cell;
                            // a vertical word starts at row Size - len.
                            step.Row = Grid.Size - 1 - step.Word.Asc.Length + 1;
                            step.Col = Grid.Size - 1;
                        }
                        break;
                    default:
                        step.Direction = Rand.Next(2);
                        if (step.Direction == 0)
                        {
                            // A horizontal word starts in the bottom-left corner and runs right
                            // along the last row.
                            step.Row = Grid.Size - 1;
                            step.Col = 0;
                        }
                        else if (step.Direction == 1)
                        {
                            // A vertical word ends on the bottom-left cell and starts len - 1 rows
                            // above it.
                            step.Row = Grid.Size - 1 - step.Word.Asc.Length + 1;
                            step.Col = 0;
                        }
                        break;
                }
            }
            else
            {
                // Any word, picked by a random index into WordsByScore.
                step.Word = (Word)WordsByScore[Rand.Next(WordsByScore.Count)];
                step.Direction = (Rand.Next(2) < 1) ? 0 : 1;
                if (step.Direction == 0)
                {
                    step.Row = Rand.Next(Grid.Size);
                    // The bound Size - len + 1 counts the start positions at which the whole word
                    // fits. With Grid.Size 10 and a 10-letter word there is exactly one: column 0.
                    step.Col = Rand.Next(Grid.Size - step.Word.Asc.Length + 1);
                }
                else
                {
                    step.Row = Rand.Next(Grid.Size - step.Word.Asc.Length + 1);
                    step.Col = Rand.Next(Grid.Size);
                }
            }
            return step;
        }

        /// <summary>
        /// Returns true when the cells on either side of (row, col) along the direction's line are
        /// empty. At an edge, only the neighbour that exists is checked. Only the axis matters: 5
        /// repeats the test for 1, 4 the one for 0, 7 the one for 2, and 6 the one for 3. An
        /// unknown code returns false.
        /// </summary>
        private bool directionOK(int row, int col, int direction)
        {
            // Vertical: row 0 checks the cell below, the last row checks the cell above, and any
            // other row checks both.
            if (direction == 1 && ((row == 0 && Grid.Data[row + 1][col] == 0) || (row == Grid.Size - 1 && Grid.Data[row - 1][col] == 0) || (row > 0 && row < Grid.Size - 1 && Grid.Data[row + 1][col] == 0 && Grid.Data[row - 1][col] == 0))) return true;
            if (direction == 0 && ((col == 0 && Grid.Data[row][col + 1] == 0) || (col == Grid.Size - 1 && Grid.Data[row][col - 1] == 0) || (col > 0 && col < Grid.Size - 1 && Grid.Data[row][col + 1] == 0 && Grid.Data[row][col - 1] == 0))) return true;
            // Down-right diagonal: on the top or left edge only the down-right neighbour is
            // checked, on the bottom or right edge only the up-left one, and inside the grid both.
            // A cell on both kinds of edge, such as (0, Size - 1), fails every clause and returns
            // false, since its diagonal holds only that cell.
            if (direction == 2 && (((col == 0 || row == 0) && (row < Grid.Size - 1 && col < Grid.Size - 1 && Grid.Data[row + 1][col + 1] == 0)) || ((col == Grid.Size - 1 || row == Grid.Size - 1) && (col > 0 && row > 0 && Grid.Data[row - 1][col - 1] == 0)) || (col > 0 && row > 0 && col < Grid.Size - 1 && row < Grid.Size - 1 && Grid.Data[row + 1][col + 1] == 0 && Grid.Data[row - 1][col - 1] == 0))) return true;
            // Anti-diagonal: on the left or bottom edge only the up-right neighbour counts, and on
            // the right or top edge only the down-left one. The corners (0, 0) and (Size - 1, Size
            // - 1) always return false.
            if (direction == 3 && (((col == 0 || row == Grid.Size - 1) && (col < Grid.Size - 1 && row > 0 && Grid.Data[row - 1][col + 1] == 0)) || ((col == Grid.Size - 1 || row == 0) && (col > 0 && row < Grid.Size - 1 && Grid.Data[row + 1][col - 1] == 0)) || (col > 0 && row > 0 && col < Grid.Size - 1 && row < Grid.Size - 1 && Grid.Data[row - 1][col + 1] == 0 && Grid.Data[row + 1][col - 1] == 0))) return true;
            // Same vertical test as direction 1, with its edge cases listed in the other order.
            if (direction == 5 && ((row == Grid.Size - 1 && Grid.Data[row - 1][col] == 0) || (row == 0 && Grid.Data[row + 1][col] == 0) || (row > 0 && row < Grid.Size - 1 && Grid.Data[row + 1][col] == 0 && Grid.Data[row - 1][col] == 0))) return true;
            if (direction == 4 && ((col == Grid.Size - 1 && Grid.Data[row][col - 1] == 0) || (col == 0 && Grid.Data[row][col + 1] == 0) || (col > 0 && col < Grid.Size - 1 && Grid.Data[row][col + 1] == 0 && Grid.Data[row][col - 1] == 0))) return true;
            if (direction == 6 && (((col == 0 || row == Grid.Size - 1) && (col < Grid.Size - 1 && row > 0 && Grid.Data[row - 1][col + 1] == 0)) || ((col == Grid.Size - 1 || row == 0) && (col > 0 && row < Grid.Size - 1 && Grid.Data[row + 1][col - 1] == 0)) || (col > 0 && row > 0 && col < Grid.Size - 1 && row < Grid.Size - 1 && Grid.Data[row - 1][col + 1] == 0 && Grid.Data[row + 1][col - 1] == 0))) return true;
            if (direction == 7 && (((col == 0 || row == 0) && (row < Grid.Size - 1 && col < Grid.Size - 1 && Grid.Data[row + 1][col + 1] == 0)) || ((col == Grid.Size - 1 || row == Grid.Size - 1) && (col > 0 && row > 0 && Grid.Data[row - 1][col - 1] == 0)) || (col > 0 && row > 0 && col < Grid.Size - 1 && row < Grid.Size - 1 && Grid.Data[row + 1][col + 1] == 0 && Grid.Data[row - 1][col - 1] == 0))) return true;

            return false;
        }

        /// <summary>
        /// Tries all eight directions, starting from a random one, and returns the first that
        /// directionOK accepts. It returns -1 when none is accepted, for instance at an interior
        /// cell whose eight neighbours are all filled.
        /// </summary>
        protected override int findDirection(int row, int col)
        {
            int d = Rand.Next(8);

            for (int i = 0; i < 8; i++)
            {
                // The index wraps around, so each code is tried once. With d = 6 the order tried
                // is 6, 7, 0, 1, 2, 3, 4, 5.
                int j = (i + d) % 8;
                if (directionOK(row, col, j))
                {
                    return j;
                }
            }


            return -1;
        }
    }


}
