#pragma warning disable 1591

namespace PuzzlePanel
{
    partial class PuzzleSolutionPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PuzzleSolutionPanel));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.puzzlePanel1 = new PuzzlePanel();
            this.clueListView = new System.Windows.Forms.ListView();
            this.helpCheckBox = new System.Windows.Forms.CheckBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.AccessibleDescription = null;
            this.splitContainer1.AccessibleName = null;
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.BackgroundImage = null;
            this.splitContainer1.Font = null;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.AccessibleDescription = null;
            this.splitContainer1.Panel1.AccessibleName = null;
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            this.splitContainer1.Panel1.BackgroundImage = null;
            this.splitContainer1.Panel1.Controls.Add(this.puzzlePanel1);
            this.splitContainer1.Panel1.Font = null;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AccessibleDescription = null;
            this.splitContainer1.Panel2.AccessibleName = null;
            resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
            this.splitContainer1.Panel2.BackgroundImage = null;
            this.splitContainer1.Panel2.Controls.Add(this.clueListView);
            this.splitContainer1.Panel2.Controls.Add(this.helpCheckBox);
            this.splitContainer1.Panel2.Font = null;
            // 
            // puzzlePanel1
            // 
            this.puzzlePanel1.AccessibleDescription = null;
            this.puzzlePanel1.AccessibleName = null;
            resources.ApplyResources(this.puzzlePanel1, "puzzlePanel1");
            this.puzzlePanel1.BackgroundImage = null;
            this.puzzlePanel1.Font = null;
            this.puzzlePanel1.GridSize = 20;
            this.puzzlePanel1.Name = "puzzlePanel1";
            this.puzzlePanel1.SolutionPanel = null;
            // 
            // clueListView
            // 
            this.clueListView.AccessibleDescription = null;
            this.clueListView.AccessibleName = null;
            resources.ApplyResources(this.clueListView, "clueListView");
            this.clueListView.BackgroundImage = null;
            this.clueListView.Font = null;
            this.clueListView.GridLines = true;
            this.clueListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.clueListView.HideSelection = false;
            this.clueListView.MultiSelect = false;
            this.clueListView.Name = "clueListView";
            this.clueListView.UseCompatibleStateImageBehavior = false;
            this.clueListView.View = System.Windows.Forms.View.List;
            this.clueListView.SelectedIndexChanged += new System.EventHandler(this.clueListBox_SelectedIndexChanged);
            // 
            // helpCheckBox
            // 
            this.helpCheckBox.AccessibleDescription = null;
            this.helpCheckBox.AccessibleName = null;
            resources.ApplyResources(this.helpCheckBox, "helpCheckBox");
            this.helpCheckBox.BackgroundImage = null;
            this.helpCheckBox.Font = null;
            this.helpCheckBox.Name = "helpCheckBox";
            this.helpCheckBox.UseVisualStyleBackColor = true;
            this.helpCheckBox.CheckedChanged += new System.EventHandler(this.helpCheckBox_CheckedChanged);
            // 
            // PuzzleSolutionPanel
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.splitContainer1);
            this.Font = null;
            this.Name = "PuzzleSolutionPanel";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private PuzzlePanel puzzlePanel1;
        private System.Windows.Forms.CheckBox helpCheckBox;
        private System.Windows.Forms.ListView clueListView;

    }
}
