namespace EasyLearn
{
    partial class XWordGenForm
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes resources used by the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Forms Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XWordGenForm));
            this.answersComboBox = new System.Windows.Forms.ComboBox();
            this.cluesComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.sizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.button1 = new System.Windows.Forms.Button();
            this.crosswordSolutionPanel1 = new PuzzlePanel.CrosswordSolutionPanel();
            ((System.ComponentModel.ISupportInitialize)(this.sizeUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // answersComboBox
            // 
            this.answersComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.answersComboBox, "answersComboBox");
            this.answersComboBox.Name = "answersComboBox";
            // 
            // cluesComboBox
            // 
            this.cluesComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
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
            15,
            0,
            0,
            0});
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // crosswordSolutionPanel1
            // 
            resources.ApplyResources(this.crosswordSolutionPanel1, "crosswordSolutionPanel1");
            this.crosswordSolutionPanel1.Name = "crosswordSolutionPanel1";
            // 
            // XWordGenForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.crosswordSolutionPanel1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.sizeUpDown);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cluesComboBox);
            this.Controls.Add(this.answersComboBox);
            this.Name = "XWordGenForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.XWordGenForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.sizeUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.ComboBox answersComboBox;
        private System.Windows.Forms.ComboBox cluesComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NumericUpDown sizeUpDown;
        private System.Windows.Forms.Button button1;
        private PuzzlePanel.CrosswordSolutionPanel crosswordSolutionPanel1;
    }
}
