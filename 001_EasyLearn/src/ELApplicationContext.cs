/*
 * Runs the program's main window and its state. The constructor loads the settings and the
 * vocabulary, builds the window and its context menu, then starts the current mode. loadVocabulary
 * reads the file and its data settings and fixes the column orders before buildDrillRows picks the
 * rows to ask, so each step relies on the one before. The static settings and dataSet are shared
 * with getUsedTranslations and DataSet, which work only after the constructor has run. In drill
 * mode a timer redraws the window from dataSet.nextFortune; in typed test mode the answer box
 * drives the flow, and learned rows are recorded by date and saved at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EasyLearn
{
    /// <summary>
    /// Starts the program: loads the settings and the vocabulary, builds the drill rows and shows
    /// the drill window, a top-most window that reveals a row column by column (reveal drill) or
    /// asks for a typed answer (typed test).
    /// </summary>
    public class ELApplicationContext : ApplicationContext
    {
        /// <summary>
        /// Static so that the static members below can reach them; the constructor and
        /// loadVocabulary fill them.
        /// </summary>
        private static Settings settings;
        private static DataSet dataSet;

        private Form form;
        private RichTextBox textBox;
        private TextBox answerBox;
        private Timer timer;
        private ToolStripMenuItem typedTestMenuItem;
        private string typedPrompt;

        public static DataSet DataSet
        {
            get { return dataSet; }
        }

        /// <summary>
        /// The rows of the selected lessons, in file order.
        /// </summary>
        public static List<Translation> getUsedTranslations()
        {
            // Filtered by lesson only: unlike buildDrillRows, it keeps rows already learned, so
            // printed cards include them.
            List<Translation> used = new List<Translation>();
            foreach (Translation translation in dataSet.Rows)
            {
                if (settings.Lessons.Contains(translation.Lesson))
                    used.Add(translation);
            }
            return used;
        }

        public ELApplicationContext()
        {
            Util.log("ELAC/1");
            settings = Util.LoadSettingsFromXMLFile();
            dataSet = new DataSet();
            loadVocabulary();
            Util.log("ELAC/2");

            form = new Form();
            form.TopMost = true;
            form.ClientSize = new Size(320, 110);
            textBox = new RichTextBox();
            textBox.Dock = DockStyle.Fill;
            textBox.ReadOnly = true;
            answerBox = new TextBox();
            answerBox.Dock = DockStyle.Bottom;
            // Enter in the answer box checks the answer; this handler is the only thing that moves
            // the typed test on.
            answerBox.KeyDown += new KeyEventHandler(answerBox_KeyDown);
            form.Controls.Add(textBox);
            form.Controls.Add(answerBox);
            timer = new Timer();
            timer.Tick += new EventHandler(timer_Tick);

            // The same menu is set on the form and on the read-only text box, so a right click on
            // either opens it.
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("I know it", null, new EventHandler(knowIt_Click));
            typedTestMenuItem = new ToolStripMenuItem("Typed test", null, new EventHandler(typedTest_Click));
            menu.Items.Add(typedTestMenuItem);
            menu.Items.Add("Settings...", null, new EventHandler(settings_Click));
            menu.Items.Add("Word search (4 directions)...", null, new EventHandler(wordSearch4_Click));
            menu.Items.Add("Word search (8 directions)...", null, new EventHandler(wordSearch8_Click));
            menu.Items.Add("Crossword...", null, new EventHandler(crossword_Click));
            menu.Items.Add("Print cards...", null, new EventHandler(printCards_Click));
            menu.Items.Add("Edit vocabulary...", null, new EventHandler(editVocabulary_Click));
            menu.Items.Add("Exit", null, new EventHandler(exit_Click));
            form.ContextMenuStrip = menu;
            textBox.ContextMenuStrip = menu;
            Util.log("ELAC/3");

            // applySettings must come before showMode, because showMode starts the timer with the
            // interval set there.
            applySettings();
            showMode();
            // As MainForm, the form is shown when the message loop starts, and the context ends
            // when it closes.
            MainForm = form;
            Util.log("ELAC/4");
        }

        private void loadVocabulary()
        {
            // Order matters. loadRows sets NumColumns and AllLessons, which the defaults of the
            // data settings need. checkColumnOrders then fits the saved orders to this file's
            // columns. buildDrillRows needs the lessons and learned dates just read.
            Util.loadRows(dataSet, settings);
            Util.LoadDataSettingsFromXMLFile(dataSet, settings);
            Util.checkColumnOrders(dataSet);
            buildDrillRows(dataSet, settings);
        }

        /// <summary>
        /// Fills RowsH and RowsTypedH with the rows of the selected lessons, leaving out the rows
        /// learned less than WaitDays days ago; older learned entries are forgotten.
        /// </summary>
        internal static void buildDrillRows(DataSet dataSet, Settings settings)
        {
            // For example, WaitDays 3 on the 10th gives a limit of the 7th: a row learned on the
            // 7th or before is asked again, and one learned on the 8th stays out. Expired entries
            // are dropped in memory here and vanish from the file at the next save.
            DateTime limit = DateTime.Today.AddDays(-settings.WaitDays);
            dropExpired(dataSet.RowsKickedH, limit);
            dropExpired(dataSet.RowsKickedTypedH, limit);
            // New tables on each call, so lessons taken out of the selection leave no rows behind.
            // Rows are keyed by Id, so a repeated Id keeps the last such row of the file.
            dataSet.RowsH = new Dictionary<string, Translation>();
            dataSet.RowsTypedH = new Dictionary<string, Translation>();
            foreach (Translation translation in dataSet.Rows)
            {
                if (!settings.Lessons.Contains(translation.Lesson))
                    continue;
                // The reveal drill and the typed test keep separate learned lists, so a row can be
                // learned in one and still be asked in the other.
                if (!dataSet.RowsKickedH.ContainsKey(translation.Id))
                    dataSet.RowsH[translation.Id] = translation;
                if (!dataSet.RowsKickedTypedH.ContainsKey(translation.Id))
                    dataSet.RowsTypedH[translation.Id] = translation;
            }
        }

        private static void dropExpired(Dictionary<string, DateTime> learned, DateTime limit)
        {
            // Iterates over a copy of the keys, because removing from a Dictionary while
            // enumerating it throws.
            foreach (string id in new List<string>(learned.Keys))
            {
                if (learned[id] <= limit)
                    learned.Remove(id);
            }
        }

        private void applySettings()
        {
            form.Text = "EasyLearn - " + dataSet.Name;
            // Opacity is stored as a percentage: 80 gives 0.8.
            form.Opacity = settings.Opacity / 100.0;
            textBox.Font = settings.Font;
            textBox.BackColor = settings.BackgroundColor;
            textBox.ForeColor = settings.ForegroundColor;
            // Interval is in milliseconds: PeriodSeconds 5 gives 5000.
            timer.Interval = settings.PeriodSeconds * 1000;
            typedTestMenuItem.Checked = settings.Mode == Settings.TYPED_TEST_MODE;
        }

        private void showMode()
        {
            if (settings.Mode == Settings.TYPED_TEST_MODE)
            {
                // The typed test waits for the user, so the timer must not replace the prompt.
                timer.Stop();
                answerBox.Visible = true;
                answerBox.Text = "";
                showTypedPrompt("");
                answerBox.Focus();
            }
            else
            {
                answerBox.Visible = false;
                // Draws a row at once instead of only after the first interval.
                timer_Tick(null, null);
                timer.Start();
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            textBox.Rtf = dataSet.nextFortune(settings.Speak);
        }

        /// <summary>
        /// Shows the message, then a new prompt; a spoken or spelled prompt is not written.
        /// </summary>
        private void showTypedPrompt(string message)
        {
            typedPrompt = dataSet.nextFortuneTyped();
            showTyped(message);
        }

        private void showTyped(string message)
        {
            // With a spoken or spelled prompt only the message is shown, and the user answers from
            // what is heard.
            bool hidden = dataSet.PromptTyped == DataSet.PROMPT_SPOKEN || dataSet.PromptTyped == DataSet.PROMPT_SPELL;
            // An empty message adds no line break above the prompt.
            textBox.Text = message + (message.Length > 0 ? "\n" : "") + (hidden ? "" : typedPrompt);
        }

        internal void answerBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter)
                return;
            // Keeps the Enter key from reaching the text box.
            e.SuppressKeyPress = true;
            Translation translation = dataSet.LastTranslationTyped;
            // There is no current prompt, as right after loading, so it just draws one.
            if (translation == null)
            {
                showTypedPrompt("");
                return;
            }
            string answer = answerBox.Text.Trim();
            string right = translation.get(dataSet.ColumnTyped2);
            // Both sides are trimmed and then compared exactly, case included: " Haus " matches
            // "Haus", but "haus" does not.
            if (answer.Equals(right.Trim()))
            {
                // The row is recorded with today's date, taken out of the typed rows and saved at
                // once. It stays out until a later buildDrillRows finds its date past WaitDays.
                dataSet.RowsKickedTypedH[translation.Id] = DateTime.Today;
                dataSet.RowsTypedH.Remove(translation.Id);
                Util.SaveDataSettingsToXMLFile(dataSet, settings);
                answerBox.Text = "";
                showTypedPrompt(Util.getResStr("textTypedOK"));
            }
            else
            {
                // A wrong answer keeps the same prompt and leaves the typed text in place, so the
                // user can try again; showTyped, unlike showTypedPrompt, draws no new row.
                showTyped(Util.getResStr("textTypedWrong") + "\n" + answer + "\n" + right + "\n" + Util.getResStr("textTypedWrong2"));
            }
        }

        /// <summary>
        /// Puts the current row among the learned ones; the next tick draws another row.
        /// </summary>
        internal void knowIt_Click(object sender, EventArgs e)
        {
            Translation translation = dataSet.LastTranslation;
            // Only the reveal drill has a current row for this; in the typed test the click does
            // nothing.
            if (settings.Mode != Settings.DRILL_MODE || translation == null)
                return;
            dataSet.RowsKickedH[translation.Id] = DateTime.Today;
            dataSet.RowsH.Remove(translation.Id);
            // Cleared so that a second click before the next tick records nothing.
            dataSet.LastTranslation = null;
            Util.SaveDataSettingsToXMLFile(dataSet, settings);
        }

        internal void typedTest_Click(object sender, EventArgs e)
        {
            // Toggles between the two modes; any other stored mode value becomes the typed test.
            settings.Mode = settings.Mode == Settings.TYPED_TEST_MODE ? Settings.DRILL_MODE : Settings.TYPED_TEST_MODE;
            typedTestMenuItem.Checked = settings.Mode == Settings.TYPED_TEST_MODE;
            Util.SaveSettingsToXMLFile(settings);
            showMode();
        }

        private void settings_Click(object sender, EventArgs e)
        {
            // Taken before the dialog, which may change settings.FileName.
            string fileLoaded = dataSet.FileLoaded;
            SettingsForm settingsForm = new SettingsForm();
            settingsForm.Settings = settings;
            settingsForm.DataSet = dataSet;
            if (settingsForm.ShowDialog(form) != DialogResult.OK)
                return;
            // After a file switch the dialog wrote nothing back for the old file, whose data
            // settings were saved when they last changed.
            if (!settings.FileName.Equals(fileLoaded))
            {
                // A different file: its rows, its own data settings and the drill rows are all
                // read afresh.
                loadVocabulary();
            }
            else
            {
                // The same file: the dialog's changes to the data set and the lessons are saved,
                // and the drill rows are rebuilt for the new lessons and WaitDays.
                Util.SaveDataSettingsToXMLFile(dataSet, settings);
                buildDrillRows(dataSet, settings);
            }
            Util.SaveSettingsToXMLFile(settings);
            applySettings();
            showMode();
        }

        private void wordSearch4_Click(object sender, EventArgs e)
        {
            new WordSearch4GenForm().Show();
        }

        private void wordSearch8_Click(object sender, EventArgs e)
        {
            new WordSearch8GenForm().Show();
        }

        private void crossword_Click(object sender, EventArgs e)
        {
            new XWordGenForm().Show();
        }

        /// <summary>
        /// Flash cards of the selected lessons, 3 by 6 a page: the first column of the order on
        /// the front, the others on the back.
        /// </summary>
        private void printCards_Click(object sender, EventArgs e)
        {
            // ColumnsOrder {2, 0, 1} gives the front {2} and the back {0, 1}; with a single column
            // the back is empty. settings.Font is null when the saved font text was empty, so the
            // form's font stands in.
            int[] back = new int[dataSet.ColumnsOrder.Length - 1];
            Array.Copy(dataSet.ColumnsOrder, 1, back, 0, back.Length);
            PrintGridDocument document = new PrintGridDocument(getUsedTranslations(), 3, 6, new int[] { dataSet.ColumnsOrder[0] },
                                                               back, settings.Font != null ? settings.Font : form.Font);
            new PrintPreview.PrintPreviewForm(document).ShowDialog(form);
        }

        /// <summary>
        /// After Save the file is read again and the drill goes on with its rows.
        /// </summary>
        private void editVocabulary_Click(object sender, EventArgs e)
        {
            if (new VocabularyEditForm(dataSet, settings).ShowDialog(form) != DialogResult.OK)
                return;
            // Rereads the saved file through loadVocabulary so the drill uses the edited rows;
            // showMode then shows one of them.
            loadVocabulary();
            showMode();
        }

        private void exit_Click(object sender, EventArgs e)
        {
            // Closing the MainForm ends the application context and so the program.
            form.Close();
        }
    }
}
