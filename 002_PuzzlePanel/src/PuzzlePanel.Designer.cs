#pragma warning disable 1591

namespace PuzzlePanel
{
    partial class PuzzlePanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PuzzlePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PuzzlePanel";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PuzzlePanel_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PuzzlePanel_MouseMove);
            this.Resize += new System.EventHandler(this.PuzzlePanel_Resize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PuzzlePanel_MouseUp);
            this.ResumeLayout(false);

        }

        #endregion

        private int gridSize = 20;

        public int GridSize
        {
            get { return gridSize; }
            set { gridSize = value; }
        }
    }
}
