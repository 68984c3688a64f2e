using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EasyLearn.Tests
{
    public class DrillTests : IDisposable
    {
        private ELApplicationContext context;

        public DrillTests()
        {
            TestFolders.Reset();
        }

        public void Dispose()
        {
            if (context != null)
                context.MainForm.Dispose();
        }

        /// <summary>
        /// Keeps the latest context in the field, so that Dispose and field act on it.
        /// </summary>
        private ELApplicationContext start()
        {
            if (context != null)
                context.MainForm.Dispose();
            context = new ELApplicationContext();
            return context;
        }

        private T field<T>(string name)
        {
            return (T)typeof(ELApplicationContext).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(context);
        }

        [Fact]
        public void DrillRowsHoldSelectedLessonsWithoutRecentlyLearnedRows()
        {
            DataSet dataSet = new DataSet();
            dataSet.Rows.Add(new Translation("1", "A", new[] { "a" }));
            dataSet.Rows.Add(new Translation("2", "A", new[] { "b" }));
            dataSet.Rows.Add(new Translation("3", "B", new[] { "c" }));
            dataSet.Rows.Add(new Translation("4", "A", new[] { "d" }));
            dataSet.RowsKickedH = new Dictionary<string, DateTime> { { "1", DateTime.Today.AddDays(-9) }, { "2", DateTime.Today.AddDays(-10) } };
            dataSet.RowsKickedTypedH = new Dictionary<string, DateTime> { { "4", DateTime.Today } };
            Settings settings = new Settings();
            settings.WaitDays = 10;
            settings.Lessons = new List<string> { "A" };

            ELApplicationContext.buildDrillRows(dataSet, settings);

            // The plain and the typed drill keep separate learned lists. Row 1 was learned nine
            // days ago in the plain drill only, so it is left out of RowsH but kept in RowsTypedH.
            // Row 2, at ten days, returns to both drills. Row 3 is in lesson B, and row 4, learned
            // today in the typed drill, is left out of RowsTypedH only.
            Assert.Equal(new[] { "2", "4" }, dataSet.RowsH.Keys);
            Assert.Equal(new[] { "1", "2" }, dataSet.RowsTypedH.Keys);
            // Learned WaitDays days ago or earlier is forgotten.
            Assert.Equal(new[] { "1" }, dataSet.RowsKickedH.Keys);
            Assert.Equal(new[] { "4" }, dataSet.RowsKickedTypedH.Keys);
        }

        [Fact]
        public void RevealShowsOneRowColumnByColumnThenDrawsAnother()
        {
            start();
            DataSet dataSet = ELApplicationContext.DataSet;
            Assert.Equal(36, dataSet.RowsH.Count);
            Assert.Equal(36, ELApplicationContext.getUsedTranslations().Count);
            // The last shown row's first column must appear in the shown text after startup.
            Assert.Contains(dataSet.LastTranslation.get(0), field<RichTextBox>("textBox").Text);

            Translation row = dataSet.Rows[0];
            dataSet.RowsH = new Dictionary<string, Translation> { { row.Id, row } };
            // With only one row in the drill and order {2, 0, 1}, each call adds one more column
            // in bold after a \par, and the fourth call starts a new row, resetting
            // FortuneIndDisplayed to 1.
            dataSet.ColumnsOrder = new[] { 2, 0, 1 };
            dataSet.LastTranslation = null;
            string first = dataSet.nextFortune(false);
            Assert.Contains("\\b " + row.get(2) + "\\b0", first);
            string second = dataSet.nextFortune(false);
            Assert.Contains(row.get(2) + "\\par \\b " + row.get(0) + "\\b0", second);
            string third = dataSet.nextFortune(false);
            Assert.Contains("\\par \\b " + row.get(1) + "\\b0", third);
            Assert.Same(row, dataSet.LastTranslation);
            dataSet.nextFortune(false);
            Assert.Equal(1, dataSet.FortuneIndDisplayed);

            // "!&" underlines the next letter; a '!' before any other letter is plain text.
            Translation marked = new Translation("x", row.Lesson, new[] { "w!ow", "!&nein", "so!" });
            dataSet.RowsH = new Dictionary<string, Translation> { { marked.Id, marked } };
            dataSet.ColumnsOrder = new[] { 0, 1, 2 };
            dataSet.LastTranslation = null;
            Assert.Contains("\\b w!ow\\b0", dataSet.nextFortune(false));
            Assert.Contains("\\b \\ul n\\ulnone ein\\b0", dataSet.nextFortune(false));
            Assert.Contains("\\b so!\\b0", dataSet.nextFortune(false));
        }

        [Fact]
        public void IKnowItLearnsTheRowAndARestartKeepsIt()
        {
            start();
            DataSet dataSet = ELApplicationContext.DataSet;
            Translation row = dataSet.LastTranslation;
            // The handler is called directly with a null sender. It dates the row today in
            // RowsKickedH and removes it from RowsH, so the next draw gives a different row.
            context.knowIt_Click(null, EventArgs.Empty);
            Assert.Equal(DateTime.Today, dataSet.RowsKickedH[row.Id]);
            Assert.False(dataSet.RowsH.ContainsKey(row.Id));
            dataSet.nextFortune(false);
            Assert.NotSame(row, dataSet.LastTranslation);

            start();
            Assert.True(ELApplicationContext.DataSet.RowsKickedH.ContainsKey(row.Id));
            // After the restart the learned row is still out of the drill, leaving one fewer than
            // the 36 rows of a fresh start.
            Assert.Equal(35, ELApplicationContext.DataSet.RowsH.Count);
        }

        [Fact]
        public void TypedTestTakesARightAnswerAndKeepsThePromptAfterAWrongOne()
        {
            start();
            context.typedTest_Click(null, EventArgs.Empty);
            DataSet dataSet = ELApplicationContext.DataSet;
            RichTextBox textBox = field<RichTextBox>("textBox");
            TextBox answerBox = field<TextBox>("answerBox");
            Translation asked = dataSet.LastTranslationTyped;
            Assert.Equal(asked.get(0), textBox.Text);

            answerBox.Text = "wrong";
            context.answerBox_KeyDown(answerBox, new KeyEventArgs(Keys.Enter));
            Assert.Same(asked, dataSet.LastTranslationTyped);
            // After a wrong answer the text shows a message, the typed answer, the expected column
            // 1, a second message and the prompt again. The row stays asked and stays in the typed
            // drill.
            Assert.Equal(Util.getResStr("textTypedWrong") + "\nwrong\n" + asked.get(1) + "\n" + Util.getResStr("textTypedWrong2") + "\n" + asked.get(0), textBox.Text);
            Assert.True(dataSet.RowsTypedH.ContainsKey(asked.Id));

            answerBox.Text = asked.get(1);
            context.answerBox_KeyDown(answerBox, new KeyEventArgs(Keys.Enter));
            // A right answer moves the row from RowsTypedH to RowsKickedTypedH and shows the OK
            // message followed by the next prompt.
            Assert.True(dataSet.RowsKickedTypedH.ContainsKey(asked.Id));
            Assert.False(dataSet.RowsTypedH.ContainsKey(asked.Id));
            Assert.Equal(Util.getResStr("textTypedOK") + "\n" + dataSet.LastTranslationTyped.get(0), textBox.Text);

            start();
            // After a restart the saved mode is still the typed test, the learned row stays
            // learned, and the prompt is shown again.
            Assert.Equal(Settings.TYPED_TEST_MODE, Util.LoadSettingsFromXMLFile().Mode);
            Assert.True(ELApplicationContext.DataSet.RowsKickedTypedH.ContainsKey(asked.Id));
            Assert.Equal(ELApplicationContext.DataSet.LastTranslationTyped.get(0), field<RichTextBox>("textBox").Text);
        }
    }
}
