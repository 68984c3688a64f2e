namespace EasyLearn.Game
{
    /// <summary>
    /// One word placed on a grid: the word, its start cell and one of the GameSolver.DIRECTION_*
    /// values.
    /// </summary>
    public class Step
    {
        private Word word;
        private int row;
        private int col;
        private int direction;

        public Word Word
        {
            get { return word; }
            set { word = value; }
        }

        public int Row
        {
            get { return row; }
            set { row = value; }
        }

        public int Col
        {
            get { return col; }
            set { col = value; }
        }

        public int Direction
        {
            get { return direction; }
            set { direction = value; }
        }
    }
}
