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
        /// <summary>
        /// The document's own controller: under Mono the preview leaves its PreviewPrintController
        /// on the document, which would print into the preview again.
        /// </summary>
        private PrintController printController;

        public PrintPreviewForm(PrintDocument document)
        {
            this.document = document;
            printController = document.PrintController;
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
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            // The pages are printed as previewed: Mono's printer Graphics places text in other
            // units than lines and images.
            PreviewPrintController preview = new PreviewPrintController();
            document.PrintController = preview;
            document.Print();
            PreviewPageInfo[] pages = preview.GetPreviewPageInfo();
            PrintDocument pageImages = new PrintDocument();
            pageImages.DocumentName = document.DocumentName;
            pageImages.PrinterSettings = document.PrinterSettings;
            pageImages.PrintController = printController;
            int page = 0;
            pageImages.PrintPage += delegate(object s, PrintPageEventArgs p)
            {
                p.Graphics.DrawImage(pages[page].Image, p.PageBounds);
                p.HasMorePages = ++page < pages.Length;
            };
            pageImages.Print();
            Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            document.PrintController = printController;
            base.OnFormClosed(e);
        }
    }
}
