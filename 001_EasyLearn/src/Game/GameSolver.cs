/*
 * Builds word-grid puzzles as a background operation. init turns the DataSet rows into a
 * de-duplicated word list, a per-letter index and a score order, then solveList builds up to
 * maxTries grids and keeps the highest-scoring one in BestGrid. solveOneGrid makes each grid in a
 * fixed order: a fresh empty grid, one seed word from the subclass's pickWord, then solveRest,
 * which keeps asking the subclass's findWord to hang more words off letters already placed, and
 * finally scoreGrid fills in the grid's counters. The Words list and each Word's Used flag are
 * shared by these steps, and newSolution resets them for each grid. Cancellation is checked
 * between grids and between placements, and the Finished event fires once the tries end.
 */
using System;
using System.Collections.Generic;

namespace EasyLearn.Game
{
	public abstract class GameSolver : AsyncOperation
	{
		public delegate void MatchEvent(GameSolver gameSolver);
		/// <summary>
		/// Number of candidate placements findWord collects before it stops scanning and picks the
		/// one overlapping the most letters; with the default of 1 the first fit found is used.
		/// </summary>
		public int matchesEnough = 1;
		/// <summary>
		/// Number of complete grids solveList builds; only the best of them is kept.
		/// </summary>
		public int maxTries = 1;
		private DataSet dataSet;
		
		/// <summary>
		/// Column index handed to the Word constructor for each data row in init.
		/// </summary>
		private int textInd;
		/// <summary>
		/// Index into each word's Translation.Data used as its clue; init drops any word whose clue
		/// text repeats one already taken.
		/// </summary>
		private int clueIndex;

		public event MatchEvent Match;
		public event MatchEvent Finished;

		public int TextInd
		{
			get { return this.textInd; }
			set { this.textInd = value; }
		}

		private Grid grid;
		public Grid Grid
		{
			get { return this.grid; }
			set { this.grid = value; }
		}
		
		/// <summary>
		/// Highest-scoring grid so far; it is replaced only on a strictly higher Score, so a tie
		/// keeps the earlier grid.
		/// </summary>
		private Grid bestGrid;
		public Grid BestGrid
		{
			get { return this.bestGrid; }
			set { this.bestGrid = value; }
		}

		private List<Word> words;
		public List<Word> Words
		{
			get { return this.words; }
			set { this.words = value; }
		}

		/// <summary>
		/// Same words as Words, sorted ascending by Score in init, so the last entry has the
		/// highest score; each word's ScoreInd is its position here.
		/// </summary>
		private List<Word> wordsByScore;
		public List<Word> WordsByScore
		{
			get { return this.wordsByScore; }
			set { this.wordsByScore = value; }
		}

		/// <summary>
		/// Per-letter counts filled by Word.updateCharCnts and then read by Word.setScore, both in
		/// init.
		/// </summary>
		private Dictionary<char, int> charCnts;
		
		/// <summary>
		/// Maps each letter to the words containing it, as filled by updateCharCnts; init sorts
		/// each list by Text, and findWord looks up candidates here by the letter at a grid cell.
		/// </summary>
		private Dictionary<char, List<Word>> charWords;
		public Dictionary<char, List<Word>> CharWords
		{
			get { return this.charWords; }
			set { this.charWords = value; }
		}

		private Random rand = new Random();
		public Random Rand
		{
			get { return this.rand; }
			set { this.rand = value; }
		}

		public int gridSize = 20;

		/// <summary>
		/// size becomes gridSize, the side of every square grid newSolution creates; the word list
		/// is built only later, in init, when the operation runs.
		/// </summary>
		public GameSolver(System.ComponentModel.ISynchronizeInvoke isi, DataSet dataSet, int textInd, int size, int clueIndex)
			: base(isi)
		{
			this.dataSet = dataSet;
			this.textInd = textInd;
			this.clueIndex = clueIndex;
			this.gridSize = size;
		}

		/// <summary>
		/// Passes the Match event and the solver as its single argument to the base FireAsync,
		/// holding a lock on this instance.
		/// </summary>
		public void OnMatch(GameSolver solver)
		{
			lock (this)
			{
				FireAsync(this.Match, new object[] { solver });
			}
		}

		public void OnFinished(GameSolver solver)
		{
			lock (this)
			{
				FireAsync(this.Finished, new object[] { solver });
			}
		}


		/// <summary>
		/// Cancellation is checked twice: a cancel requested before the start skips solving
		/// entirely, and one requested during solve, whose loops return early, is acknowledged
		/// afterwards.
		/// </summary>
		protected override void DoWork()
		{
			if (!base.CancelRequested)
			{
				solve(this.clueIndex);
			}
			if (base.CancelRequested)
			{
				base.AcknowledgeCancel();
			}
		}


		/// <summary>
		/// Lock-guarded flag that another thread can set to stop solveList before its next try;
		/// unlike a cancel, the grid being built still completes and Finished still fires.
		/// </summary>
		private object breakMeLock = new Object();
		private bool breakMe;
		public bool BreakMe
		{
			get
			{
				bool b;
				lock (this.breakMeLock)
				{
					b = this.breakMe;
				}
				return b;
			}
			set
			{
				lock (this.breakMeLock)
				{
					this.breakMe = value;
				}
			}
		}


		/// <summary>
		/// Direction last tried by the alternate and random modes of solveRest; it carries over
		/// from cell to cell and from grid to grid.
		/// </summary>
		private int lastDirection;

		public const int DIRECTION_NA = -1;

		/// <summary>
		/// placeWord writes along all eight directions, while the alternate and random modes of
		/// solveRest, using % 2 and Next(2), produce only 0 (RIGHT) and 1 (DOWN).
		/// </summary>
		public const int DIRECTION_RIGHT = 0;
		public const int DIRECTION_DOWN = 1;
		public const int DIRECTION_DOWN_RIGHT = 2;
		public const int DIRECTION_UP_RIGHT = 3;
		public const int DIRECTION_LEFT = 4;
		public const int DIRECTION_UP = 5;
		public const int DIRECTION_DOWN_LEFT = 6;
		public const int DIRECTION_UP_LEFT = 7;
				
		public const int MAKEXWORD_TYPE_FIND = 0;
		public const int MAKEXWORD_TYPE_ALTERNATE = 1;
		public const int MAKEXWORD_TYPE_RANDOM = 2;

 		
		/// <summary>
		/// Selects how solveRest picks a direction at each cell; its default value of 0 is
		/// MAKEXWORD_TYPE_FIND, which asks findDirection.
		/// </summary>
		private int makeXWordType;


		/// <summary>
		/// init has to run before solveList, because every try reads the word list, letter index
		/// and score order that init builds.
		/// </summary>
		public void solve(int clueIndex)
		{
			init(clueIndex);
			solveList();

			OnFinished(this);
		}

		public void solveList()
		{
			for (int listCnter = 0; listCnter < this.maxTries && !BreakMe; listCnter++)
			{
				solveOneGrid();
				if (this.CancelRequested)
				{
					return;
				}
			}
		}

		private void solveOneGrid()
		{
			newSolution();
			
			Step step = pickWord();
			placeWord(step);
			solveRest();
			scoreGrid();

			// A new grid wins only on a strictly higher score. Keeping the object itself is fine,
			// because the next try's newSolution assigns a new Grid instead of clearing this one.
			if (bestGrid == null || grid.Score() > bestGrid.Score())
			{
				bestGrid = grid;
			}
		}

		protected abstract Step pickWord();

		/// <summary>
		/// Writes the word's Asc letters from (Row, Col) one cell per letter along the step's
		/// direction; e.g. UP_RIGHT from (5,2) with a 3-letter word fills (5,2), (4,3) and (3,4).
		/// No bounds or conflict checks are made, so the caller must supply a step that fits. The
		/// step is recorded in grid.Steps, and the word is marked Used so that findWord skips it
		/// and scoreGrid counts it.
		/// </summary>
		private void placeWord(Step step)
		{
			grid.Steps.Add(step);
			if (step.Direction == DIRECTION_RIGHT)
			{
				for (int i = 0; i < step.Word.Asc.Length; i++)
				{
					grid.Data[step.Row][step.Col + i] = step.Word.Asc[i];
				}
			}
			else if (step.Direction == DIRECTION_DOWN)
			{
				for (int i = 0; i < step.Word.Asc.Length; i++)
				{
					grid.Data[step.Row + i][step.Col] = step.Word.Asc[i];
				}
			}
			else if (step.Direction == DIRECTION_DOWN_RIGHT)
			{
				for (int i = 0; i < step.Word.Asc.Length; i++)
				{
					grid.Data[step.Row + i][step.Col + i] = step.Word.Asc[i];
				}
			}
			else if (step.Direction == DIRECTION_UP_RIGHT)
			{
				for (int i = 0; i < step.Word.Asc.Length; i++)
				{
					grid.Data[step.Row - i][step.Col + i] = step.Word.Asc[i];
				}
			}
			else if (step.Direction == DIRECTION_LEFT)
			{
				for (int i = 0; i < step.Word.Asc.Length; i++)
				{
					grid.Data[step.Row][step.Col - i] = step.Word.Asc[i];
				}
			}
			else if (step.Direction == DIRECTION_UP)
			{
				for (int i = 0; i < step.Word.Asc.Length; i++)
				{
					grid.Data[step.Row - i][step.Col] = step.Word.Asc[i];
				}
			}
			else if (step.Direction == DIRECTION_DOWN_LEFT)
			{
				for (int i = 0; i < step.Word.Asc.Length; i++)
				{
					grid.Data[step.Row + i][step.Col - i] = step.Word.Asc[i];
				}
			}
			else if (step.Direction == DIRECTION_UP_LEFT)
			{
				for (int i = 0; i < step.Word.Asc.Length; i++)
				{
					grid.Data[step.Row - i][step.Col - i] = step.Word.Asc[i];
				}
			}
			step.Word.Used = true;
		}

		/// <summary>
		/// Scans the cells row by row. As soon as one cell yields a word, it places that word and
		/// restarts the scan from the top-left, since the new letters may open crossings anywhere.
		/// The loop ends when a whole scan places nothing or a cancel is requested; because each
		/// placed word is marked Used, the word supply bounds the number of passes.
		/// </summary>
		private void solveRest()
		{
			rand.Next(2);
			bool progress;
			do
			{
				if (CancelRequested)
				{
					return;
				}
				progress = false;
				for (int r = 0; r < this.grid.Size && !progress; r++)
				{
					for (int c = 0; c < this.grid.Size && !progress; c++)
					{
						Step step = new Step();
						if (makeXWordType == MAKEXWORD_TYPE_FIND)
						{
							step.Direction = findDirection(r, c);
							if (step.Direction != DIRECTION_NA)
							{
								progress = findWord(r, c, step);
							}
						}
						else if (makeXWordType == MAKEXWORD_TYPE_ALTERNATE)
						{
							// Toggles between 0 and 1; if the first direction fails, the other is
							// tried at the same cell, leaving lastDirection at whichever was tried
							// last.
							lastDirection = (lastDirection + 1) % 2;
							step.Direction = lastDirection;
							progress = findWord(r, c, step);
							if (!progress)
							{
								lastDirection = (lastDirection + 1) % 2;
								step.Direction = lastDirection;
								progress = findWord(r, c, step);
							}
						}
						else if (makeXWordType == MAKEXWORD_TYPE_RANDOM)
						{
							// Random first direction, with the other one as the fallback.
							lastDirection = rand.Next(2);
							step.Direction = lastDirection;
							progress = findWord(r, c, step);
							if (!progress)
							{
								lastDirection = (lastDirection + 1) % 2;
								step.Direction = lastDirection;
								progress = findWord(r, c, step);
							}
						}
						if (progress)
						{
							placeWord(step);
						}
					}
				}
			}
			while (progress);
		}

		protected abstract bool findWord(int row, int col, Step step);

		protected abstract int findDirection(int row, int col);

		/// <summary>
		/// Counts used words, filled cells and crossing cells. Despite their names, testLeftUp and
		/// testRightUp hold the cells above and below, and testLeft and testUp the cells left and
		/// right. A filled cell is a connection when one vertical and one horizontal neighbour are
		/// filled, and off-grid neighbours count as empty. Example: where an across word meets a
		/// down word at (3,4), (2,4) or (4,4) is filled and so is (3,3) or (3,5), so that cell adds
		/// one.
		/// </summary>
		private void scoreGrid()
		{
			grid.Words = 0;
			grid.Letters = 0;
			grid.Connections = 0;
			foreach (Word word in words)
			{
				if (word.Used)
				{
					grid.Words++;
				}
			}
			for (int r = 0; r < grid.Size; r++)
			{
				for (int c = 0; c < grid.Size; c++)
				{
					if (grid.Data[r][c] != 0)
					{
						grid.Letters++;

						bool testLeft, testUp, testLeftUp, testRightUp;
						if (r == 0)
						{
							if (c == 0)
							{
								testLeftUp = false;
								testRightUp = grid.Data[r + 1][c] != 0;
								testLeft = false;
								testUp = grid.Data[r][c + 1] != 0;
							}
							else if (c == grid.Size - 1)
							{
								testLeftUp = false;
								testRightUp = grid.Data[r + 1][c] != 0;
								testLeft = grid.Data[r][c - 1] != 0;
								testUp = false;
							}
							else
							{
								testLeftUp = false;
								testRightUp = grid.Data[r + 1][c] != 0;
								testLeft = grid.Data[r][c - 1] != 0;
								testUp = grid.Data[r][c + 1] != 0;
							}
						}
						else if (r == grid.Size - 1)
						{
							if (c == 0)
							{
								testLeftUp = grid.Data[r - 1][c] != 0;
								testRightUp = false;
								testLeft = false;
								testUp = grid.Data[r][c + 1] != 0;
							}
							else if (c == grid.Size - 1)
							{
								testLeftUp = grid.Data[r - 1][c] != 0;
								testRightUp = false;
								testLeft = grid.Data[r][c - 1] != 0;
								testUp = false;
							}
							else
							{
								testLeftUp = grid.Data[r - 1][c] != 0;
								testRightUp = false;
								testLeft = grid.Data[r][c - 1] != 0;
								testUp = grid.Data[r][c + 1] != 0;
							}
						}
						else
						{
							if (c == 0)
							{
								testLeftUp = grid.Data[r - 1][c] != 0;
								testRightUp = grid.Data[r + 1][c] != 0;
								testLeft = false;
								testUp = grid.Data[r][c + 1] != 0;
							}
							else if (c == grid.Size - 1)
							{
								testLeftUp = grid.Data[r - 1][c] != 0;
								testRightUp = grid.Data[r + 1][c] != 0;
								testLeft = grid.Data[r][c - 1] != 0;
								testUp = false;
							}
							else
							{
								testLeftUp = grid.Data[r - 1][c] != 0;
								testRightUp = grid.Data[r + 1][c] != 0;
								testLeft = grid.Data[r][c - 1] != 0;
								testUp = grid.Data[r][c + 1] != 0;
							}
						}
						if ((testLeftUp || testRightUp) && (testLeft || testUp))
						{
							grid.Connections++;
						}
					}
				}

			}
		}

		/// <summary>
		/// Each try starts from an empty grid with no word marked Used, so words placed in earlier
		/// tries are available again.
		/// </summary>
		private void newSolution()
		{
			grid = new Grid(gridSize);
			foreach (Word word in words)
			{
				word.Used = false;
			}
		}

		/// <summary>
		/// Keeps at most 10000 words from the rows, skipping any word whose text or clue is already
		/// taken or which fails isOK for the grid size; e.g. of two rows with the same clue, only
		/// the first is kept. ContainsValue scans every stored clue, so each check costs time
		/// linear in the words kept so far.
		/// </summary>
		private void init(int clueIndex)
		{
			this.words = new List<Word>();
			Dictionary<string, string> dict = new Dictionary<string, string>();
			for (int r = 0; r < dataSet.Rows.Count && words.Count < 10000; r++)
			{
				Word word = new Word(dataSet.Rows[r], textInd, words.Count);
				if (!dict.ContainsKey(word.Text) && !dict.ContainsValue(word.Translation.Data[clueIndex]) && word.isOK(this.gridSize))
				{
					dict.Add(word.Text, word.Translation.Data[clueIndex]);
					this.words.Add(word);
				}
			}

			this.charCnts = new Dictionary<char, int>();
			
			this.charWords = new Dictionary<char, List<Word>>();
			foreach (Word word in words)
			{
				word.updateCharCnts(this.charCnts, this.charWords);
			}
			// Scores need the complete letter counts, so setScore runs only after every word has
			// updated charCnts.
			foreach (Word word in words)
			{
				word.setScore(this.charCnts);
			}

			foreach (List<Word> charList in this.charWords.Values)
			{
				charList.Sort(CompareWords);
			}

			this.wordsByScore = new List<Word>(this.words);
			this.wordsByScore.Sort(CompareWordsByScore);
			// ScoreInd records each word's rank in ascending score order, from 0 for the lowest.
			for (int i = 0; i < this.wordsByScore.Count; i++)
			{
				this.wordsByScore[i].ScoreInd = i;
			}
		}

		private static int CompareWords(Word x, Word y)
		{
			return x.Text.CompareTo(y.Text);
		}

		private static int CompareWordsByScore(Word x, Word y)
		{
			return x.Score.CompareTo(y.Score);
		}

	}
}
