/*
 * Holds a vocabulary set as Translation rows, with column names, display and speech column
 * mappings and a lesson list, and runs two drills over it. nextFortune shows one random row from
 * RowsH column by column as RTF, revealing one more column per call until all NumColumns are
 * shown, then draws a new row. nextFortuneTyped draws a fresh random row from RowsTypedH on every
 * call, prompts it by speech or spelling according to promptTyped, and returns one column as plain
 * text. Both drills read ColumnsOrder and ColumnsSpeak, which init does not set, and share one
 * static Random.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

namespace EasyLearn
{
    public class DataSet
    {
        private string name;
        private string[] columnNames;
        private string description;
        private string fileLoaded;
        /// <summary>
        /// Count of columns of lastTranslation already revealed by nextFortune; once it reaches
        /// NumColumns the next call draws a new row.
        /// </summary>
        private int fortuneIndDisplayed;
        private Translation lastTranslationTyped;
        private Translation lastTranslation;
        private int numColumns;
        /// <summary>
        /// Maps a data column to the column whose text is spoken for it; nextFortune indexes it
        /// with columnsOrder entries and nextFortuneTyped with ColumnTyped1.
        /// </summary>
        private int[] columnsSpeak;

        /// <summary>
        /// Shared by all instances and seeded from the current tick count.
        /// </summary>
        private static Random random = new Random((int)(DateTime.Now.Ticks));
        /// <summary>
        /// Prompt modes for promptTyped: WRITTEN only returns the text, SPOKEN and BOTH also pass
        /// it to Util.sayIt, SPELL passes it to Util.spell.
        /// </summary>
        public static int PROMPT_WRITTEN = 0;
        public static int PROMPT_SPOKEN = 1;
        public static int PROMPT_BOTH = 2;
        public static int PROMPT_SPELL = 3;
        int columnTyped1;
        int promptTyped;
        int columnTyped2;
        /// <summary>
        /// Reveal order for nextFortune: step k shows column columnsOrder[k], so it needs at least
        /// NumColumns entries.
        /// </summary>
        int[] columnsOrder;
        Dictionary<string,Translation> rowsH;
        /// <summary>
        /// Rows for the typed drill, kept apart from rowsH, which nextFortune draws from.
        /// </summary>
        Dictionary<string,Translation> rowsTypedH;
        Dictionary<string,DateTime> rowsKickedH;
        Dictionary<string,DateTime> rowsKickedTypedH;
        List<Translation> rows;
        SortedList<string,string> allLessons;
	int[] index;
		
        public DataSet()
        {
            init();
        }

        /// <summary>
        /// The template must have its collections and ColumnsOrder set, since each is read or
        /// copied here. The new lists and dictionaries are separate containers holding the same
        /// Translation objects, and ColumnsOrder gets its own array.
        /// </summary>
        public DataSet(DataSet template)
        {
            Util.log("DS/1");
            allLessons = new SortedList<string,string>(template.allLessons);
            
            Util.log("DS/2");
            columnsOrder = new int[template.columnsOrder.Length];
            
            Util.log("DS/2B");
            columnTyped1 = template.columnTyped1;
            
            Util.log("DS/2C");
            columnTyped2 = template.columnTyped2;
            
            Util.log("DS/2D");
            promptTyped = template.promptTyped;

            Util.log("DS/3");
            for (int c = 0; c < columnsOrder.Length; c++)
            {
                Util.log("DS/4");
                columnsOrder[c] = template.columnsOrder[c];
            }

            Util.log("DS/5");
            fileLoaded = template.fileLoaded;

            Util.log("DS/6");
            fortuneIndDisplayed = template.fortuneIndDisplayed;

            Util.log("DS/7");
            // Index and ColumnNames share the template's arrays, so changing their elements shows
            // in both sets.
            index = template.index;

            Util.log("DS/8");
            lastTranslation = template.lastTranslation;
            
            Util.log("DS/8B");
            lastTranslationTyped = template.lastTranslationTyped;

            Util.log("DS/9");
            numColumns = template.numColumns;

            Util.log("DS/10");
            rows = new List<Translation>(template.rows);

            Util.log("DS/11");
            rowsH = new Dictionary<string,Translation>(template.rowsH);
            rowsTypedH = new Dictionary<string,Translation>(template.rowsTypedH);

            Util.log("DS/12");
            rowsKickedH = new Dictionary<string,DateTime>(template.rowsKickedH);

            Util.log("DS/12B");
            rowsKickedTypedH = new Dictionary<string,DateTime>(template.rowsKickedTypedH);

            Util.log("DS/13");
            name = template.name;

            Util.log("DS/14");
            description = template.description;

            Util.log("DS/15");
            columnNames = template.columnNames;
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string[] ColumnNames
        {
            get { return columnNames; }
            set { columnNames = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string FileLoaded
        {
            get { return fileLoaded; }
            set { fileLoaded = value; }
        }

        public int FortuneIndDisplayed
        {
            get { return fortuneIndDisplayed; }
            set { fortuneIndDisplayed = value; }
        }

        public Translation LastTranslationTyped
        {
            get { return lastTranslationTyped; }
            set { lastTranslationTyped = value; }
        }

        public Translation LastTranslation
        {
            get { return lastTranslation; }
            set { lastTranslation = value; }
        }

        public int NumColumns
        {
            get { return numColumns; }
            set { numColumns = value; }
        }

        public int[] ColumnsSpeak
        {
            get { return columnsSpeak; }
            set { columnsSpeak = value; }
        }

        public int ColumnTyped1
        {
            get { return columnTyped1; }
            set { columnTyped1 = value; }
        }

        public int PromptTyped
        {
            get { return promptTyped; }
            set { promptTyped = value; }
        }

        public int ColumnTyped2
        {
            get { return columnTyped2; }
            set { columnTyped2 = value; }
        }

        public int[] ColumnsOrder
        {
            get { return columnsOrder; }
            set { columnsOrder = value; }
        }

        public Dictionary<string,Translation> RowsH
        {
            get{ return rowsH; }
            set { rowsH = value; }
        }

        public Dictionary<string,Translation> RowsTypedH
        {
            get{ return rowsTypedH; }
            set { rowsTypedH = value; }
        }

        public Dictionary<string,DateTime> RowsKickedH
        {
            get { return rowsKickedH; }
            set { rowsKickedH = value; }
        }

        public Dictionary<string,DateTime> RowsKickedTypedH
        {
            get { return rowsKickedTypedH; }
            set { rowsKickedTypedH = value; }
        }

        public List<Translation> Rows
        {
            get { return rows; }
            set { rows = value; }
        }

        public SortedList<string,string> AllLessons
        {
            get { return allLessons; }
            set { allLessons = value; }
        }

        /// <summary>
        /// Resets rows, lessons, column count and names to empty; the dictionaries, ColumnsOrder
        /// and ColumnsSpeak keep their values and must be set before either drill runs.
        /// </summary>
        public void init()
        {
            Util.log("DS.I/1");
            Rows = new List<Translation>();
            Util.log("DS.I/2");
            AllLessons = new SortedList<string,string>();
            Util.log("DS.I/3");
            NumColumns = 0;
            Util.log("DS.I/4");
            ColumnNames = new string[0];
            Util.log("DS.I/5");
        }

        /// <summary>
        /// Returns the column names array itself, not a copy.
        /// </summary>
        public string[] getDistinctDataSample() {
            Util.log("DS.GDDS/1");
            return columnNames;
        }

        string extendedUnicodeToRtf(string txt) {
    		Util.log("DS.EUTR/1");
    		StringBuilder sb = new StringBuilder();
    		Util.log("DS.EUTR/2");
    		bool isIn = false;
    		Util.log("DS.EUTR/3");
    		char underlineChar = '\0';
    		Util.log("DS.EUTR/4");

    		Util.log("DS/EUTR5");
    		foreach (char c  in txt) {
    			Util.log("DS.EUTR/6");
    			if (isIn) {
    				Util.log("DS.EUTR/7");
    				if (underlineChar.Equals('&')) {
    					Util.log("DS.EUTR/8");
    					sb.Append("\\ul ");
    					if (c > 127) {
    						sb.Append("\\ud{\\u" + (int)c + "}");
    					} else {
    						if (c == '\\' || c == '{' || c == '}') sb.Append('\\');
    						sb.Append(c);
    					}
    					Util.log("DS.EUTR/9");
    					sb.Append("\\ulnone ");
    					Util.log("DS.EUTR/10");
    					underlineChar = '\0';
    					Util.log("DS.EUTR/11");
    					isIn = false;
    					Util.log("DS.EUTR/12");
    				} else if (underlineChar == '\0' && c.Equals('&')) {
    					Util.log("DS.EUTR/13");
    					underlineChar = c;
    				} else {
    					Util.log("DS.EUTR/14");
    					// Only "!&" underlines the next character; '!' before any other is plain text.
    					sb.Append('!');
    					Util.log("DS.EUTR/15");
    					if (c > 127) {
    						sb.Append("\\ud{\\u" + (int)c + "}");
    					} else {
    						if (c == '\\' || c == '{' || c == '}') sb.Append('\\');
    						sb.Append(c);
    					}
    					Util.log("DS.EUTR/16");
    					underlineChar = '\0';
    					Util.log("DS.EUTR/17");
    					isIn = false;
    				}
    			} else {
    				Util.log("DS.EUTR/18");
    				// A '!' is held back until the next character shows whether an underline
    				// starts; "!!" comes out as "!!".
    				if (c.Equals('!')) {
    					isIn = true;
    				} else if (c > 127) {
    					sb.Append("\\ud{\\u" + (int)c + "}");
    				} else {
    					if (c == '\\' || c == '{' || c == '}') sb.Append('\\');
    					sb.Append(c);
    				}
    			}
    		}
    		Util.log("DS.EUTR/19");
    		// A '!' or "!&" still open at the end of the text is written back as it stands.
    		if (isIn) {
    			sb.Append(underlineChar.Equals('&') ? "!&" : "!");
    		}
    		Util.log("DS.EUTR/20");
    		return sb.ToString();
    	}



	    public int[] Index
        {
            get { return index; }
            set { index = value; }
        }

    	/// <summary>
    	/// Each call reveals one more column of lastTranslation: earlier columns in columnsOrder go
    	/// out as plain paragraphs, the newest in bold, and fortuneIndDisplayed then advances. With
    	/// NumColumns 3, the first three calls show one, two and three lines and the fourth draws a
    	/// new row. The result is a complete RTF document.
    	/// </summary>
    	public string nextFortune(bool speak) {
    		Util.log("DS.NF/1");
    		if (lastTranslation == null || fortuneIndDisplayed >= NumColumns) {
    			Util.log("DS.NF/2");
    			fortuneIndDisplayed = 0;
    			Util.log("DS.NF/3");
    			// d lies in [0, Count); truncation toward zero turns a tiny d minus 0.001 into 0.
    			// With Count 4 and d 2.7, i is 2 and the loop below stops on the third value.
    			double d = random.NextDouble() * RowsH.Count;
    			Util.log("DS.NF/4");
    			int i = (int)(d - 0.001);
    			Util.log("DS.NF/5");
    			IEnumerator<Translation> it = RowsH.Values.GetEnumerator();
    			Util.log("DS.NF/6");
    			Util.log("DS.NF/7");
    			// Walks the enumerator i+1 steps; with an empty RowsH nothing is assigned here.
    			for (int j = 0; j <= i && it.MoveNext(); ++j) {
    				Util.log("DS.NF/8");
    				lastTranslation = it.Current;
    			}
    			Util.log("DS.NF/9");
    		}
    		Util.log("DS.NF/10");
    		// \uc0: the \u escapes of extendedUnicodeToRtf carry no fallback character to skip.
    		String ret = "{\\rtf1\\ansi\\ansicpg1250\\lang1033\\uc0\\b0 ";
    		Util.log("DS.NF/11");
    		if (lastTranslation == null) {
    			Util.log("DS.NF/12");
    			ret += "----------";
    		} else {
    			// Speaks only when the current position maps through columnsOrder and columnsSpeak
    			// to a column from 0 to numColumns-1; otherwise the text is shown without audio.
    			if (speak && fortuneIndDisplayed >= 0 && fortuneIndDisplayed < columnsOrder.Length && columnsSpeak.Length > columnsOrder[fortuneIndDisplayed] && columnsSpeak[columnsOrder[fortuneIndDisplayed]] < numColumns && columnsSpeak[columnsOrder[fortuneIndDisplayed]] >= 0) {
    				Util.sayIt(lastTranslation.get(columnsSpeak[columnsOrder[fortuneIndDisplayed]]));
    			}
    			Util.log("DS.NF/18");
    			for (int i = 0; i < fortuneIndDisplayed; ++i) {
    				Util.log("DS.NF/19");
    				ret += extendedUnicodeToRtf(lastTranslation.get(columnsOrder[i])) + "\\par ";
    			}
    			Util.log("DS.NF/20");
    			// Indexes columnsOrder without a bounds check, then the postfix increment moves to
    			// the next column for the following call.
    			ret += "\\b " + extendedUnicodeToRtf(lastTranslation.get(columnsOrder[fortuneIndDisplayed++])) + "\\b0";
    		}
    		Util.log("DS.NF/21");
    		return ret + "}";
    	}

    	/// <summary>
    	/// Draws a new random row from RowsTypedH on every call, picked the same way nextFortune
    	/// picks from RowsH, and returns column ColumnTyped1 as plain text, not RTF.
    	/// </summary>
    	public string nextFortuneTyped() {
    		// Cleared first, so an empty RowsTypedH leaves it null and yields the dash
    		// placeholder.
    		lastTranslationTyped = null;
    		Util.log("DS.NF/1");
    		double d = random.NextDouble() * RowsTypedH.Count;
    		Util.log("DS.NF/4");
    		int i = (int)(d - 0.001);
    		Util.log("DS.NF/5");
    		IEnumerator<Translation> it = rowsTypedH.Values.GetEnumerator();
    		Util.log("DS.NF/6");
    		Util.log("DS.NF/7");
    		for (int j = 0; j <= i && it.MoveNext(); ++j) {
    			Util.log("DS.NF/8");
    			lastTranslationTyped = it.Current;
    		}
    		Util.log("DS.NF/9");
    		Util.log("DS.NF/10");
    		if (lastTranslationTyped == null) {
    			Util.log("DS.NF/12");
    			return "----------";
    		} else {
    			Util.log("DS.NF/12B");
    			// PROMPT_WRITTEN gets no audio. The spoken or spelled text comes from the column
    			// columnsSpeak maps ColumnTyped1 to, which can differ from the returned column.
    			if (promptTyped == PROMPT_SPOKEN || promptTyped == PROMPT_BOTH) {
    				Util.sayIt(lastTranslationTyped.get(columnsSpeak[ColumnTyped1]));
    			} else if (promptTyped == PROMPT_SPELL) {
    				Util.spell(lastTranslationTyped.get(columnsSpeak[ColumnTyped1]));
    			}
    			Util.log("DS.NF/18");
    			return lastTranslationTyped.get(ColumnTyped1);
    		}
    	}
    }
}
