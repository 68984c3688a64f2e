/*
 * Models a square board of characters plus the tallies used to rank it: the constructor allocates
 * the rows, outside code fills the counters and the Step list through the setters, and Score folds
 * the three counters into one long so boards compare by a single number.
 */
using EasyLearn.Game;
using System.Collections.Generic;

namespace EasyLearn.Game
{
    public class Grid
    {
        private int size;
        private char[][] data;
        private int words;
        private int letters;
        private int connections;



        private List<Step> steps = new List<Step>();

        /// <summary>
        /// Cells start as '\0'; rows are written through the Data property, which reads the field
        /// assigned just above.
        /// </summary>
        public Grid(int size)
        {
            this.size = size;
            data = new char[size][];
            for (int y = 0; y <size; y++)
            {
                Data[y] = new char[size];
            }
        }
        public List<Step> Steps
        {
            get
            {
                return steps;
            }
            set
            {
                steps = value;
            }
        }
        /// <summary>
        /// Setting Size does not reallocate Data, so the two can drift apart.
        /// </summary>
        public int Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }

        public char[][] Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }
        public int Words
        {
            get
            {
                return words;
            }
            set
            {
                words = value;
            }
        }
        public int Letters
        {
            get
            {
                return letters;
            }
            set
            {
                letters = value;
            }
        }
        public int Connections
        {
            get
            {
                return connections;
            }
            set
            {
                connections = value;
            }
        }
        /// <summary>
        /// Letters outweigh connections, which outweigh words. For example, 3 letters, 2
        /// connections and 5 words score 300020005.
        /// </summary>
        public long Score()
        {
            // Multiplying by 100000000L makes the sum a long; the tallies stay in separate digit
            // bands only while connections and words are each below 10000.
            return (letters * 100000000L) + (connections * 10000) + (words);
        }
    }
}
