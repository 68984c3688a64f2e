/*
 * Builds a fixed-size dialog with a label, a text box and OK and Cancel buttons on each call,
 * shows it modally, and disposes of it once the text has been read.
 */
using System.Windows.Forms;

namespace EasyLearn
{
    /// <summary>
    /// A small modal dialog asking for one line of text.
    /// </summary>
    class InputBox
    {
        /// <summary>
        /// Returns the text typed, or null when the user cancels.
        /// </summary>
        public static string getText(string caption, string prompt)
        {
            Form form = new Form();
            form.Text = caption;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterParent;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            form.ClientSize = new System.Drawing.Size(360, 110);
            Label label = new Label();
            label.Text = prompt;
            label.SetBounds(10, 10, 340, 20);
            TextBox textBox = new TextBox();
            textBox.SetBounds(10, 35, 340, 20);
            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.SetBounds(190, 75, 75, 25);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.SetBounds(275, 75, 75, 25);
            form.Controls.AddRange(new Control[] { label, textBox, ok, cancel });
            // Enter clicks OK and Escape clicks Cancel; each closes the dialog with its
            // DialogResult.
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            // Closing the window by its frame also gives a result other than OK, so it returns
            // null too. OK with an empty box returns an empty string, not null.
            string text = form.ShowDialog() == DialogResult.OK ? textBox.Text : null;
            form.Dispose();
            return text;
        }
    }
}
