/*
 * A DataGrid column that paints each cell's value as plain text and, when a cell is edited, lays
 * one shared ComboBox over that cell so the user picks a value from a list. Edit adds the combo to
 * the grid's controls the first time, records the row and currency manager, sizes the combo to the
 * cell and selects the current value. SelectionChangeCommitted then writes the chosen item back to
 * that recorded row and repaints, and leaving the combo hides it. Items come either from a data
 * source passed to the constructor or from an ArrayList set through Data, and optional colours
 * replace the brushes the grid hands to Paint.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

namespace EasyLearn {
    public class DataGridComboBoxColumn : DataGridTextBoxColumn {
        /// <summary>
        /// A single ComboBox serves every row; Edit moves it onto whichever cell is being edited.
        /// </summary>
        private ComboBox _cboColumn;
        /// <summary>
        /// Set once the combo is in the grid's Controls, so Edit adds it only on the first edit.
        /// </summary>
        private bool _bIsComboBound;
        /// <summary>
        /// When null, Paint falls back to the brush the grid supplies; setting a colour to
        /// Transparent returns to that.
        /// </summary>
        private Brush _backBrush;
        private Brush _foreBrush;
        /// <summary>
        /// Row and currency manager from the most recent Edit call; the commit handler writes to
        /// them, so Edit must run before any selection is committed.
        /// </summary>
        private int _iRowNum;
        private CurrencyManager _cmSource;
        private ArrayList _data;

        /// <summary>
        /// The combobox, if you were wondering.
        /// </summary>
        public ComboBox ComboBox {
            get {
                return _cboColumn;
            }
            set {
                _cboColumn = value;
            }
        }

        private void createCombo() {
            _cboColumn = new ComboBox();
            _cboColumn.SelectionChangeCommitted += new EventHandler(_cboColumn_SelectionChangeCommitted);
            _cboColumn.Leave += new EventHandler(_cboColumn_Leave);
        }

        /// <summary>
        /// The item chosen from the list becomes the value of the cell being edited.
        /// </summary>
        private void _cboColumn_SelectionChangeCommitted(object o, EventArgs e) {
            // The selected item object itself is stored in the cell, not its ValueMember value.
            SetColumnValueAtRow(_cmSource, _iRowNum, _cboColumn.SelectedItem);
            // Invalidate makes Paint redraw the cell with the value just written.
            Invalidate();
        }

        /// <summary>
        /// The list goes away when the edit moves on.
        /// </summary>
        private void _cboColumn_Leave(object o, EventArgs e) {
            _cboColumn.Visible = false;
        }

        /// <summary>
        /// Hide text, because it makes things ugly.
        /// </summary>
        private void _cboColumn_KeyPress(object o, KeyPressEventArgs e) {
            // Marking each key as handled keeps typed characters out of the combo.
            e.Handled = true;
        }

        public DataGridComboBoxColumn() {
            Util.log("DGBC.DGBC/1");
            createCombo();
            Util.log("DGBC.DGBC/2");
            _cboColumn.DropDownStyle = ComboBoxStyle.DropDownList;
            Util.log("DGBC.DGBC/3");
            ReadOnly = true;
            Util.log("DGBC.DGBC/4");
            _cboColumn.Visible = false;
        }
        /// <summary>
        /// Create a drop down column for a datagrid.
        /// </summary>
        /// <param name="bUseDropDownList">  If False the combobox will be
        /// editable otherwise the combobox shows only the selection.</param>
        public DataGridComboBoxColumn(object objSource, string strMember,
          string strValue, bool bUseDropDownList) {
            Util.log("DGBC.DGBC/1");
            createCombo();
            Util.log("DGBC.DGBC/2");
            if (bUseDropDownList) {
                Util.log("DGBC.DGBC/3");
                _cboColumn.DropDownStyle = ComboBoxStyle.DropDownList;
                Util.log("DGBC.DGBC/4");
                ReadOnly = true;
            } else {
                Util.log("DGBC.DGBC/5");
                // In editable mode, keystrokes are swallowed by _cboColumn_KeyPress, so a value
                // can only be picked from the list.
                _cboColumn.KeyPress += new KeyPressEventHandler(_cboColumn_KeyPress);
            }
            Util.log("DGBC.DGBC/6");
            _cboColumn.DataSource = objSource;
            _cboColumn.DisplayMember = strMember;
            _cboColumn.ValueMember = strValue;
            _cboColumn.Visible = false;
        }

        protected override void Edit(CurrencyManager source, int rowNum,
            Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible) {
            Util.log("DGBC.E/1");
            if (!_bIsComboBound) {
                Util.log("DGBC.E/2");
                _bIsComboBound = true;
                Util.log("DGBC.E/3");
                // Needs DataGridTableStyle and its DataGrid to be set, which holds once the column
                // belongs to a table style attached to a grid.
                DataGridTableStyle.DataGrid.Controls.Add(_cboColumn);
            }
            Util.log("DGBC.E/4");
            _iRowNum = rowNum;
            Util.log("DGBC.E/5");
            _cmSource = source;
            Util.log("DGBC.E/6");
            _cboColumn.Font = TextBox.Font;

            Util.log("DGBC.E/7");
            object comboboxValue = GetColumnValueAtRow(source, rowNum);
            Util.log("DGBC.E/8");

            // The combo takes the exact cell rectangle the grid passes in, so it covers the cell
            // being edited.
            _cboColumn.Bounds = bounds;
            Util.log("DGBC.E/9");
            // BeginUpdate and EndUpdate wrap showing and selecting, so the list is not redrawn
            // between the two steps.
            _cboColumn.BeginUpdate();
            Util.log("DGBC.E/10");
            _cboColumn.Visible = true;
            Util.log("DGBC.E/11");
            _cboColumn.SelectedItem = comboboxValue;
            Util.log("DGBC.E/12");
            _cboColumn.EndUpdate();
            Util.log("DGBC.E/13");
            // Focusing the combo means the later Leave event hides it when the edit moves on.
            _cboColumn.Focus();
        }
        
        protected override void Paint (Graphics g, Rectangle bounds,
                    CurrencyManager source, int rowNum, Brush backBrush,
                    Brush foreBrush, bool alignToRight) {
            string text = "";
            Util.log("DGBC.P/1");
            object o = GetColumnValueAtRow(source, rowNum);
            Util.log("DGBC.P/2");
            if (o != null) {
                text = o.ToString();
            }

            Util.log("DGBC.P/3");
            Rectangle rect = bounds;
            Util.log("DGBC.P/4");
            // The background fills the full cell before the text rectangle is shifted.
            if (_backBrush == null) {
                g.FillRectangle(backBrush, rect);
            } else {
                g.FillRectangle(_backBrush, rect);
            }
            // Text is drawn 2 pixels below the cell top; the fill above already used the unshifted
            // rectangle.
            rect.Y += 2;
            Util.log("DGBC.P/5");
            if (_foreBrush == null) {
                Util.log("DGBC.P/6");
                g.DrawString(text, TextBox.Font, foreBrush, rect);
            } else {
                Util.log("DGBC.P/6");
                g.DrawString(text, TextBox.Font, _foreBrush, rect);
            }
        }

        /// <summary>
        /// Colour property.
        /// </summary>
        public Color backgroundColour {
            set {
                // The previous brush is disposed before it is replaced, so each setter call
                // releases the old one.
                if (_backBrush != null) _backBrush.Dispose();
                if (value == Color.Transparent) {
                    _backBrush = null;
                } else {
                    _backBrush = new SolidBrush (value);
                }
            }
        }
        /// <summary>
        /// Colour property.
        /// </summary>
        public Color foregroundColour {
            set {
                if (_foreBrush != null) _foreBrush.Dispose();
                if (value == Color.Transparent) {
                    _foreBrush = null;
                } else {
                    _foreBrush = new SolidBrush (value);
                }
            }
        }

        /// <summary>
        /// Getter/setter for the data bound to the combobox.
        /// </summary>
        public ArrayList Data {
            get {
                return _data;
            }
            set {
                setData (value);
            }
        }

        void setData (ArrayList data) {
            Util.log("DGBC.SD/1");
            _data = data;
            Util.log("DGBC.SD/2");
            // A null list is stored but the combo's existing items are left as they were.
            if (data == null) {
                return;
            }
            Util.log("DGBC.SD/3");
            _cboColumn.Items.Clear ();
            Util.log("DGBC.SD/4");
            // Items are cleared and then filled from a ToArray copy, so later changes to the
            // ArrayList do not reach the combo until Data is set again.
            _cboColumn.Items.AddRange (_data.ToArray ());
        }

        int GetID (object val) {
            // DBNull and null both give -1; any other value must be a boxed int, or the cast
            // throws InvalidCastException.
            if (val is DBNull) {
                return -1;
            } else if (val != null) {
                return (int)val;
            } else {
                return -1;
            }
        }
    }
}
