/*
 * Checks the .eln reader, the round trip of per-file data settings, and Util.checkColumnOrders. A
 * file holds a name line, a description line, tab-separated column names, then one row per line:
 * id, lesson and cells. load sets the file name on the settings before reading, so the same
 * Settings decide which file and which saved lessons apply.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace EasyLearn.Tests
{
    public class VocabularyTests
    {
        public VocabularyTests()
        {
            TestFolders.Reset();
        }

        private static DataSet load(string fileName, Settings settings)
        {
            DataSet dataSet = new DataSet();
            settings.FileName = fileName;
            Util.loadRows(dataSet, settings);
            Util.LoadDataSettingsFromXMLFile(dataSet, settings);
            return dataSet;
        }

        [Fact]
        public void LoadRowsReadsHeaderRowsAndLessonsAndPadsShortRows()
        {
            // Row 7 in lesson B fills all three columns and the blank line is skipped. Row 8 in
            // lesson A has one cell and is padded to "p", "", "". Lessons come back as A, B, not
            // in file order.
            File.WriteAllText(Path.Combine(TestFolders.Vocabulary, "Small.eln"),
                "Small\nA test file\nOne\tTwo\tThree\n7\tB\tx\ty\tz\n\n8\tA\tp\n");
            Settings settings = new Settings();
            DataSet dataSet = load("Small.eln", settings);

            Assert.Equal("Small", dataSet.Name);
            Assert.Equal("A test file", dataSet.Description);
            Assert.Equal(new[] { "One", "Two", "Three" }, dataSet.ColumnNames);
            Assert.Equal(3, dataSet.NumColumns);
            Assert.Equal("Small.eln", dataSet.FileLoaded);
            Assert.Equal(2, dataSet.Rows.Count);
            Assert.Equal(new[] { "x", "y", "z" }, dataSet.Rows[0].Data);
            Assert.Equal("8", dataSet.Rows[1].Id);
            Assert.Equal(new[] { "p", "", "" }, dataSet.Rows[1].Data);
            Assert.Equal(new[] { "A", "B" }, dataSet.AllLessons.Keys);
            // Without data settings: every lesson, natural order, each column speaks itself.
            Assert.Equal(new[] { "A", "B" }, settings.Lessons);
            Assert.Equal(new[] { 0, 1, 2 }, dataSet.ColumnsOrder);
            Assert.Equal(new[] { 0, 1, 2 }, dataSet.ColumnsSpeak);
            Assert.Equal(0, dataSet.ColumnTyped1);
            Assert.Equal(1, dataSet.ColumnTyped2);
            Assert.Empty(dataSet.RowsKickedH);
        }

        [Fact]
        public void DataSettingsSurviveSaveAndLoad()
        {
            Settings settings = new Settings();
            // Every value below differs from the defaults the first test shows, so reading it back
            // proves that it was saved.
            DataSet dataSet = load("Demo.eln", settings);
            dataSet.ColumnsOrder = new[] { 2, 0, 1 };
            dataSet.ColumnsSpeak = new[] { 1, 1, 2 };
            dataSet.ColumnTyped1 = 1;
            dataSet.ColumnTyped2 = 2;
            dataSet.PromptTyped = DataSet.PROMPT_SPELL;
            settings.Lessons = new List<string> { "Food" };
            dataSet.RowsKickedH["3"] = new DateTime(2026, 1, 2);
            dataSet.RowsKickedTypedH["5"] = new DateTime(2025, 12, 31);
            Util.SaveDataSettingsToXMLFile(dataSet, settings);

            // A fresh Settings and DataSet make sure the values come from the saved file and not
            // from memory.
            Settings settings2 = new Settings();
            DataSet dataSet2 = load("Demo.eln", settings2);
            Assert.Equal(new[] { 2, 0, 1 }, dataSet2.ColumnsOrder);
            Assert.Equal(new[] { 1, 1, 2 }, dataSet2.ColumnsSpeak);
            Assert.Equal(1, dataSet2.ColumnTyped1);
            Assert.Equal(2, dataSet2.ColumnTyped2);
            Assert.Equal(DataSet.PROMPT_SPELL, dataSet2.PromptTyped);
            Assert.Equal(new[] { "Food" }, settings2.Lessons);
            Assert.Equal(new DateTime(2026, 1, 2), Assert.Single(dataSet2.RowsKickedH).Value);
            // Exactly one entry must survive in each kicked-rows table, keyed by the row id.
            Assert.Equal("5", Assert.Single(dataSet2.RowsKickedTypedH).Key);
        }

        [Fact]
        public void CheckColumnOrdersMakesAPermutationAndKeepsColumnsInRange()
        {
            DataSet dataSet = new DataSet();
            dataSet.NumColumns = 3;
            dataSet.ColumnsOrder = new[] { 2, 5, 2, -1 };
            dataSet.ColumnsSpeak = new[] { 0, 7 };
            dataSet.ColumnTyped1 = 3;
            dataSet.ColumnTyped2 = -1;
            // Worked through: with 3 columns, the order 2, 5, 2, -1 drops 5, -1 and the repeated
            // 2, then appends the missing 0 and 1 to give 2, 0, 1. ColumnsSpeak, which may repeat
            // columns, comes back as 0, 1, 2. Typed column 3 and typed column -1 fall back to 0
            // and 1.
            Util.checkColumnOrders(dataSet);
            Assert.Equal(new[] { 2, 0, 1 }, dataSet.ColumnsOrder);
            Assert.Equal(new[] { 0, 1, 2 }, dataSet.ColumnsSpeak);
            Assert.Equal(0, dataSet.ColumnTyped1);
            Assert.Equal(1, dataSet.ColumnTyped2);
        }
    }
}
