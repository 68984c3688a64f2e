/*
 * Fills a crossword-style grid in which words run only across (RIGHT) or down (DOWN). pickWord
 * places the seed word: either the top-scoring word in a random corner, or a random word at a
 * random position. Then, for each cell the base loop visits, findDirection chooses an axis whose
 * neighbours are clear, and findWord searches CharWords for an unused word containing that cell's
 * letter that fits along that axis. A fit needs agreeing overlaps, empty cells just past both ends
 * and empty cells beside every new letter except the crossing one, which keeps words from lying
 * side by side. Among up to matchesEnough fits, the one overlapping the most existing letters is
 * placed.
 */
using System;
using System.Collections.Generic;

namespace EasyLearn.Game
{
    class XWordSolver : GameSolver
    {
        public XWordSolver(System.ComponentModel.ISynchronizeInvoke isi, DataSet dataSet, int textInd, int size, int clueIndex)
            : base(isi, dataSet, textInd, size, clueIndex)
        {
        }

        /// <summary>
        /// Tries every unused word containing the letter at (row, col), from the end of its
        /// Text-sorted list, aligned so that each occurrence j of the letter lands on that cell;
        /// the start is then (row - j, col) going down or (row, col - j) going across. An empty
        /// cell returns false at once, so new words only cross letters already placed. On success
        /// it fills the step's Row, Col and Word and leaves Direction as the caller set it.
        /// </summary>
        protected override bool findWord(int row, int col, Step step)
        {
            // Candidate placements found so far, each with the number of existing letters it
            // overlaps.
            List<MatchInfo> MatchInfos = new List<MatchInfo>();
            char c = Grid.Data[row][col];
            if (c == 0)
            {
                return false;
            }
            // matchesEnough is checked only between words, so a word holding the letter twice can
            // add two candidates and go past it.
            for (int i = CharWords[c].Count - 1; MatchInfos.Count < this.matchesEnough && i >= 0; i--)
            {
                Word word = CharWords[c][i];
                if (!word.Used)
                {
                    char[] asc = word.Asc;
                    for (int j = 0; j < asc.Length; j++)
                    {
                        if (asc[j] == c)
                        {
                            int matches = 0;
                            bool fail = false;

                            if (step.Direction == DIRECTION_DOWN)
                            {
                                // Example: in a 10-cell grid, crossing at row 4 with "CAT" where j
                                // = 1 starts at row 3 and spans rows 3 to 5, which passes since 3
                                // >= 0 and 3 + 3 <= 10.
                                if (row - j < 0 || row - j + asc.Length > Grid.Size)
                                {
                                    fail = true;
                                }
                                else
                                {
                                    // Every cell already filled along the span must hold the same
                                    // letter. Each agreement, the crossing cell included, adds to
                                    // matches, so any surviving candidate has at least 1.
                                    for (int k = 0; k < asc.Length; k++)
                                    {
                                        if (Grid.Data[row - j + k][col] != 0)
                                        {
                                            if (Grid.Data[row - j + k][col] == asc[k])
                                            {
                                                matches++;
                                            }
                                            else
                                            {
                                                fail = true;
                                            }
                                        }
                                    }
                                }
                                // The cells just before the start and just after the end must be
                                // empty, so the word does not run into another. At a grid edge
                                // only the inner end is checked, and a word as long as the grid
                                // side has no ends to check. In the example, rows 2 and 6 of that
                                // column must be empty.
                                if (!fail && asc.Length != Grid.Size)
                                {
                                    if (row - j == 0)
                                    {
                                        if (Grid.Data[row - j + asc.Length][col] != 0)
                                        {
                                            fail = true;
                                        }
                                    }
                                    else if (row - j + asc.Length == Grid.Size)
                                    {
                                        if (Grid.Data[row - j - 1][col] != 0)
                                        {
                                            fail = true;
                                        }
                                    }
                                    else if (Grid.Data[row - j + asc.Length][col] != 0 || Grid.Data[row - j - 1][col] != 0)
                                    {
                                        fail = true;
                                    }
                                }
                                if (!fail)
                                {
                                    // Every letter except the crossing one needs empty cells to
                                    // its left and right, so the word does not lie alongside
                                    // existing letters; in the example (3,1), (3,3), (5,1) and
                                    // (5,3) must be empty. The rule also covers further overlaps
                                    // at k != j, so a filled neighbour there rejects the word.
                                    for (int k = 0; k < asc.Length; k++)
                                    {
                                        if (j != k)
                                        {
							                if (col > 0 && Grid.Data[row - j + k][col-1] != 0)
							                {
								                fail = true;
							                }
							                if (col < Grid.Size - 1 && Grid.Data[row - j + k][col+1] != 0)
							                {
								                fail = true;
                                            }
                                        }
                                    }
                                }
                                if (!fail)
                                {
                                    MatchInfos.Add(new MatchInfo(word, row - j, col, matches));
                                }
                            }
                            else // 0
                            {
                                // Mirror of the down case along the row: it starts at column col -
                                // j, its end cells are (row, col - j - 1) and (row, col - j +
                                // Length), and the cells above and below each non-crossing letter
                                // must be empty.
                                if (col - j < 0 || col - j + asc.Length > Grid.Size)
                                {
                                    fail = true;
                                }
                                else
                                {
                                    for (int k = 0; k < asc.Length; k++)
                                    {
                                        if (Grid.Data[row][col - j + k] != 0)
                                        {
                                            if (Grid.Data[row][col - j + k] == asc[k])
                                            {
                                                matches++;
                                            }
                                            else
                                            {
                                                fail = true;
                                            }
                                        }
                                    }
                                }
                                if (!fail && asc.Length != Grid.Size)
                                {
                                    if (col - j == 0)
                                    {
                                        if (Grid.Data[row][col - j + asc.Length] != 0)
                                        {
                                            fail = true;
                                        }
                                    }
                                    else if (col - j + asc.Length == Grid.Size)
                                    {
                                        if (Grid.Data[row][col - j - 1] != 0)
                                        {
                                            fail = true;
                                        }
                                    }
                                    else if (Grid.Data[row][col - j + asc.Length] != 0 || Grid.Data[row][col - j - 1] != 0)
                                    {
                                        fail = true;
                                    }
                                }
                                if (!fail)
                                {
                                    for (int k = 0; k < asc.Length; k++)
                                    {
                                        if (j != k)
                                        {
							                if (row > 0 && Grid.Data[row-1][col - j + k] != 0)
							                {
								                fail = true;
							                }
							                if (row < Grid.Size-1 && Grid.Data[row+1][col - j + k] != 0)
							                {
								                fail = true;
                                            }
                                        }
                                    }
                                }
                                if (!fail)
                                {
                                    MatchInfos.Add(new MatchInfo(word, row, col - j, matches));
                                }
                            }
                        }
                    }
                }
            }
            // With no fit the step is left untouched and the caller moves on to the next cell.
            if (MatchInfos.Count == 0)
            {
                return false;
            }
            else if (MatchInfos.Count == 1)
            {
                // A single candidate is taken as it is, whatever its overlap count.
                step.Col = MatchInfos[0].Col;
                step.Row = MatchInfos[0].Row;
                step.Word = MatchInfos[0].Word;
                return true;
            }
            else
            {
                // Takes the candidate overlapping the most existing letters; the strict > keeps
                // the first one found on a tie, which is the one later in Text order, since the
                // scan runs from the end of the list.
                MatchInfo best = null;
                foreach (MatchInfo info in MatchInfos)
                {
                    if (best == null || info.Matches > best.Matches)
                    {
                        best = info;
                    }
                }
                step.Col = best.Col;
                step.Row = best.Row;
                step.Word = best.Word;
                return true;
            }
        }

        /// <summary>
        /// Needs a non-empty WordsByScore. Half the time (Next(2) &lt; 1) it takes the last,
        /// highest-scoring word and puts it in one of four corners; otherwise a random word goes at
        /// a random fitting position along a random axis.
        /// </summary>
        protected override Step pickWord()
        {
            Step step = new Step();
            if (Rand.Next(2) < 1)
            {
                step.Word = WordsByScore[WordsByScore.Count - 1];
                // 0 is top-left, 1 top-right, 2 bottom-right and the default (3) bottom-left; in
                // each corner the axis is then chosen at random.
                int i = Rand.Next(4);
                switch (i)
                {
                    case 0:
                        step.Row = 0;
                        step.Col = 0;
                        step.Direction = Rand.Next(2) < 1 ? DIRECTION_RIGHT : DIRECTION_DOWN;
                        break;
                    case 1:
                        if (Rand.Next(2) < 1)
                        {
                            step.Direction = DIRECTION_RIGHT;
                            step.Row = 0;
                            // Ends the word on the last column: with Size 20 and a 5-letter word,
                            // Col = 20 - 1 - 5 + 1 = 15, so it covers columns 15 to 19.
                            step.Col = this.Grid.Size - 1 - step.Word.Asc.Length + 1;
                        }
                        else
                        {
                            step.Direction = DIRECTION_DOWN;
                            step.Row = 0;
                            step.Col = this.Grid.Size - 1;
                        }
                        break;
                    case 2:
                        if (Rand.Next(2) < 1)
                        {
                            step.Direction = DIRECTION_RIGHT;
                            step.Row = this.Grid.Size - 1;
                            step.Col = this.Grid.Size - 1 - step.Word.Asc.Length + 1;
                        }
                        else
                        {
                            step.Direction = DIRECTION_DOWN;
                            // Ends the word on the bottom row in the same way: with Size 20 and a
                            // 5-letter word it starts at row 15.
                            step.Row = this.Grid.Size - 1 - step.Word.Asc.Length + 1;
                            step.Col = this.Grid.Size - 1;
                        }
                        break;
                    default:
                        if (Rand.Next(2) < 1)
                        {
                            step.Direction = DIRECTION_RIGHT;
                            step.Row = this.Grid.Size - 1;
                            step.Col = 0;
                        }
                        else
                        {
                            step.Direction = DIRECTION_DOWN;
                            step.Row = this.Grid.Size - 1 - step.Word.Asc.Length + 1;
                            step.Col = 0;
                        }
                        break;
                }
            }
            else
            {
                // Any word can be picked here, not just the highest-scoring one.
                step.Word = WordsByScore[Rand.Next(WordsByScore.Count)];
                step.Direction = Rand.Next(2) < 1 ? DIRECTION_RIGHT : DIRECTION_DOWN;
                if (step.Direction == DIRECTION_RIGHT)
                {
                    // Next(Size - Length + 1) gives a start from 0 to Size - Length, so the word
                    // always fits; e.g. Size 20 and length 5 give 0 to 15.
                    step.Row = Rand.Next(this.Grid.Size);
                    step.Col = Rand.Next(this.Grid.Size - step.Word.Asc.Length + 1);
                }
                else
                {
                    step.Row = Rand.Next(this.Grid.Size - step.Word.Asc.Length + 1);
                    step.Col = Rand.Next(this.Grid.Size);
                }
            }
            return step;
        }

        /// <summary>
        /// Chooses the axis for a new word through (row, col) from the cell's neighbours. Clear
        /// vertical neighbours allow a DOWN word, clear horizontal neighbours a RIGHT word, and NA
        /// means both axes are blocked. Off-grid neighbours count as empty, so edge cells check
        /// only the inner side. The top and bottom rows try RIGHT first, and all other rows try
        /// DOWN first. The cell's own content is not checked here, because findWord rejects empty
        /// cells.
        /// </summary>
        protected override int findDirection(int row, int col)
        {
            if (row == 0)
            {
                if (col == 0)
                {
                    if (Grid.Data[row][col + 1] == 0)
                    {
                        return DIRECTION_RIGHT;
                    }
                    else if (Grid.Data[row + 1][col] == 0)
                    {
                        return DIRECTION_DOWN;
                    }
                    else
                    {
                        return DIRECTION_NA;
                    }
                }
                else if (col == Grid.Size - 1)
                {
                    if (Grid.Data[row][col - 1] == 0)
                    {
                        return DIRECTION_RIGHT;
                    }
                    else if (Grid.Data[row + 1][col] == 0)
                    {
                        return DIRECTION_DOWN;
                    }
                    else
                    {
                        return DIRECTION_NA;
                    }
                }
                else
                {
                    if (Grid.Data[row][col - 1] == 0 && Grid.Data[row][col + 1] == 0)
                    {
                        return DIRECTION_RIGHT;
                    }
                    else if (Grid.Data[row + 1][col] == 0)
                    {
                        return DIRECTION_DOWN;
                    }
                    else
                    {
                        return DIRECTION_NA;
                    }
                }
            }
            else if (row == Grid.Size - 1)
            {
                // On the bottom row the only vertical neighbour is the cell above, so that cell
                // alone decides whether DOWN is possible.
                if (col == 0)
                {
                    if (Grid.Data[row][col + 1] == 0)
                    {
                        return DIRECTION_RIGHT;
                    }
                    else if (Grid.Data[row - 1][col] == 0)
                    {
                        return DIRECTION_DOWN;
                    }
                    else
                    {
                        return DIRECTION_NA;
                    }
                }
                else if (col == Grid.Size - 1)
                {
                    if (Grid.Data[row][col - 1] == 0)
                    {
                        return DIRECTION_RIGHT;
                    }
                    else if (Grid.Data[row - 1][col] == 0)
                    {
                        return DIRECTION_DOWN;
                    }
                    else
                    {
                        return DIRECTION_NA;
                    }
                }
                else
                {
                    if (Grid.Data[row][col - 1] == 0 && Grid.Data[row][col + 1] == 0)
                    {
                        return DIRECTION_RIGHT;
                    }
                    else if (Grid.Data[row - 1][col] == 0)
                    {
                        return DIRECTION_DOWN;
                    }
                    else
                    {
                        return DIRECTION_NA;
                    }
                }
            }
            else
            {
                if (col == 0)
                {
                    if (Grid.Data[row - 1][col] == 0 && Grid.Data[row + 1][col] == 0)
                    {
                        return DIRECTION_DOWN;
                    }
                    else if (Grid.Data[row][col + 1] == 0)
                    {
                        return DIRECTION_RIGHT;
                    }
                    else
                    {
                        return DIRECTION_NA;
                    }
                }
                else if (col == Grid.Size - 1)
                {
                    if (Grid.Data[row - 1][col] == 0 && Grid.Data[row + 1][col] == 0)
                    {
                        return DIRECTION_DOWN;
                    }
                    else if (Grid.Data[row][col - 1] == 0)
                    {
                        return DIRECTION_RIGHT;
                    }
                    else
                    {
                        return DIRECTION_NA;
                    }
                }
                else
                {
                    // Example: a letter inside an across word has empty cells above and below, so
                    // DOWN is returned and findWord then looks for a down word crossing it.
                    if (Grid.Data[row - 1][col] == 0 && Grid.Data[row + 1][col] == 0)
                    {
                        return DIRECTION_DOWN;
                    }
                    else if (Grid.Data[row][col - 1] == 0 && Grid.Data[row][col + 1] == 0)
                    {
                        return DIRECTION_RIGHT;
                    }
                    else
                    {
                        return DIRECTION_NA;
                    }
                }
            }
        }
    }
}
