/*
 * Copies each row of the given data set into editable rows and shows them in a grid with an Id
 * column, a lesson drop-down and one text column per data column. On Save it rebuilds the set's
 * rows from those copies, writes them out through Util.saveRows and closes with DialogResult.OK.
 * The constructor and the save handler share the rows list and the data set, so the grid edits the
 * same objects that Save later reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace EasyLearn
{
    /// <summary>
    /// Edits the rows of the loaded vocabulary file; Save writes them back to the file.
    /// </summary>
    public partial class VocabularyEditForm : Form
    {
        private DataSet dataSet;
        private Settings settings;
        /// <summary>
        /// Bound to the grid as its data source; Save turns each entry back into a Translation in
        /// the list's current order.
        /// </summary>
        private BindingList<DictionaryEditRow> rows = new BindingList<DictionaryEditRow>();

        internal VocabularyEditForm(DataSet dataSet, Settings settings)
        {
            InitializeComponent();
            Util.log("VEF.VEF/1");
            this.dataSet = dataSet;
            this.settings = settings;
            // The rows get copies of the texts, so nothing changes before Save.
            foreach (Translation translation in dataSet.Rows)
            {
                DictionaryEditRow row = new DictionaryEditRow();
                row.Id = translation.Id;
                row.Category = translation.Lesson;
                // Copies only as many texts as both arrays hold: five texts into three slots
                // copies three, and three texts into five slots leaves the last two null.
                Array.Copy(translation.Data, row.Data, Math.Min(translation.Data.Length, row.Data.Length));
                rows.Add(row);
            }

            DataGridTableStyle tableStyle = new DataGridTableStyle();
            // The grid picks the table style by the list type's name.
            tableStyle.MappingName = rows.GetType().Name;
            DataGridTextBoxColumn idColumn = new DataGridTextBoxColumn();
            idColumn.MappingName = "Id";
            idColumn.HeaderText = "Id";
            tableStyle.GridColumnStyles.Add(idColumn);
            DataGridComboBoxColumn categoryColumn = new DataGridComboBoxColumn();
            categoryColumn.MappingName = "Category";
            categoryColumn.HeaderText = "Lesson";
            categoryColumn.Width = 120;
            // The lesson choices are the keys of dataSet.AllLessons, in that dictionary's
            // enumeration order.
            categoryColumn.Data = new ArrayList(new List<string>(dataSet.AllLessons.Keys));
            tableStyle.GridColumnStyles.Add(categoryColumn);
            for (int c = 0; c < dataSet.NumColumns; c++)
            {
                DataGridTextBoxColumn column = new DataGridTextBoxColumn();
                // Mapping names are 1-based, so data column 0 binds to the row property "Col1" and
                // gets its header from ColumnNames[0].
                column.MappingName = "Col" + (c + 1);
                column.HeaderText = dataSet.ColumnNames[c];
                column.Width = 120;
                tableStyle.GridColumnStyles.Add(column);
            }
            dataGrid1.TableStyles.Add(tableStyle);
            dataGrid1.DataSource = rows;
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            Util.log("VEF.SBC/1");
            // A text still being typed goes into its row first.
            DataGridCell cell = dataGrid1.CurrentCell;
            // Relies on TableStyles[0] being the style built in the constructor; its column styles
            // are Id, Lesson, then the data columns, matching the grid's column numbers.
            dataGrid1.EndEdit(dataGrid1.TableStyles[0].GridColumnStyles[cell.ColumnNumber], cell.RowNumber, false);
            List<Translation> translations = new List<Translation>();
            foreach (DictionaryEditRow row in rows)
            {
                string[] data = new string[dataSet.NumColumns];
                for (int c = 0; c < data.Length; c++)
                    data[c] = row.Data[c] == null ? "" : row.Data[c];
                translations.Add(new Translation(row.Id == null ? "" : row.Id, row.Category == null ? "" : row.Category, data));
            }
            // The set's rows are replaced before the save so that Util.saveRows writes the edited
            // list.
            dataSet.Rows = translations;
            Util.saveRows(dataSet, settings);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
