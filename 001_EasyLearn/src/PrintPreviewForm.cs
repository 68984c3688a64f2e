using System;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace EasyLearn.PrintPreview
{
    /// <summary>
    /// Shows a document's pages and prints it, after the printer dialog, on request.
    /// </summary>
    public class PrintPreviewForm : Form
    {
        private PrintDocument document;
        private PrintPreviewControl previewControl;

        public PrintPreviewForm(PrintDocument document)
        {
            this.document = document;
            Text = "Print preview";
            ClientSize = new System.Drawing.Size(700, 800);
            previewControl = new PrintPreviewControl();
            previewControl.Dock = DockStyle.Fill;
            previewControl.Document = document;
            Button printButton = new Button();
            printButton.Text = "Print...";
            printButton.Dock = DockStyle.Top;
            printButton.Click += new EventHandler(printButton_Click);
            Controls.Add(previewControl);
            Controls.Add(printButton);
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            PrintDialog dialog = new PrintDialog();
            dialog.Document = document;
            dialog.AllowSomePages = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                document.Print();
                Close();
            }
        }
    }
}
