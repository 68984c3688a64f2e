/*
 * Drives SettingsForm by setting its private controls through reflection and calling its button
 * handlers directly, then checks what reaches the Settings and DataSet objects and the per-user
 * Run key. The constructor gives each test a fresh vocabulary folder with Demo.eln plus a
 * three-row Second.eln, and loads settings and data before handing both to the form. The tests
 * cover OK, Cancel, switching the vocabulary file, and moving columns up and down.
 */
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace EasyLearn.Tests
{
    public class SettingsFormTests
    {
        private Settings settings;
        private DataSet dataSet;
        private SettingsForm form;

        public SettingsFormTests()
        {
            TestFolders.Reset();
            // Same layout as the other test files: a name line, a description line, tab-separated
            // column names, then one line per row holding the id, the lesson and the cells.
            File.WriteAllText(Path.Combine(TestFolders.Vocabulary, "Second.eln"),
                "Second\nA second file\nFrench\tItalian\n1\tColours\trouge\trosso\n2\tColours\tbleu\tblu\n3\tNumbers\tun\tuno\n");
            // Rows are loaded before the per-file data settings, and checkColumnOrders then keeps
            // the column indices within the loaded columns.
            settings = Util.LoadSettingsFromXMLFile();
            dataSet = new DataSet();
            Util.loadRows(dataSet, settings);
            Util.LoadDataSettingsFromXMLFile(dataSet, settings);
            Util.checkColumnOrders(dataSet);
            form = new SettingsForm();
            form.Settings = settings;
            form.DataSet = dataSet;
        }

        private T control<T>(string name)
        {
            // Reads a private instance field by name; if a control is renamed, GetField returns
            // null and the call throws.
            return (T)typeof(SettingsForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private void click(string handler)
        {
            // Calls a private handler with a null sender and null event args, so the handlers
            // tested here must not use either.
            typeof(SettingsForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, null });
        }

        [Fact]
        public void OkWritesTheChangedControlsIntoTheTemplates()
        {
            // The combo lists the .eln files found in the vocabulary folder.
            Assert.Equal(new object[] { "Demo.eln", "Second.eln" }, control<ComboBox>("fileComboBox").Items.Cast<object>());
            control<NumericUpDown>("opacityUpDown").Value = 70;
            control<NumericUpDown>("periodUpDown").Value = 4;
            control<NumericUpDown>("waitDaysUpDown").Value = 12;
            control<CheckBox>("speakCheckBox").Checked = true;
            control<ComboBox>("cmbNews").SelectedIndex = Settings.NEWS_MONTHLY;
            // Demo's lessons are Animals, Food and Home; unchecking index 1 leaves Animals and
            // Home, as asserted below.
            control<CheckedListBox>("lessonsListBox").SetItemChecked(1, false);
            control<ComboBox>("cmbColumnTyped1").SelectedIndex = 2;
            control<ComboBox>("cmbColumnTyped2").SelectedIndex = 0;
            control<ComboBox>("cmbPromptTyped").SelectedIndex = DataSet.PROMPT_BOTH;
            control<CheckBox>("runOnStartupCheckBox").Checked = true;
            click("buttonOK_Click");

            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Equal(70, settings.Opacity);
            Assert.Equal(4, settings.PeriodSeconds);
            Assert.Equal(12, settings.WaitDays);
            Assert.True(settings.Speak);
            Assert.Equal(Settings.NEWS_MONTHLY, settings.News);
            Assert.Equal(new[] { "Animals", "Home" }, settings.Lessons);
            Assert.Equal(2, dataSet.ColumnTyped1);
            Assert.Equal(0, dataSet.ColumnTyped2);
            Assert.Equal(DataSet.PROMPT_BOTH, dataSet.PromptTyped);
            // The file combo was not touched, so OK keeps the loaded file.
            Assert.Equal("Demo.eln", settings.FileName);
            // The start-up entry names the program itself, wherever it was started from.
            RegistryKey run = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            Assert.Equal(Application.ExecutablePath, run.GetValue("EasyLearnPC"));
            // Removed so that the entry does not outlive this test.
            run.DeleteValue("EasyLearnPC");
        }

        [Fact]
        public void CancelLeavesTheTemplatesAlone()
        {
            control<NumericUpDown>("opacityUpDown").Value = 70;
            control<CheckedListBox>("lessonsListBox").SetItemChecked(0, false);
            control<ListBox>("orderListBox").SelectedIndex = 1;
            // button5 moves the selected column up one place and button2 cancels; neither the move
            // nor the other edits may reach the objects.
            click("button5_Click");
            click("button2_Click");

            Assert.Equal(DialogResult.Cancel, form.DialogResult);
            // 50 is the opacity loaded when there are no saved settings, which TestFolders.Reset
            // ensures.
            Assert.Equal(50, settings.Opacity);
            Assert.Equal(3, settings.Lessons.Count);
            Assert.Equal(new[] { 0, 1, 2 }, dataSet.ColumnsOrder);
        }

        [Fact]
        public void SwitchingTheFileShowsItAndOkNamesItWithoutTouchingTheOldFilesSettings()
        {
            // Marks a Demo row as kicked, then reassigns the DataSet so the form holds that state
            // before the file is switched.
            dataSet.RowsKickedH["1"] = System.DateTime.Today;
            form.DataSet = dataSet;
            control<ComboBox>("fileComboBox").SelectedItem = "Second.eln";
            // Switching the combo reloads the shown name, row count, lessons and columns from
            // Second.eln.
            Assert.Equal("Second", control<TextBox>("nameTextBox").Text);
            Assert.Equal("3", control<TextBox>("rowsCntTextBox").Text);
            Assert.Equal(new object[] { "Colours", "Numbers" }, control<CheckedListBox>("lessonsListBox").Items.Cast<object>());
            Assert.Equal(new object[] { "French", "Italian" }, control<ListBox>("orderListBox").Items.Cast<object>());
            click("buttonOK_Click");

            Assert.Equal("Second.eln", settings.FileName);
            // Demo's lessons, column order and kicked rows stay as they were; OK only records the
            // new file name.
            Assert.Equal(new[] { "Animals", "Food", "Home" }, settings.Lessons);
            Assert.Equal(new[] { 0, 1, 2 }, dataSet.ColumnsOrder);
            Assert.True(dataSet.RowsKickedH.ContainsKey("1"));
        }

        [Fact]
        public void MovedColumnsAreWrittenBackAsTheColumnOrder()
        {
            ListBox order = control<ListBox>("orderListBox");
            order.SelectedIndex = 2;
            // Worked through: English, German, Spanish with Spanish selected gives English,
            // Spanish, German, then Spanish, English, German; the third click, at the top, changes
            // nothing. The selection follows the moved item.
            click("button5_Click");
            click("button5_Click");
            click("button5_Click");
            order.SelectedIndex = 1;
            // With English at index 1, button6 moves it down to the end; the second click, at the
            // bottom, changes nothing.
            click("button6_Click");
            click("button6_Click");
            Assert.Equal(new object[] { "Spanish", "German", "English" }, order.Items.Cast<object>());
            click("buttonOK_Click");

            // The shown order Spanish, German, English is written back as the original indices 2,
            // 1, 0.
            Assert.Equal(new[] { 2, 1, 0 }, dataSet.ColumnsOrder);

            // A list shorter than the columns still writes back the columns it shows.
            dataSet.ColumnsOrder = new[] { 2, 0 };
            form.DataSet = dataSet;
            click("buttonOK_Click");
            // The form shows only columns 2 and 0; OK appends the unshown column 1.
            Assert.Equal(new[] { 2, 0, 1 }, dataSet.ColumnsOrder);
        }
    }
}
