namespace EasyLearn.Game
{
    /// <summary>
    /// A candidate placement found by findWord: the word, its start cell and how many of its
    /// letters meet letters already on the grid.
    /// </summary>
    public class MatchInfo
    {
        private Word word;
        private int row;
        private int col;
        private int matches;

        public MatchInfo(Word word, int row, int col, int matches)
        {
            this.word = word;
            this.row = row;
            this.col = col;
            this.matches = matches;
        }

        public Word Word
        {
            get { return word; }
        }

        public int Row
        {
            get { return row; }
        }

        public int Col
        {
            get { return col; }
        }

        public int Matches
        {
            get { return matches; }
        }
    }
}
