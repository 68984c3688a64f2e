/*
 * Lays words onto a square letter grid for a word-search puzzle by overriding three GameSolver
 * steps, using the base's Grid.Data, CharWords, WordsByScore, Rand and matchesEnough. pickWord
 * chooses a word, a start cell and a direction of 0 or 1 without looking at letters already
 * placed. findDirection picks an orientation at a cell only if that cell's neighbours along the
 * line are empty. findWord, for an occupied cell, looks for an unused word that can be laid
 * through it in the step's direction, and fills the step with the candidate that overlaps most
 * existing letters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace EasyLearn.Game
{
  /// <summary>
  /// Direction codes shared by all overrides: 0 runs left to right, 1 top to bottom, 2 moves down
  /// and right together, 3 moves up and right (the row falls as the column rises).
  /// </summary>
  class WoardSearchSolver4 : GameSolver
  {
    /// <summary>
    /// The last diagonal placement accepted, as row:col:length:offset:word, kept for tracing.
    /// </summary>
    string lasLog;

    #region Constructors

    public  WoardSearchSolver4(ISynchronizeInvoke isi, DataSet dataSet, int textInd, int size, int clueIndex)
      : base(isi, dataSet, textInd, size, clueIndex)
    {}

    #endregion

    #region Methods
   
    /// <summary>
    /// A candidate is an unused word in CharWords[c], scanned from the end of the list, at each
    /// offset i where its letter equals c. It is kept if it stays inside the grid and every
    /// occupied cell it covers already holds the same letter. On success the method fills step with
    /// the chosen start and word and returns true; otherwise it returns false and leaves step
    /// untouched.
    /// </summary>
    protected override bool findWord(int row, int col, Step step)
    {
      List<MatchInfo> matches =  new List<MatchInfo>();
      char c = Grid.Data[row][col];
      // An empty cell yields no candidates, so control falls through to return false.
      if (c == '\0')
      {
      }
      else
      {
        if (step.Direction == 1)
        {
          // vertical
          for (int ind = CharWords[c].Count  - 1; matches.Count < matchesEnough  && ind >= 0; ind--)
          {
            // matchesEnough is checked only between words, so one word matching c at several
            // offsets can push matches past that limit.
            Word wrd =  CharWords[c][ind];
            if (!wrd.Used)
            {
              char[] asc = wrd.Asc;
              for (int i = 0; i < asc.Length; i++)
              {
                if (asc[i] ==  c)
                {
                  int matchCnt = 0;
                  bool invalid = false;
                  // Offset i puts the word's start i cells above the crossing. For example, row 5,
                  // i 2 and length 4 on a size-10 grid start at row 3 and cover rows 3 to 6; 3 + 4
                  // = 7 does not exceed 10, so the word fits.
                  if (row - i < 0 || row  - i + asc.Length > Grid.Size)
                  {
                    invalid =  true;
                  }
                  else
                  {
                    for (int j =  0; j < asc.Length; j++)
                    {
                      // Empty cells accept any letter. matchCnt counts cells the word would share
                      // with letters already placed, and that count later ranks the candidates.
                      if (Grid.Data[row - i + j][col] != '\0')
                      {
                        if (Grid.Data[row - i + j][col] == asc[j]) 
                        {
                          matchCnt++;
                        }
                        else
                        {
                          invalid = true;
                        }
                      }
                    }
                  }
                  if (!invalid)
                  {
                    matches.Add(new MatchInfo(wrd, row - i, col, matchCnt));
                  }
                }
              }
            }
          }
        }
        else
        {
          if (step.Direction == 0)
          {
            // horizontal
            for (int ind = CharWords[c].Count - 1; matches.Count < matchesEnough && ind >= 0; ind--)
            {
              Word wrd = CharWords[c][ind];
              if (!wrd.Used)
              {
                char[] asc = wrd.Asc;
                for (int i = 0; i < asc.Length; i++)
                {
                  if (asc[i] == c)
                  {
                    int matchCnt = 0;
                    bool invalid = false;
                    // Same bounds test as the vertical case, applied to columns along this row.
                    if (col - i < 0 || col - i + asc.Length > Grid.Size)
                    {
                      invalid = true;
                    }
                    else
                    {
                      for (int j = 0; j < asc.Length; j++)
                      {
                        if (Grid.Data[row][col - i + j] != '\0')
                        {
                          if (Grid.Data[row][col - i + j] == asc[j]) 
                          {
                            matchCnt++;
                          }
                          else
                          {
                            invalid = true;
                          }
                        }
                      }
                    }
                    if (!invalid)
                    {
                      matches.Add(new MatchInfo(wrd, row, col  - i, matchCnt));
                    }
                  }
                }
              }
            }
          }
          else if (step.Direction == 2)
          {
            // diagonal upwards
            for  (int ind =  CharWords[c].Count - 1; matches.Count < matchesEnough  && ind >= 0; ind--)
            {
                Word wrd = CharWords[c][ind];
                if (!wrd.Used)
                {
                  char[] asc = wrd.Asc;
                  for (int i =  0; i < asc.Length; i++)
                  {
                    if (asc[i] ==  c)
                    {
                      int matchCnt = 0;
                      bool invalid = false;
                      // Both row and column must fit, since this diagonal advances both by one per
                      // letter.
                      if (row - i < 0 || row - i + asc.Length > Grid.Size || col - i < 0 || col - i + asc.Length > Grid.Size)
                      {
                        invalid =  true;
                      }
                      else
                      {
                        for (int j = 0; j  < asc.Length; j++)
                        {
                          if (Grid.Data[row - i + j][col - i + j] != '\0')
                          {
                            if (Grid.Data[row - i + j][col - i + j] == asc[j])
                            {
                              matchCnt++;
                            }
                            else
                            {
                              invalid = true;
                            }
                          }
                        }
                      }
                      if (!invalid)
                      {
                        matches.Add(new MatchInfo(wrd,  row - i, col - i, matchCnt));
                      }
                    }
                  }
                }
            }
          }
          else if (step.Direction == 3)
          {
            // diagonal downwards
            for (int ind =  CharWords[c].Count  - 1; matches.Count < matchesEnough && ind >= 0; ind--)
            {
              Word wrd = CharWords[c][ind];
              if (!wrd.Used)
              {
                char[] asc = wrd.Asc;
                for (int i =  0; i < asc.Length; i++)
                {
                  if (asc[i] ==  c)
                  {
                    int matchCnt =  0;
                    bool invalid = false;
                    // Here the line climbs one row per letter, so the start is (row + i, col - i)
                    // and the last letter lands on row + i - length + 1. For example, row 4, col
                    // 5, i 1 and length 3 start at (5,4) and end at (3,6).
                    if (row + i >= Grid.Size || row + i - asc.Length + 1 < 0 || col - i < 0 || col - i + asc.Length > Grid.Size)
                    {
                      invalid =  true;
                    }
                    else
                    {
                      for (int  j = 0; j < asc.Length; j++)
                      {
                        if (Grid.Data[row + i - j][col - i + j] != '\0')
                        {
                          if (Grid.Data[row + i - j][col - i + j] ==  asc[j])
                          {
                            matchCnt++;
                          }
                          else
                          {
                            invalid  =  true;
                          }
                        }
                      }
                    }
                    if  (!invalid)
                    {
                      // Written for every valid candidate before the best one is chosen, so it
                      // holds the last candidate scanned, not necessarily the one placed; it
                      // records the crossing cell and offset rather than the start.
                      lasLog = row + ":" + col + ":" + wrd.Asc.Length + ":" + i  + ":" + wrd.Text;
                      matches.Add(new MatchInfo(wrd, row + i, col - i, matchCnt));
                    }
                  }
                }
              }
            }
          }
        }
      }
      if (matches.Count == 0)
      {
        return false;
      }
      // A single candidate is taken as is.
      if (matches.Count == 1)
      {
        step.Col = matches[0].Col;
        step.Row = matches[0].Row;
        step.Word =  matches[0].Word;
        return true;
      }
      // Otherwise the candidate with the largest overlap wins. The strict comparison keeps the
      // earliest one found among ties, which is the one from the higher CharWords index and,
      // within that word, the lower offset.
      MatchInfo maxMatch = null;
      foreach (MatchInfo match in matches)
      {
        if (maxMatch == null  || match.Matches > maxMatch.Matches)
        {
          maxMatch = match;
        }
      }
      step.Col = maxMatch.Col;
      step.Row  =  maxMatch.Row;
      step.Word = maxMatch.Word;
      return true;
    }

    /// <summary>
    /// With a coin flip, either the last entry of WordsByScore goes into a corner, or a random
    /// entry goes to a random position. Starts are computed so the word ends inside the grid when
    /// its length does not exceed Grid.Size.
    /// </summary>
    protected override Step pickWord()
    {
      Step step = new Step();
      if (Rand.Next(2) < 1)
      {
        step.Word = WordsByScore[WordsByScore.Count  -  1];
        // roll picks a corner: 0 top-left, 1 top-right, 2 bottom-right, anything else bottom-left.
        // Right- and bottom-anchored starts are pulled back by length - 1 so the word ends on the
        // edge; for example, size 10 and length 4 give column 6, covering columns 6 to 9.
        int roll =  Rand.Next(4);
        switch (roll)
        {
          case 0:
            step.Row = 0;
            step.Col = 0;
            step.Direction =  Rand.Next(2);
            break;
          case 1:
            step.Direction = Rand.Next(2);
            if  (step.Direction == 0)
            {
              step.Row = 0;
              step.Col = Grid.Size - 1 - step.Word.Asc.Length + 1;
            }
            else if  (step.Direction == 1)
            {
              step.Row = 0;
              step.Col = Grid.Size - 1;
            }
            break;
          case 2:
            step.Direction = Rand.Next(2);
            if  (step.Direction == 0)
            {
              step.Row = Grid.Size - 1;
              step.Col =  Grid.Size - 1 - step.Word.Asc.Length + 1;
            }
            else if  (step.Direction == 1)
            {
              step.Row = Grid.Size - 1 - step.Word.Asc.Length + 1;
              step.Col = Grid.Size - 1;
            }
            break;
            default:
            step.Direction =  Rand.Next(2);
            if (step.Direction ==  0)
            {
              step.Row = Grid.Size - 1;
              step.Col = 0;
            }
            else if (step.Direction == 1)
            {
              step.Row =  Grid.Size - 1 - step.Word.Asc.Length + 1;
              step.Col =  0;
            }
          break;
        }
      }
      else
      {
        // Rand.Next(Size - length + 1) returns 0 through Size - length, leaving room for every
        // letter along the word's axis.
        step.Word =  WordsByScore[Rand.Next(WordsByScore.Count)];
        step.Direction =  Rand.Next(2) < 1 ? 0 : 1;
        if (step.Direction == 0)
        {
          step.Row =  Rand.Next(Grid.Size);
          step.Col = Rand.Next(Grid.Size - step.Word.Asc.Length + 1);
        }
        else
        {
          step.Row =  Rand.Next(Grid.Size - step.Word.Asc.Length  +  1);
          step.Col = Rand.Next(Grid.Size);
        }
      }
      return step;
    }

    /// <summary>
    /// Accepts a direction at (row, col) only when the cells just before and after it along that
    /// line are empty. On an edge, where one neighbour lies outside the grid, only the inside
    /// neighbour is checked. This keeps a new line from running straight into neighbouring letters.
    /// </summary>
    bool directionOK(int row, int col, int direction)
    {
      if (direction == 1)
      {
        if (((row == 0 && Grid.Data[row + 1][col] == '\0') || (row == Grid.Size - 1 &&   Grid.Data[row - 1][col] == '\0')))
        {
          return true;
        }
        return row > 0 && row < Grid.Size - 1 && Grid.Data[row + 1][col] == '\0' && Grid.Data[row - 1][col] == '\0';
      }
      if (direction == 0)
      {
        if ((col == 0 && Grid.Data[row][col + 1] == '\0') || (col == Grid.Size - 1 && Grid.Data[row][col - 1] == '\0'))
        {
          return true;
        }
        return col > 0 && col < (Grid.Size - 1) && Grid.Data[row][col + 1] == '\0' && Grid.Data[row][col - 1] == '\0';
      }
      if (direction == 2)
      {
        // A cell on the top or left edge needs only its down-right neighbour empty, and one on the
        // bottom or right edge needs only its up-left neighbour. The corners (0, Size-1) and
        // (Size-1, 0) fail both tests and the inner one, so they are rejected.
        if ((col == 0 || row == 0) && row < (Grid.Size - 1) && col < (Grid.Size - 1) && Grid.Data[row + 1][col + 1] == '\0')
        {
          return true;
        }
        if ((col == Grid.Size - 1 || row == Grid.Size - 1) && col > 0 && row > 0 && Grid.Data[row - 1][col - 1] == '\0')
        {
          return true;
        }
        return (col > 0 && row > 0 && col < (Grid.Size - 1) && row < (Grid.Size - 1))
        && (Grid.Data[row + 1][col + 1] == '\0' && Grid.Data[row - 1][col - 1] == '\0');
      }
      if (direction == 3)
      {
        // Direction 3 checks the neighbours (row - 1, col + 1) and (row + 1, col - 1), matching
        // the cells that findWord's direction 3 covers beside the crossing; the corners (0,0) and
        // (Size-1, Size-1) are rejected.
        if ((col == 0 || row == Grid.Size - 1) && col < (Grid.Size - 1) && row > 0 && Grid.Data[row - 1][col + 1] == '\0')
        {
          return true;
        }
        if ((col == Grid.Size - 1 || row == 0) && col > 0 && row < (Grid.Size - 1) && Grid.Data[row + 1][col - 1] == '\0')
        {
          return true;
        }
        return (col > 0 && row > 0 && col < (Grid.Size - 1) && row < (Grid.Size - 1))
        &&
        (Grid.Data[row - 1][col + 1] == '\0' && Grid.Data[row + 1][col - 1] == '\0');
      }
      // Any code other than 0 to 3 is rejected.
      return false;
    }
    
    /// <summary>
    /// Tries the four directions in cyclic order from a random one (a first pick of 2 tries 2, 3,
    /// 0, 1). It returns the first one directionOK accepts, or -1 when none is accepted.
    /// </summary>
    protected override int findDirection(int row, int col)
    {
      int firstDir = Rand.Next(4);
      
      for (int i = 0; i <  4; i++)
      {
        int dir = (i   + firstDir) % 4;
        if (directionOK(row, col, dir))
        {
          return dir;
        }
      }
      return -1;
    }
    #endregion
  }
}
