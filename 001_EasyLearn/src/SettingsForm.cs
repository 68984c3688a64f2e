/*
 * Dialog that edits the program's settings and the current data set's per-file options on working
 * copies, and writes them back to the originals only when OK is pressed. The caller assigns
 * Settings and DataSet. Each setter keeps the passed object as a template, builds a working copy
 * through the copy constructor and calls refresh to load the controls. Buttons for fonts, colors,
 * column order and resetting the kicked-row sets change only the working copies, and picking
 * another file reloads the working data set. buttonOK_Click copies the edited values into the
 * templates and updates the current user's Run key, while the cancel button closes without writing
 * anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Collections.Generic;
using System.IO;

namespace EasyLearn
{
    /// <summary>
    /// Both Settings and DataSet must be assigned before OK is pressed, since buttonOK_Click reads
    /// both templates and both working copies.
    /// </summary>
    public class SettingsForm : Form
    {
        /// <summary>
        /// Value name under the current user's Run key; runOnStartup looks for it, and
        /// buttonOK_Click writes or deletes it.
        /// </summary>
        private static String EasyLearnPC = "EasyLearnPC";

        #region Designer
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer container's components only when called with disposing true, then
        /// lets the base form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components!=null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tab pages and their controls, taking text, positions and sizes from the
        /// form's resource file; only numeric ranges, list styles, read-only flags and event wiring
        /// are set in code. The pages are added as tabPage1, tabPage3, tabPage2, tabPage4,
        /// tabPage5, so the second tab shown is tabPage3.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.buttonOK = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.cmbNews = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.speakCheckBox = new System.Windows.Forms.CheckBox();
            this.runOnStartupCheckBox = new System.Windows.Forms.CheckBox();
            this.patternTxt = new System.Windows.Forms.TextBox();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.colorButton = new System.Windows.Forms.Button();
            this.periodUpDown = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.opacityUpDown = new System.Windows.Forms.NumericUpDown();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.button8B = new System.Windows.Forms.Button();
            this.knownTypedCntTextBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.fileComboBox = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.nameTextBox = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.button8 = new System.Windows.Forms.Button();
            this.knownCntTextBox = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.rowsCntTextBox = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.button6 = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.orderListBox = new System.Windows.Forms.ListBox();
            this.label5 = new System.Windows.Forms.Label();
            this.lessonsListBox = new System.Windows.Forms.CheckedListBox();
            this.waitDaysUpDown = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.button7 = new System.Windows.Forms.Button();
            this.patternTxtScr = new System.Windows.Forms.TextBox();
            this.button4Scr = new System.Windows.Forms.Button();
            this.button3Scr = new System.Windows.Forms.Button();
            this.colorButtonScr = new System.Windows.Forms.Button();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.cmbPromptTyped = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cmbColumnTyped2 = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cmbColumnTyped1 = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.button2 = new System.Windows.Forms.Button();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.periodUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.opacityUpDown)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.waitDaysUpDown)).BeginInit();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleDescription = null;
            this.buttonOK.AccessibleName = null;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.BackgroundImage = null;
            this.buttonOK.Font = null;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.AccessibleDescription = null;
            this.tabControl1.AccessibleName = null;
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.BackgroundImage = null;
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Font = null;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.AccessibleDescription = null;
            this.tabPage1.AccessibleName = null;
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.BackgroundImage = null;
            this.tabPage1.Controls.Add(this.cmbNews);
            this.tabPage1.Controls.Add(this.label15);
            this.tabPage1.Controls.Add(this.speakCheckBox);
            this.tabPage1.Controls.Add(this.runOnStartupCheckBox);
            this.tabPage1.Controls.Add(this.patternTxt);
            this.tabPage1.Controls.Add(this.button4);
            this.tabPage1.Controls.Add(this.button3);
            this.tabPage1.Controls.Add(this.colorButton);
            this.tabPage1.Controls.Add(this.periodUpDown);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.opacityUpDown);
            this.tabPage1.Font = null;
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // cmbNews
            // 
            this.cmbNews.AccessibleDescription = null;
            this.cmbNews.AccessibleName = null;
            resources.ApplyResources(this.cmbNews, "cmbNews");
            this.cmbNews.BackgroundImage = null;
            this.cmbNews.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNews.Font = null;
            this.cmbNews.FormattingEnabled = true;
            this.cmbNews.Items.AddRange(new object[] {
            resources.GetString("cmbNews.Items"),
            resources.GetString("cmbNews.Items1"),
            resources.GetString("cmbNews.Items2"),
            resources.GetString("cmbNews.Items3")});
            this.cmbNews.Name = "cmbNews";
            // 
            // label15
            // 
            this.label15.AccessibleDescription = null;
            this.label15.AccessibleName = null;
            resources.ApplyResources(this.label15, "label15");
            this.label15.Font = null;
            this.label15.Name = "label15";
            // 
            // speakCheckBox
            // 
            this.speakCheckBox.AccessibleDescription = null;
            this.speakCheckBox.AccessibleName = null;
            resources.ApplyResources(this.speakCheckBox, "speakCheckBox");
            this.speakCheckBox.BackgroundImage = null;
            this.speakCheckBox.Font = null;
            this.speakCheckBox.Name = "speakCheckBox";
            this.speakCheckBox.UseVisualStyleBackColor = true;
            // 
            // runOnStartupCheckBox
            // 
            this.runOnStartupCheckBox.AccessibleDescription = null;
            this.runOnStartupCheckBox.AccessibleName = null;
            resources.ApplyResources(this.runOnStartupCheckBox, "runOnStartupCheckBox");
            this.runOnStartupCheckBox.BackgroundImage = null;
            this.runOnStartupCheckBox.Font = null;
            this.runOnStartupCheckBox.Name = "runOnStartupCheckBox";
            this.runOnStartupCheckBox.UseVisualStyleBackColor = true;
            // 
            // patternTxt
            // 
            this.patternTxt.AccessibleDescription = null;
            this.patternTxt.AccessibleName = null;
            resources.ApplyResources(this.patternTxt, "patternTxt");
            this.patternTxt.BackgroundImage = null;
            this.patternTxt.Font = null;
            this.patternTxt.Name = "patternTxt";
            // 
            // button4
            // 
            this.button4.AccessibleDescription = null;
            this.button4.AccessibleName = null;
            resources.ApplyResources(this.button4, "button4");
            this.button4.BackgroundImage = null;
            this.button4.Font = null;
            this.button4.Name = "button4";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.AccessibleDescription = null;
            this.button3.AccessibleName = null;
            resources.ApplyResources(this.button3, "button3");
            this.button3.BackgroundImage = null;
            this.button3.Font = null;
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click_1);
            // 
            // colorButton
            // 
            this.colorButton.AccessibleDescription = null;
            this.colorButton.AccessibleName = null;
            resources.ApplyResources(this.colorButton, "colorButton");
            this.colorButton.BackgroundImage = null;
            this.colorButton.Font = null;
            this.colorButton.Name = "colorButton";
            this.colorButton.UseVisualStyleBackColor = true;
            this.colorButton.Click += new System.EventHandler(this.button3_Click);
            // 
            // periodUpDown
            // 
            this.periodUpDown.AccessibleDescription = null;
            this.periodUpDown.AccessibleName = null;
            resources.ApplyResources(this.periodUpDown, "periodUpDown");
            this.periodUpDown.Font = null;
            this.periodUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.periodUpDown.Name = "periodUpDown";
            this.periodUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // opacityUpDown
            // 
            this.opacityUpDown.AccessibleDescription = null;
            this.opacityUpDown.AccessibleName = null;
            resources.ApplyResources(this.opacityUpDown, "opacityUpDown");
            this.opacityUpDown.Font = null;
            this.opacityUpDown.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.opacityUpDown.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.opacityUpDown.Name = "opacityUpDown";
            this.opacityUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // tabPage3
            // 
            this.tabPage3.AccessibleDescription = null;
            this.tabPage3.AccessibleName = null;
            resources.ApplyResources(this.tabPage3, "tabPage3");
            this.tabPage3.BackgroundImage = null;
            this.tabPage3.Controls.Add(this.button8B);
            this.tabPage3.Controls.Add(this.knownTypedCntTextBox);
            this.tabPage3.Controls.Add(this.label11);
            this.tabPage3.Controls.Add(this.fileComboBox);
            this.tabPage3.Controls.Add(this.label4);
            this.tabPage3.Controls.Add(this.descriptionTextBox);
            this.tabPage3.Controls.Add(this.label10);
            this.tabPage3.Controls.Add(this.nameTextBox);
            this.tabPage3.Controls.Add(this.label9);
            this.tabPage3.Controls.Add(this.button8);
            this.tabPage3.Controls.Add(this.knownCntTextBox);
            this.tabPage3.Controls.Add(this.label7);
            this.tabPage3.Controls.Add(this.rowsCntTextBox);
            this.tabPage3.Controls.Add(this.label6);
            this.tabPage3.Font = null;
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // button8B
            // 
            this.button8B.AccessibleDescription = null;
            this.button8B.AccessibleName = null;
            resources.ApplyResources(this.button8B, "button8B");
            this.button8B.BackgroundImage = null;
            this.button8B.Font = null;
            this.button8B.Name = "button8B";
            this.button8B.UseVisualStyleBackColor = true;
            this.button8B.Click += new System.EventHandler(this.button8B_Click);
            // 
            // knownTypedCntTextBox
            // 
            this.knownTypedCntTextBox.AccessibleDescription = null;
            this.knownTypedCntTextBox.AccessibleName = null;
            resources.ApplyResources(this.knownTypedCntTextBox, "knownTypedCntTextBox");
            this.knownTypedCntTextBox.BackgroundImage = null;
            this.knownTypedCntTextBox.Font = null;
            this.knownTypedCntTextBox.Name = "knownTypedCntTextBox";
            this.knownTypedCntTextBox.ReadOnly = true;
            // 
            // label11
            // 
            this.label11.AccessibleDescription = null;
            this.label11.AccessibleName = null;
            resources.ApplyResources(this.label11, "label11");
            this.label11.Font = null;
            this.label11.Name = "label11";
            // 
            // fileComboBox
            // 
            this.fileComboBox.AccessibleDescription = null;
            this.fileComboBox.AccessibleName = null;
            resources.ApplyResources(this.fileComboBox, "fileComboBox");
            this.fileComboBox.BackgroundImage = null;
            this.fileComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fileComboBox.Font = null;
            this.fileComboBox.FormattingEnabled = true;
            this.fileComboBox.Name = "fileComboBox";
            this.fileComboBox.SelectedIndexChanged += new System.EventHandler(this.fileComboBox_Changed);
            // 
            // label4
            // 
            this.label4.AccessibleDescription = null;
            this.label4.AccessibleName = null;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Font = null;
            this.label4.Name = "label4";
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.AccessibleDescription = null;
            this.descriptionTextBox.AccessibleName = null;
            resources.ApplyResources(this.descriptionTextBox, "descriptionTextBox");
            this.descriptionTextBox.BackgroundImage = null;
            this.descriptionTextBox.Font = null;
            this.descriptionTextBox.Name = "descriptionTextBox";
            // 
            // label10
            // 
            this.label10.AccessibleDescription = null;
            this.label10.AccessibleName = null;
            resources.ApplyResources(this.label10, "label10");
            this.label10.Font = null;
            this.label10.Name = "label10";
            // 
            // nameTextBox
            // 
            this.nameTextBox.AccessibleDescription = null;
            this.nameTextBox.AccessibleName = null;
            resources.ApplyResources(this.nameTextBox, "nameTextBox");
            this.nameTextBox.BackgroundImage = null;
            this.nameTextBox.Font = null;
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.ReadOnly = true;
            // 
            // label9
            // 
            this.label9.AccessibleDescription = null;
            this.label9.AccessibleName = null;
            resources.ApplyResources(this.label9, "label9");
            this.label9.Font = null;
            this.label9.Name = "label9";
            // 
            // button8
            // 
            this.button8.AccessibleDescription = null;
            this.button8.AccessibleName = null;
            resources.ApplyResources(this.button8, "button8");
            this.button8.BackgroundImage = null;
            this.button8.Font = null;
            this.button8.Name = "button8";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // knownCntTextBox
            // 
            this.knownCntTextBox.AccessibleDescription = null;
            this.knownCntTextBox.AccessibleName = null;
            resources.ApplyResources(this.knownCntTextBox, "knownCntTextBox");
            this.knownCntTextBox.BackgroundImage = null;
            this.knownCntTextBox.Font = null;
            this.knownCntTextBox.Name = "knownCntTextBox";
            this.knownCntTextBox.ReadOnly = true;
            // 
            // label7
            // 
            this.label7.AccessibleDescription = null;
            this.label7.AccessibleName = null;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Font = null;
            this.label7.Name = "label7";
            // 
            // rowsCntTextBox
            // 
            this.rowsCntTextBox.AccessibleDescription = null;
            this.rowsCntTextBox.AccessibleName = null;
            resources.ApplyResources(this.rowsCntTextBox, "rowsCntTextBox");
            this.rowsCntTextBox.BackgroundImage = null;
            this.rowsCntTextBox.Font = null;
            this.rowsCntTextBox.Name = "rowsCntTextBox";
            this.rowsCntTextBox.ReadOnly = true;
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.Font = null;
            this.label6.Name = "label6";
            // 
            // tabPage2
            // 
            this.tabPage2.AccessibleDescription = null;
            this.tabPage2.AccessibleName = null;
            resources.ApplyResources(this.tabPage2, "tabPage2");
            this.tabPage2.BackgroundImage = null;
            this.tabPage2.Controls.Add(this.button6);
            this.tabPage2.Controls.Add(this.button5);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.orderListBox);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.lessonsListBox);
            this.tabPage2.Controls.Add(this.waitDaysUpDown);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Font = null;
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // button6
            // 
            this.button6.AccessibleDescription = null;
            this.button6.AccessibleName = null;
            resources.ApplyResources(this.button6, "button6");
            this.button6.BackgroundImage = null;
            this.button6.Font = null;
            this.button6.Name = "button6";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button5
            // 
            this.button5.AccessibleDescription = null;
            this.button5.AccessibleName = null;
            resources.ApplyResources(this.button5, "button5");
            this.button5.BackgroundImage = null;
            this.button5.Font = null;
            this.button5.Name = "button5";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // label8
            // 
            this.label8.AccessibleDescription = null;
            this.label8.AccessibleName = null;
            resources.ApplyResources(this.label8, "label8");
            this.label8.Font = null;
            this.label8.Name = "label8";
            // 
            // orderListBox
            // 
            this.orderListBox.AccessibleDescription = null;
            this.orderListBox.AccessibleName = null;
            resources.ApplyResources(this.orderListBox, "orderListBox");
            this.orderListBox.BackgroundImage = null;
            this.orderListBox.Font = null;
            this.orderListBox.FormattingEnabled = true;
            this.orderListBox.Name = "orderListBox";
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // lessonsListBox
            // 
            this.lessonsListBox.AccessibleDescription = null;
            this.lessonsListBox.AccessibleName = null;
            resources.ApplyResources(this.lessonsListBox, "lessonsListBox");
            this.lessonsListBox.BackgroundImage = null;
            this.lessonsListBox.Font = null;
            this.lessonsListBox.FormattingEnabled = true;
            this.lessonsListBox.Name = "lessonsListBox";
            // 
            // waitDaysUpDown
            // 
            this.waitDaysUpDown.AccessibleDescription = null;
            this.waitDaysUpDown.AccessibleName = null;
            resources.ApplyResources(this.waitDaysUpDown, "waitDaysUpDown");
            this.waitDaysUpDown.Font = null;
            this.waitDaysUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.waitDaysUpDown.Name = "waitDaysUpDown";
            this.waitDaysUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AccessibleDescription = null;
            this.label3.AccessibleName = null;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Font = null;
            this.label3.Name = "label3";
            // 
            // tabPage4
            // 
            this.tabPage4.AccessibleDescription = null;
            this.tabPage4.AccessibleName = null;
            resources.ApplyResources(this.tabPage4, "tabPage4");
            this.tabPage4.BackgroundImage = null;
            this.tabPage4.Controls.Add(this.button7);
            this.tabPage4.Controls.Add(this.patternTxtScr);
            this.tabPage4.Controls.Add(this.button4Scr);
            this.tabPage4.Controls.Add(this.button3Scr);
            this.tabPage4.Controls.Add(this.colorButtonScr);
            this.tabPage4.Font = null;
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // button7
            // 
            this.button7.AccessibleDescription = null;
            this.button7.AccessibleName = null;
            resources.ApplyResources(this.button7, "button7");
            this.button7.BackgroundImage = null;
            this.button7.Font = null;
            this.button7.Name = "button7";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // patternTxtScr
            // 
            this.patternTxtScr.AccessibleDescription = null;
            this.patternTxtScr.AccessibleName = null;
            resources.ApplyResources(this.patternTxtScr, "patternTxtScr");
            this.patternTxtScr.BackgroundImage = null;
            this.patternTxtScr.Font = null;
            this.patternTxtScr.Name = "patternTxtScr";
            // 
            // button4Scr
            // 
            this.button4Scr.AccessibleDescription = null;
            this.button4Scr.AccessibleName = null;
            resources.ApplyResources(this.button4Scr, "button4Scr");
            this.button4Scr.BackgroundImage = null;
            this.button4Scr.Font = null;
            this.button4Scr.Name = "button4Scr";
            this.button4Scr.UseVisualStyleBackColor = true;
            this.button4Scr.Click += new System.EventHandler(this.button4Scr_Click);
            // 
            // button3Scr
            // 
            this.button3Scr.AccessibleDescription = null;
            this.button3Scr.AccessibleName = null;
            resources.ApplyResources(this.button3Scr, "button3Scr");
            this.button3Scr.BackgroundImage = null;
            this.button3Scr.Font = null;
            this.button3Scr.Name = "button3Scr";
            this.button3Scr.UseVisualStyleBackColor = true;
            this.button3Scr.Click += new System.EventHandler(this.button3Scr_Click_1);
            // 
            // colorButtonScr
            // 
            this.colorButtonScr.AccessibleDescription = null;
            this.colorButtonScr.AccessibleName = null;
            resources.ApplyResources(this.colorButtonScr, "colorButtonScr");
            this.colorButtonScr.BackgroundImage = null;
            this.colorButtonScr.Font = null;
            this.colorButtonScr.Name = "colorButtonScr";
            this.colorButtonScr.UseVisualStyleBackColor = true;
            this.colorButtonScr.Click += new System.EventHandler(this.button3Scr_Click);
            // 
            // tabPage5
            // 
            this.tabPage5.AccessibleDescription = null;
            this.tabPage5.AccessibleName = null;
            resources.ApplyResources(this.tabPage5, "tabPage5");
            this.tabPage5.BackgroundImage = null;
            this.tabPage5.Controls.Add(this.cmbPromptTyped);
            this.tabPage5.Controls.Add(this.label14);
            this.tabPage5.Controls.Add(this.cmbColumnTyped2);
            this.tabPage5.Controls.Add(this.label13);
            this.tabPage5.Controls.Add(this.cmbColumnTyped1);
            this.tabPage5.Controls.Add(this.label12);
            this.tabPage5.Font = null;
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // cmbPromptTyped
            // 
            this.cmbPromptTyped.AccessibleDescription = null;
            this.cmbPromptTyped.AccessibleName = null;
            resources.ApplyResources(this.cmbPromptTyped, "cmbPromptTyped");
            this.cmbPromptTyped.BackgroundImage = null;
            this.cmbPromptTyped.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPromptTyped.Font = null;
            this.cmbPromptTyped.FormattingEnabled = true;
            this.cmbPromptTyped.Items.AddRange(new object[] {
            resources.GetString("cmbPromptTyped.Items"),
            resources.GetString("cmbPromptTyped.Items1"),
            resources.GetString("cmbPromptTyped.Items2"),
            resources.GetString("cmbPromptTyped.Items3")});
            this.cmbPromptTyped.Name = "cmbPromptTyped";
            // 
            // label14
            // 
            this.label14.AccessibleDescription = null;
            this.label14.AccessibleName = null;
            resources.ApplyResources(this.label14, "label14");
            this.label14.Font = null;
            this.label14.Name = "label14";
            // 
            // cmbColumnTyped2
            // 
            this.cmbColumnTyped2.AccessibleDescription = null;
            this.cmbColumnTyped2.AccessibleName = null;
            resources.ApplyResources(this.cmbColumnTyped2, "cmbColumnTyped2");
            this.cmbColumnTyped2.BackgroundImage = null;
            this.cmbColumnTyped2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColumnTyped2.Font = null;
            this.cmbColumnTyped2.FormattingEnabled = true;
            this.cmbColumnTyped2.Name = "cmbColumnTyped2";
            // 
            // label13
            // 
            this.label13.AccessibleDescription = null;
            this.label13.AccessibleName = null;
            resources.ApplyResources(this.label13, "label13");
            this.label13.Font = null;
            this.label13.Name = "label13";
            // 
            // cmbColumnTyped1
            // 
            this.cmbColumnTyped1.AccessibleDescription = null;
            this.cmbColumnTyped1.AccessibleName = null;
            resources.ApplyResources(this.cmbColumnTyped1, "cmbColumnTyped1");
            this.cmbColumnTyped1.BackgroundImage = null;
            this.cmbColumnTyped1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColumnTyped1.Font = null;
            this.cmbColumnTyped1.FormattingEnabled = true;
            this.cmbColumnTyped1.Name = "cmbColumnTyped1";
            // 
            // label12
            // 
            this.label12.AccessibleDescription = null;
            this.label12.AccessibleName = null;
            resources.ApplyResources(this.label12, "label12");
            this.label12.Font = null;
            this.label12.Name = "label12";
            // 
            // button2
            // 
            this.button2.AccessibleDescription = null;
            this.button2.AccessibleName = null;
            resources.ApplyResources(this.button2, "button2");
            this.button2.BackgroundImage = null;
            this.button2.Font = null;
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // SettingsForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.button2);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.buttonOK);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.TopMost = true;
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.periodUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.opacityUpDown)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.waitDaysUpDown)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Designer-created controls; patternTxt and patternTxtScr act as previews whose font and
        /// colors follow the working settings.
        /// </summary>
        private Button buttonOK;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Label label1;
        private NumericUpDown opacityUpDown;
        private Label label2;
        private NumericUpDown periodUpDown;
        private NumericUpDown waitDaysUpDown;
        private Label label3;
        private Label label5;
        private CheckedListBox lessonsListBox;
        private ColorDialog colorDialog1;
        private Button button2;
        private Button colorButton;
        private Button button3;
        private FontDialog fontDialog1;
        private TextBox patternTxt;
        private Button button4;
        private TabPage tabPage3;
        private TextBox rowsCntTextBox;
        private Label label6;
        private TextBox knownCntTextBox;
        private Label label7;
        private CheckBox runOnStartupCheckBox;
        private Label label8;
        private ListBox orderListBox;
        private Button button6;
        private Button button5;
        private TabPage tabPage4;
        private TextBox patternTxtScr;
        private Button button4Scr;
        private Button button3Scr;
        private Button colorButtonScr;
        private Button button7;
        private Button button8;
        private TextBox descriptionTextBox;
        private Label label10;
        private TextBox nameTextBox;
        private Label label9;
        private ComboBox fileComboBox;
        private Label label4;
        private CheckBox speakCheckBox;
        private Button button8B;
        private TextBox knownTypedCntTextBox;
        private Label label11;
        private TabPage tabPage5;
        private ComboBox cmbColumnTyped1;
        private Label label12;
        private ComboBox cmbPromptTyped;
        private Label label14;
        private ComboBox cmbColumnTyped2;
        private Label label13;
        private ComboBox cmbNews;
        private Label label15;

        /// <summary>
        /// settingsTemplate is the caller's object and is written only by buttonOK_Click; settings
        /// is the working copy that the dialog's buttons edit.
        /// </summary>
        private Settings settingsTemplate;
        private Settings settings;
        /// <summary>
        /// Reading returns the working copy, not the object that was assigned; assigning keeps the
        /// value as the template, builds a fresh copy and reloads the controls.
        /// </summary>
        internal Settings Settings
        {
            get
            {
                return this.settings;
            }
            set
            {
                Util.log("SF.SS/1");
                this.settingsTemplate = value;
                Util.log("SF.SS/2");
                this.settings = new Settings(this.settingsTemplate);
                Util.log("SF.SS/3");
                this.refresh();
                Util.log("SF.SS/4");
            }
        }

        /// <summary>
        /// dataSetTemplate is written only by buttonOK_Click; dataSet is the working copy that file
        /// changes and reset buttons act on. distinctDataSample holds one sample string per column,
        /// filled by refresh and used to turn column indices into list entries and back.
        /// </summary>
        private DataSet dataSetTemplate;
        private DataSet dataSet;
        private String[] distinctDataSample;
        /// <summary>
        /// Works like the Settings property: the assigned value becomes the template, a copy
        /// becomes the working data set, and refresh reloads the controls.
        /// </summary>
        internal DataSet DataSet 
        {
            get
            {
                return this.dataSet;
            }
            set 
            { 
                Util.log("SF.SDS/1");
                this.dataSetTemplate = value;
                Util.log("SF.SDS/2");
                this.dataSet = new DataSet(this.dataSetTemplate);
                Util.log("SF.SDS/3");
                this.refresh();
                Util.log("SF.SDS/4");
            }
        }
        /// <summary>
        /// True while refresh fills the controls, so that setting fileComboBox.SelectedItem does
        /// not run fileComboBox_Changed and reload the file in the middle of a refresh.
        /// </summary>
        private bool internalSetting;
        /// <summary>
        /// Copies the working data set and then the working settings into the controls; each half
        /// is skipped while its object is still null, so refresh can run after either setter alone.
        /// Lesson check marks come last because they need the lesson list filled from the data set.
        /// </summary>
        private void refresh()
        {
            this.internalSetting = true;
            Util.log("SF.R/1");
            if (this.dataSet != null) 
            {
                Util.log("SF.R/2");
                this.lessonsListBox.Items.Clear();
                Util.log("SF.R/3");
                foreach (String lessonName in this.dataSet.AllLessons.Keys)
                {
                    Util.log("SF.R/4");
                    this.lessonsListBox.Items.Add(lessonName);
                }
                Util.log("SF.R/5");
                this.rowsCntTextBox.Text = this.dataSet.Rows.Count + "";
                Util.log("SF.R/6");
                this.knownCntTextBox.Text = this.dataSet.RowsKickedH.Count + "";
                Util.log("SF.R/6B");
                this.knownTypedCntTextBox.Text = this.dataSet.RowsKickedTypedH.Count + "";
                Util.log("SF.R/7");
                this.nameTextBox.Text = this.dataSet.Name;
                Util.log("SF.R/8");
                this.descriptionTextBox.Text = this.dataSet.Description;
                Util.log("SF.R/9");
                this.distinctDataSample = this.dataSet.getDistinctDataSample();
                Util.log("SF.R/10");
                this.orderListBox.Items.Clear();
                Util.log("SF.R/11");
                // PromptTyped is used directly as an index into the four resource items of
                // cmbPromptTyped.
                this.cmbPromptTyped.SelectedIndex = this.dataSet.PromptTyped;
                // Lists columns in their configured order, stopping at the shorter of ColumnsOrder
                // and the sample. For ColumnsOrder {2, 0, 5} and a sample of three strings the
                // list gets sample[2] and sample[0]; index 5 is skipped because there is no sample
                // at that position.
                for (int order = 0; order < this.dataSet.ColumnsOrder.Length && order < this.distinctDataSample.Length; order++)
                {
                    Util.log("SF.R/12");
                    if (this.dataSet.ColumnsOrder[order] < this.distinctDataSample.Length)
                        this.orderListBox.Items.Add(this.distinctDataSample[this.dataSet.ColumnsOrder[order]]);
                }
                Util.log("SF.R/12B");

                // Items.Clear also clears the selection, so a ColumnTyped value that is negative
                // or past the last column leaves the combo with nothing selected, and
                // buttonOK_Click then stores -1.
                this.cmbColumnTyped1.Items.Clear();
                Util.log("SF.R/12C");
                this.cmbColumnTyped1.Items.AddRange(this.distinctDataSample);
                Util.log("SF.R/12D");
                if (this.dataSet.ColumnTyped1 >= 0 && this.dataSet.ColumnTyped1 < this.cmbColumnTyped1.Items.Count)
                    this.cmbColumnTyped1.SelectedIndex = this.dataSet.ColumnTyped1;
                Util.log("SF.R/12E");
                this.cmbColumnTyped2.Items.Clear();
                Util.log("SF.R/12F");
                this.cmbColumnTyped2.Items.AddRange(this.distinctDataSample);
                Util.log("SF.R/12G");
                if (this.dataSet.ColumnTyped2 >= 0 && this.dataSet.ColumnTyped2 < this.cmbColumnTyped2.Items.Count)
                    this.cmbColumnTyped2.SelectedIndex = this.dataSet.ColumnTyped2;
            }
            Util.log("SF.R/13");
            if (this.settings != null) 
            {
                Util.log("SF.R/14");
                // NumericUpDown.Value throws for a value outside Minimum and Maximum, so Opacity
                // must be at least 10 and PeriodSeconds and WaitDays at least 1 when they reach
                // these lines.
                this.opacityUpDown.Value = this.settings.Opacity;
                Util.log("SF.R/15");
                this.periodUpDown.Value = this.settings.PeriodSeconds;
                Util.log("SF.R/16");
                this.waitDaysUpDown.Value = this.settings.WaitDays;
                Util.log("SF.R/17");
                // Runs with internalSetting true, so the SelectedIndexChanged handler returns at
                // once instead of reloading the file.
                this.fileComboBox.SelectedItem = this.settings.FileName;
                Util.log("SF.R/18");
                this.patternTxt.Font = this.settings.Font;
                Util.log("SF.R/19");
                this.patternTxt.BackColor = this.settings.BackgroundColor;
                Util.log("SF.R/20");
                this.patternTxt.ForeColor = this.settings.ForegroundColor;
                Util.log("SF.R/21");
                this.patternTxtScr.Font = this.settings.FontScr;
                Util.log("SF.R/22");
                this.patternTxtScr.BackColor = this.settings.BackgroundColorScr;
                Util.log("SF.R/23");
                this.patternTxtScr.ForeColor = this.settings.ForegroundColorScr;
                Util.log("SF.R/24");
                this.speakCheckBox.Checked = this.settings.Speak;
                Util.log("SF.R/25");
                Util.log("SF.R/25B");
                // A stored News index past the last resource item falls back to the first item;
                // for example News 7 with four items selects index 0.
                if (this.settings.News < this.cmbNews.Items.Count)
                {
                    this.cmbNews.SelectedIndex = this.settings.News;
                }
                else
                {
                    this.cmbNews.SelectedIndex = 0;
                }
                // Checks each saved lesson that also appears in the rebuilt list; saved names the
                // data set lacks are skipped.
                foreach (String lessonName in this.settings.Lessons)
                {
                    Util.log("SF.R/26");
                    for (int i = 0; i < this.lessonsListBox.Items.Count; i++)
                    {
                        Util.log("SF.R/27");
                        if (this.lessonsListBox.Items[i].Equals(lessonName))
                        {
                            Util.log("SF.R/28");
                            this.lessonsListBox.SetItemChecked(i, true);
                        }
                    }
                }
            }
            this.internalSetting = false;
        }

        /// <summary>
        /// Fills the file list before any Settings or DataSet is assigned, so a later refresh can
        /// select the saved file name among the listed files.
        /// </summary>
        public SettingsForm()
        {
            Util.log("SF/1");
            InitializeComponent();
            Util.log("SF/2");
            // The check box starts from whether the Run key already holds the program's value.
            this.runOnStartupCheckBox.Checked = this.runOnStartup();
            String strDir = Path.GetDirectoryName(Application.ExecutablePath);
            Util.log("SF/2B");
            // A Directory value under the machine-wide key, opened read-only, replaces the
            // executable's folder as the place searched for data files.
            RegistryKey appKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("Software\\EasyLearnPC", false);
            Util.log("SF/2C");
            if (appKey != null && appKey.GetValue("Directory") != null)
                strDir = (String)appKey.GetValue("Directory");
            if (appKey != null)
                appKey.Close();

            Util.log("SF/3");
            DirectoryInfo di = new DirectoryInfo(strDir);
            Util.log("SF/4");
            FileInfo[] fiEln = di.GetFiles("*.eln");
            Util.log("SF/5");
            FileInfo[] fiDat = di.GetFiles("*.dat");
            
            Util.log("SF/6");
            // Sorts the names of both extensions together with the default string comparer, so
            // a.dat is listed before b.eln.
            SortedList<String, String> sortedFileNames = new SortedList<String,String>();
            Util.log("SF/7");
            foreach (FileInfo fiE in fiEln)
            {
                Util.log("SF/8");
                // Names containing unins in any letter case are left out of the list.
                if (fiE.Name.ToLower().IndexOf("unins") == -1)
                    sortedFileNames.Add(fiE.Name, fiE.Name);
            }
            Util.log("SF/9");
            foreach (FileInfo fiD in fiDat)
            {
                Util.log("SF/10");
                if (fiD.Name.ToLower().IndexOf("unins") == -1)
                    sortedFileNames.Add(fiD.Name, fiD.Name);
            }
            Util.log("SF/11");
            foreach (String fileName in sortedFileNames.Values)
            {
                Util.log("SF/12");
                this.fileComboBox.Items.Add(fileName);
            }
            Util.log("SF/13");
        }

        /// <summary>
        /// Reports whether the current user's Run key has a value named exactly EasyLearnPC; the
        /// comparison is case-sensitive and the value's contents are not examined.
        /// </summary>
        private bool runOnStartup()
        {
            Util.log("SF.ROS/1");
            RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            Util.log("SF.ROS/2");

            String[] valueNames = key.GetValueNames();
            Util.log("SF.ROS/2");
            foreach (String valueName in valueNames)
            {
                Util.log("SF.ROS/4");
                if (valueName.Equals(EasyLearnPC))
                {
                    Util.log("SF.ROS/5");
                    return true;
                }
            }
            Util.log("SF.ROS/6");
            return false;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Util.log("SF.BOK/1");
            // The Run key is updated first; the edited settings are copied afterwards.
            RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
            Util.log("SF.BOK/2");
            if (this.runOnStartupCheckBox.Checked)
            {
                Util.log("SF.BOK/3");
                // DeleteValue throws when the value is missing, so the delete is done only after
                // runOnStartup finds it; the value is then written again with the current
                // executable path.
                if (this.runOnStartup())
                {
                    Util.log("SF.BOK/4");
                    key.DeleteValue(EasyLearnPC);
                }
                Util.log("SF.BOK/5");
                key.SetValue(EasyLearnPC, Application.ExecutablePath);
            }
            else
            {
                Util.log("SF.BOK/6");
                if (this.runOnStartup())
                {
                    Util.log("SF.BOK/7");
                    key.DeleteValue(EasyLearnPC);
                }
            }
            key.Close();
            Util.log("SF.BOK/8");
            // Display values, fonts and colors go to the template whichever file is chosen.
            this.settingsTemplate.Opacity = (int)this.opacityUpDown.Value;
            Util.log("SF.BOK/9");
            this.settingsTemplate.PeriodSeconds = (int)this.periodUpDown.Value;
            Util.log("SF.BOK/10");
            this.settingsTemplate.WaitDays = (int)this.waitDaysUpDown.Value;
            Util.log("SF.BOK/11");
            this.settingsTemplate.Speak = this.speakCheckBox.Checked;
            Util.log("SF.BOK/12");
            this.settingsTemplate.Font = this.settings.Font;
            Util.log("SF.BOK/12a");
            this.settingsTemplate.BackgroundColor = this.settings.BackgroundColor;
            Util.log("SF.BOK/12b");
            this.settingsTemplate.ForegroundColor = this.settings.ForegroundColor;
            Util.log("SF.BOK/12c");
            this.settingsTemplate.FontScr = this.settings.FontScr;
            Util.log("SF.BOK/12d");
            this.settingsTemplate.BackgroundColorScr = this.settings.BackgroundColorScr;
            Util.log("SF.BOK/12e");
            this.settingsTemplate.ForegroundColorScr = this.settings.ForegroundColorScr;
            Util.log("SF.BOK/12f");
            // Lessons, column order, typed columns, prompt and News are copied only when the
            // working settings still name the template's file; after a file change the lists show
            // the other file's data and the template keeps its old values.
            if (this.settings.FileName.Equals(this.settingsTemplate.FileName))
            {
                Util.log("SF.BOK/13");
                this.settingsTemplate.Lessons.Clear();
                Util.log("SF.BOK/14");
                for (int i = 0; i < this.lessonsListBox.Items.Count; i++)
                {
                    Util.log("SF.BOK/15");
                    if (this.lessonsListBox.GetItemChecked(i))
                    {
                        Util.log("SF.BOK/16");
                        this.settingsTemplate.Lessons.Add((String)this.lessonsListBox.Items[i]);
                    }
                }
                Util.log("SF.BOK/17");
                // Rebuilds ColumnsOrder with one index per listed column.
                this.dataSetTemplate.ColumnsOrder = new int[this.orderListBox.Items.Count];
                Util.log("SF.BOK/17B");
                this.dataSetTemplate.ColumnTyped1 = this.cmbColumnTyped1.SelectedIndex;
                Util.log("SF.BOK/17C");
                this.dataSetTemplate.ColumnTyped2 = this.cmbColumnTyped2.SelectedIndex;
                Util.log("SF.BOK/17D");
                this.dataSetTemplate.PromptTyped = this.cmbPromptTyped.SelectedIndex;
                Util.log("SF.BOK/17E");
                this.settingsTemplate.News = this.cmbNews.SelectedIndex;
                Util.log("SF.BOK/17F");
                // Maps each list entry back to its position in distinctDataSample; with a sample
                // of {a, b, c} and the list c, a, b the result is {2, 0, 1}. An entry with no
                // match stays 0, and a string found more than once takes its last position.
                for (int i = 0; i < this.orderListBox.Items.Count; i++)
                {
                    Util.log("SF.BOK/18");
                    this.dataSetTemplate.ColumnsOrder[i] = 0;
                    Util.log("SF.BOK/19");
                    for (int j = 0; j < this.distinctDataSample.Length; j++)
                    {
                        Util.log("SF.BOK/20");
                        if (this.orderListBox.Items[i].Equals(this.distinctDataSample[j]))
                        {
                            Util.log("SF.BOK/21");
                            this.dataSetTemplate.ColumnsOrder[i] = j;
                        }
                    }
                }
                Util.log("SF.BOK/22");
                Util.checkColumnOrders(this.dataSetTemplate);
            }
            Util.log("SF.BOK/23");
            // The file name is stored after the comparison above, so that check saw the file the
            // template had before this dialog.
            this.settingsTemplate.FileName = fileComboBox.Text;
            Util.log("SF.BOK/23B");
            // The reset buttons clear only the working copy. An empty copy of the same file is
            // carried to the template here by clearing its set. A non-empty copy, or one of another
            // file, leaves the template's set as it was.
            bool sameFile = this.dataSet.FileLoaded == this.dataSetTemplate.FileLoaded;
            if (sameFile && this.dataSet.RowsKickedH.Count == 0)
                this.dataSetTemplate.RowsKickedH.Clear();
            Util.log("SF.BOK/23C");
            if (sameFile && this.dataSet.RowsKickedTypedH.Count == 0)
                this.dataSetTemplate.RowsKickedTypedH.Clear();
            Util.log("SF.BOK/24");
            // Setting DialogResult before Close lets a caller of ShowDialog see OK.
            this.DialogResult = DialogResult.OK;
            Util.log("SF.BOK/25");
            this.Close();
        }

        /// <summary>
        /// Ignored while refresh is filling controls. Otherwise the working settings take the
        /// chosen file, the working data set is loaded with its rows and then its saved data
        /// settings, and refresh shows the result; the templates stay untouched until OK.
        /// </summary>
        private void fileComboBox_Changed(object sender, EventArgs e)
        {
            if (this.internalSetting)
                return;
            Util.log("SF.FCBC/1");
            this.settings.FileName = fileComboBox.Text;
            Util.log("SF.FCBC/2");
            Util.loadRows(this.dataSet, this.settings);
            Util.log("SF.FCBC/3");
            Util.LoadDataSettingsFromXMLFile(this.dataSet, this.settings);
            Util.log("SF.FCBC/4");
            this.refresh();
            Util.log("SF.FCBC/5");
        }

        /// <summary>
        /// Closes with Cancel and writes nothing to the templates, so edits made in the dialog stay
        /// in the working copies.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            Util.log("SF.B2C/1");
            this.DialogResult = DialogResult.Cancel;
            Util.log("SF.B2C/2");
            this.Close();
            Util.log("SF.B2C/3");
        }

        /// <summary>
        /// Background color of the main preview: the dialog opens on the current working color, and
        /// only an OK result changes the working settings and patternTxt.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            Util.log("SF.B3C/1");
            this.colorDialog1.Color = this.settings.BackgroundColor;
            Util.log("SF.B3C/2");
            DialogResult dr = colorDialog1.ShowDialog();
            Util.log("SF.B3C/3");
            if (dr == DialogResult.OK)
            {
                Util.log("SF.B3C/4");
                this.settings.BackgroundColor = colorDialog1.Color;
                Util.log("SF.B3C/5");
                this.patternTxt.BackColor = this.settings.BackgroundColor;
            }
        }

        /// <summary>
        /// Same as button3_Click for the screensaver background color and its preview
        /// patternTxtScr.
        /// </summary>
        private void button3Scr_Click(object sender, EventArgs e)
        {
            Util.log("SF.B3SC/1");
            this.colorDialog1.Color = this.settings.BackgroundColorScr;
            Util.log("SF.B3SC/2");
            DialogResult dr = colorDialog1.ShowDialog();
            Util.log("SF.B3SC/3");
            if (dr == DialogResult.OK)
            {
                Util.log("SF.B3SC/4");
                this.settings.BackgroundColorScr = colorDialog1.Color;
                Util.log("SF.B3SC/5");
                this.patternTxtScr.BackColor = this.settings.BackgroundColorScr;
            }
        }

        /// <summary>
        /// Font of the main preview; only an OK result in the font dialog changes the working
        /// settings and patternTxt.
        /// </summary>
        private void button3_Click_1(object sender, EventArgs e)
        {
            Util.log("SF.B3C1/1");
            this.fontDialog1.Font = this.settings.Font;
            Util.log("SF.B3C1/2");
            DialogResult dr = fontDialog1.ShowDialog();
            Util.log("SF.B3C1/3");
            if (dr == DialogResult.OK)
            {
                Util.log("SF.B3C1/4");
                this.settings.Font = fontDialog1.Font;
                Util.log("SF.B3C1/5");
                this.patternTxt.Font = this.settings.Font;
            }
	
        }

        /// <summary>
        /// Foreground color of the main preview, changed only on an OK result.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            Util.log("SF.B4C/1");
            this.colorDialog1.Color = this.settings.ForegroundColor;
            Util.log("SF.B4C/2");
            DialogResult dr = colorDialog1.ShowDialog();
            Util.log("SF.B4C/3");
            if (dr == DialogResult.OK)
            {
                Util.log("SF.B4C/4");
                this.settings.ForegroundColor = colorDialog1.Color;
                Util.log("SF.B4C/5");
                this.patternTxt.ForeColor = this.settings.ForegroundColor;
            }
        }

        /// <summary>
        /// Font of the screensaver preview, changed only on an OK result.
        /// </summary>
        private void button3Scr_Click_1(object sender, EventArgs e)
        {
            Util.log("SF.B3SC1/1");
            this.fontDialog1.Font = this.settings.FontScr;
            Util.log("SF.B3SC1/2");
            DialogResult dr = fontDialog1.ShowDialog();
            Util.log("SF.B3SC1/3");
            if (dr == DialogResult.OK)
            {
                Util.log("SF.B3SC1/4");
                this.settings.FontScr = fontDialog1.Font;
                Util.log("SF.B3SC1/5");
                this.patternTxtScr.Font = this.settings.FontScr;
            }
	
        }

        /// <summary>
        /// Foreground color of the screensaver preview, changed only on an OK result.
        /// </summary>
        private void button4Scr_Click(object sender, EventArgs e)
        {
            Util.log("SF.B4SC/1");
            this.colorDialog1.Color = this.settings.ForegroundColorScr;
            Util.log("SF.B4SC/2");
            DialogResult dr = colorDialog1.ShowDialog();
            Util.log("SF.B4SC/3");
            if (dr == DialogResult.OK)
            {
                Util.log("SF.B4SC/4");
                this.settings.ForegroundColorScr = colorDialog1.Color;
                Util.log("SF.B4SC/5");
                this.patternTxtScr.ForeColor = this.settings.ForegroundColorScr;
            }
        }

        /// <summary>
        /// Moves the selected column one place up and keeps it selected; nothing happens with no
        /// selection or with the first entry selected. For the list a, b, c with b selected, the
        /// result is b, a, c.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            Util.log("SF.B5C/1");
            int selIndex = this.orderListBox.SelectedIndex;
            Util.log("SF.B5C/2");
            if (selIndex > 0)
            {
                Util.log("SF.B5C/3");
                Object val = this.orderListBox.Items[selIndex];
                Util.log("SF.B5C/4");
                this.orderListBox.Items.RemoveAt(selIndex);
                Util.log("SF.B5C/5");
                this.orderListBox.Items.Insert(selIndex - 1, val);
                Util.log("SF.B5C/6");
                this.orderListBox.SelectedIndex = selIndex - 1;
            }
        }

        /// <summary>
        /// Moves the selected column one place down; the guard excludes no selection (-1) and the
        /// last entry. For a, b, c with b selected, the result is a, c, b.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            Util.log("SF.B6C/1");
            int selIndex = this.orderListBox.SelectedIndex;
            Util.log("SF.B6C/3");
            if (selIndex > -1 && selIndex < this.orderListBox.Items.Count - 1)
            {
                Util.log("SF.B6C/4");
                Object val = this.orderListBox.Items[selIndex];
                Util.log("SF.B6C/5");
                this.orderListBox.Items.RemoveAt(selIndex);
                Util.log("SF.B6C/6");
                this.orderListBox.Items.Insert(selIndex + 1, val);
                Util.log("SF.B6C/7");
                this.orderListBox.SelectedIndex = selIndex + 1;
            }

        }

        /// <summary>
        /// Asks the Windows display control panel, through rundll32, to install EasyLearnScr.scr
        /// from the system directory as the screen saver.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            Util.log("SF.B7C/1");
            System.Diagnostics.Process.Start("rundll32.exe", "desk.cpl,InstallScreenSaver " + System.Environment.SystemDirectory + "\\EasyLearnScr.scr");
            Util.log("SF.B7C/2");
        }

        /// <summary>
        /// After a Yes answer, empties the working set of kicked rows and shows the new count of 0;
        /// buttonOK_Click later carries the empty set to the template.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            Util.log("SF.B8C/1");
            String text = Util.getResStr("initializeKnowns");
            Util.log("SF.B8C/2");
            String caption = "Inicializace";
            Util.log("SF.B8C/3");
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            Util.log("SF.B8C/4");
            DialogResult result;

            Util.log("SF.B8C/5");
            result = MessageBox.Show(text, caption, buttons);
            Util.log("SF.B8C/6");
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                Util.log("SF.B8C/8");
                this.dataSet.RowsKickedH.Clear();
                Util.log("SF.B8C/9");
                this.knownCntTextBox.Text = this.dataSet.RowsKickedH.Count + "";
            }
            Util.log("SF.B8C/10");
        }

        /// <summary>
        /// Same as button8_Click for the typed set RowsKickedTypedH, with the prompt text from the
        /// same resource key.
        /// </summary>
        private void button8B_Click(object sender, EventArgs e)
        {
            Util.log("SF.B8C/1B");
            String text = Util.getResStr("initializeKnowns");
            Util.log("SF.B8C/2B");
            String caption = "Inicializace";
            Util.log("SF.B8C/3B");
            MessageBoxButtons buttons = MessageBoxButtons.YesNo;
            Util.log("SF.B8C/4B");
            DialogResult result;

            Util.log("SF.B8C/5B");
            result = MessageBox.Show(text, caption, buttons);
            Util.log("SF.B8C/6B");
            if (result == System.Windows.Forms.DialogResult.Yes)
            {
                Util.log("SF.B8C/8B");
                this.dataSet.RowsKickedTypedH.Clear();
                Util.log("SF.B8C/9B");
                this.knownTypedCntTextBox.Text = this.dataSet.RowsKickedTypedH.Count + "";
            }
            Util.log("SF.B8C/10");
        }

        /// <summary>
        /// Forwards to fileComboBox_Changed, so the internalSetting guard applies here too.
        /// </summary>
        private void fileComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Util.log("SF.FCBSC/1");
            fileComboBox_Changed(sender, e);
            Util.log("SF.FCBSC/2");
        }
    }
}
