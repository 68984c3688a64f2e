/*
 * Round-trips Demo.eln through Util.saveRows and loadRows. It also drives VocabularyEditForm's
 * grid to check that the lesson column's combo box shows a cell's lesson and sets the chosen one,
 * and that only the save handler writes the file. The constructor calls TestFolders.Reset, so each
 * test starts from a fresh copy of Demo.eln.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EasyLearn.Tests
{
    public class VocabularyEditorTests
    {
        public VocabularyEditorTests()
        {
            TestFolders.Reset();
        }

        private static DataSet load(Settings settings)
        {
            // Rows are read first and the per-file data settings after them, in the same order the
            // other tests use.
            DataSet dataSet = new DataSet();
            Util.loadRows(dataSet, settings);
            Util.LoadDataSettingsFromXMLFile(dataSet, settings);
            return dataSet;
        }

        [Fact]
        public void SavedRowsReadBackTheSame()
        {
            Settings settings = new Settings();
            DataSet dataSet = load(settings);
            // A non-ASCII value checks that the file's text encoding survives a save and a load.
            dataSet.Rows[0].Data[1] = "Hündchen";
            // A new lesson and an empty last cell; with Demo's 36 rows this gives the 37 asserted
            // below.
            dataSet.Rows.Add(new Translation("40", "Sea", new[] { "ship", "Schiff", "" }));
            Util.saveRows(dataSet, settings);

            DataSet read = load(settings);
            Assert.Equal("Demo", read.Name);
            Assert.Equal(dataSet.Description, read.Description);
            Assert.Equal(new[] { "English", "German", "Spanish" }, read.ColumnNames);
            Assert.Equal(37, read.Rows.Count);
            for (int i = 0; i < read.Rows.Count; i++)
            {
                Assert.Equal(dataSet.Rows[i].Id, read.Rows[i].Id);
                Assert.Equal(dataSet.Rows[i].Lesson, read.Rows[i].Lesson);
                Assert.Equal(dataSet.Rows[i].Data, read.Rows[i].Data);
            }
            // The lesson keys come back sorted, with the new Sea lesson among them.
            Assert.Equal(new[] { "Animals", "Food", "Home", "Sea" }, read.AllLessons.Keys);
        }

        [Fact]
        public void LessonColumnShowsTheCellsValueAndTakesTheOneChosenAndOnlySaveWritesIt()
        {
            Settings settings = new Settings();
            DataSet dataSet = load(settings);
            string file = Path.Combine(TestFolders.Vocabulary, "Demo.eln");
            // Kept to show that closing the editor without saving leaves the file byte for byte
            // the same.
            string before = File.ReadAllText(file);

            VocabularyEditForm editor = new VocabularyEditForm(dataSet, settings);
            editor.Show();
            DataGrid grid = (DataGrid)typeof(VocabularyEditForm).GetField("dataGrid1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
            // Grid column 1 holds the lesson; columns from 2 onward hold the cells, so grid column
            // 3 is Data[1].
            DataGridComboBoxColumn lessons = (DataGridComboBoxColumn)grid.TableStyles[0].GridColumnStyles[1];
            // Moving the current cell into the lesson column shows its combo box, with row 13's
            // lesson selected.
            grid.CurrentCell = new DataGridCell(13, 1);
            Assert.True(lessons.ComboBox.Visible);
            Assert.Equal("Food", lessons.ComboBox.SelectedItem);
            lessons.ComboBox.SelectedItem = "Home";
            // Setting SelectedItem from code does not raise SelectionChangeCommitted, so the
            // handler is invoked directly, as a user's choice would do.
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(lessons.ComboBox, new object[] { EventArgs.Empty });
            Assert.Equal("Home", grid[13, 1]);
            editor.Dispose();
            Assert.Equal(before, File.ReadAllText(file));
            // The edited cell does not reach the DataSet passed in either, as long as the edit is
            // not saved.
            Assert.Equal("Food", dataSet.Rows[13].Lesson);

            editor = new VocabularyEditForm(dataSet, settings);
            editor.Show();
            grid = (DataGrid)typeof(VocabularyEditForm).GetField("dataGrid1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
            grid[13, 1] = "Home";
            grid[13, 3] = "Äpfelchen";
            // The save handler writes the file and closes the editor with OK; the row count stays
            // at Demo's 36.
            typeof(VocabularyEditForm).GetMethod("saveButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { null, EventArgs.Empty });
            Assert.Equal(DialogResult.OK, editor.DialogResult);
            DataSet read = load(settings);
            Assert.Equal("Home", read.Rows[13].Lesson);
            Assert.Equal(new[] { "apple", "Äpfelchen", "manzana" }, read.Rows[13].Data);
            Assert.Equal(36, read.Rows.Count);
        }
    }
}
