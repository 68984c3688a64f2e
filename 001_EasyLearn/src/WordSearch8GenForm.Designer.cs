namespace EasyLearn
{
    partial class WordSearch8GenForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox answersComboBox;
        private System.Windows.Forms.ComboBox cluesComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown sizeUpDown;
        private PuzzlePanel.PuzzleSolutionPanel puzzleSolutionPanel1;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Button button3;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WordSearch8GenForm));
            this.answersComboBox = new System.Windows.Forms.ComboBox();
            this.cluesComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.sizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.puzzleSolutionPanel1 = new PuzzlePanel.PuzzleSolutionPanel();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.button2 = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.button3 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.sizeUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // answersComboBox
            // 
            this.answersComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.answersComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.answersComboBox, "answersComboBox");
            this.answersComboBox.Name = "answersComboBox";
            // 
            // cluesComboBox
            // 
            this.cluesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cluesComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.cluesComboBox, "cluesComboBox");
            this.cluesComboBox.Name = "cluesComboBox";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // sizeUpDown
            // 
            resources.ApplyResources(this.sizeUpDown, "sizeUpDown");
            this.sizeUpDown.Name = "sizeUpDown";
            this.sizeUpDown.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // puzzleSolutionPanel1
            // 
            resources.ApplyResources(this.puzzleSolutionPanel1, "puzzleSolutionPanel1");
            this.puzzleSolutionPanel1.GridSize = 20;
            this.puzzleSolutionPanel1.Items = null;
            this.puzzleSolutionPanel1.Name = "puzzleSolutionPanel1";
            // 
            // printDocument1
            // 
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // printPreviewDialog1
            // 
            resources.ApplyResources(this.printPreviewDialog1, "printPreviewDialog1");
            this.printPreviewDialog1.Document = this.printDocument1;
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "*.htm";
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // WordSearch8GenForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.puzzleSolutionPanel1);
            this.Controls.Add(this.sizeUpDown);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cluesComboBox);
            this.Controls.Add(this.answersComboBox);
            this.Name = "WordSearch8GenForm";
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.WordSearch8GenForm_Layout);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WordPuzzleGen_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.sizeUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
