/*
 * Holds one translation's text as a lowercase word without apostrophes, plus the letter statistics
 * used to rank it. The constructor fixes Text and Asc. updateCharCnts builds the shared letter
 * counts and the letter-to-word index. setScore has to run after charCnts holds every letter of
 * this word, since it indexes the dictionary for each one. isOK filters words by length and letter
 * content against the grid size.
 */
using System.Collections.Generic;

namespace EasyLearn.Game
{
  public class Word
  {
    Translation translation;
    char[] asc;
    int score;
    bool used = false;
    int scoreInd;
    int ind;
    string text;

    #region Properties

    public Translation Translation
    {
      get { return translation; }
      set { translation = value; }
    }

    public char[] Asc
    {
      get { return asc; }
      set { asc = value; }
    }

    public int Score
    {
      get { return score; }
      set { score = value; }
    }

    public bool Used
    {
      get { return used; }
      set { used = value; }
    }

    public int ScoreInd
    {
      get { return scoreInd; }
      set { scoreInd = value; }
    }

    public int Ind
    {
      get { return ind; }
      set { ind = value; }
    }

    public string Text
    {
      get { return text; }
      set { text = value; }
    }

    #endregion

    /// <summary>
    /// ToLower uses the current culture; for example, "Don't" becomes "dont". Only apostrophes are
    /// removed, so spaces or hyphens remain and are later rejected by isOK.
    /// </summary>
    public Word(Translation t, int textInd, int ind)
    {
      this.translation = t;
      this.ind = ind;
      this.text = "";
      // Remove apostrophes
      char c;
      string lower = translation.Data[textInd].ToLower();
      for (int i = 0; i < lower.Length; i++)
      {
        c = lower[i];
        if (c != '\'')
        {
          this.text += c;
        }
      }
      asc = this.text.ToCharArray();
    }

    /// <summary>
    /// charCnts adds one for every occurrence, so a repeated letter counts more than once.
    /// charWords lists the word only once per distinct letter because of the Contains check.
    /// </summary>
    public void updateCharCnts(Dictionary<char, int> charCnts, Dictionary<char, List<Word>> charWords)
    {
      foreach (char c in this.Asc)
      {
        if (!charCnts.ContainsKey(c))
        {
          charCnts[c] = 1;
        }
        else
        {
          charCnts[c]++;
        }
        if (!charWords.ContainsKey(c))
        {
          charWords[c] = new List<Word>();
        }
        if (!charWords[c].Contains(this))
        {
          charWords[c].Add(this);
        }
      }
    }

    /// <summary>
    /// The score is the integer mean of the counts of the word's letters; for example, counts 3, 5
    /// and 4 give 12 / 3 = 4.
    /// </summary>
    public void setScore(Dictionary<char, int> charCnts)
    {
      score =  0;
      foreach (char c in this.Asc)
      {
        score += charCnts[c];
      }
      score /= this.asc.Length;
    }

    /// <summary>
    /// Accepts a word of 2 to gridSize characters made only of Unicode letters. Digits, spaces,
    /// punctuation and combining marks all fail IsChar.
    /// </summary>
    public bool isOK(int gridSize)
    {
      if  (text.Length < 2)
      {
        return false;
      }
      if (text.Length > gridSize)
      {
        return false;
      }
      foreach  (char c in text.ToCharArray())
      {
        if (!IsChar(c))
        {
          return false;
        }
      }
      return true;
    }

    public static bool IsChar(char c)
    {
     System.Globalization.UnicodeCategory uniCat = System.Char.GetUnicodeCategory(c);
      return uniCat == System.Globalization.UnicodeCategory.UppercaseLetter || uniCat == System.Globalization.UnicodeCategory.LowercaseLetter || uniCat == System.Globalization.UnicodeCategory.TitlecaseLetter || uniCat == System.Globalization.UnicodeCategory.ModifierLetter || uniCat == System.Globalization.UnicodeCategory.OtherLetter;
    }

  }
}
