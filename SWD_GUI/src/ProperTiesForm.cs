/*
 * Shows a modal property dialog for one marked area. The constructor reads the area's type,
 * rectangle and text into a General and a Details tab, and fills the trigger combo from strings
 * whose display name lies between the first '-' and ": Location (". Edits enable Apply, and Apply
 * and OK copy pending choices into private fields, while Cancel clears whatever Apply has not
 * committed. After the dialog closes, the caller reads the outcome through GetPropertiesResault,
 * GetLinePropertyResault, getImgSrc and the two check-state methods, whose answers depend on
 * DialogResult and on whether Apply was pressed. Combo item 0 is always "None", so combo index i
 * corresponds to trigList[i - 1].
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SWD_GUI
{
    public class ProperTiesForm : Form
    {       

        
        private IContainer components;
        private TabControl tabControl1;
        private TabPage GeneraltabPage;
        private Button OKbutton;
        private Button Cancelbutton;
        private Label labelDmySper;
        private TextBox AeaTypetextBox;
        private Label AreaTypeLbl;
        private Label AttachedTrigLbl;
        private TabPage DetailstabPage;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private Label label2;
        private ComboBox TrigsComboBox;
        private TextBox XmintextBox;
        private TextBox YmintextBox;
        private TextBox XmaxtextBox;
        private TextBox YmaxtextBox;
        private TextBox TexttextBox;
        private Label XminLbl;
        private Label TextLbl;
        private Label YmaxLbl;
        private Label XmaxLbl;
        private Label YminLbl;
        private Button ApplyButton;
        private TextBox FieldNameTextBox;
        private Label FieldLbl;
        private Label TrigReslbl;
        private CheckBox checkBoxIsNum;
        private Label SigBoxLbl;
        private ComboBox SigBoxCmboBox;
        private ComboBox ImgFieldCmboBox;
        private CheckBox checkIsTrigGlpl;

        /// <summary>
        /// components is not assigned in this class, so it stays null and only the base disposal
        /// runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both tabs with Apply disabled. The signature-type, image-source, numeric and
        /// source-label controls start hidden, and the constructor reveals the ones that fit the
        /// area type.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.GeneraltabPage = new System.Windows.Forms.TabPage();
            this.checkIsTrigGlpl = new System.Windows.Forms.CheckBox();
            this.ImgFieldCmboBox = new System.Windows.Forms.ComboBox();
            this.SigBoxCmboBox = new System.Windows.Forms.ComboBox();
            this.SigBoxLbl = new System.Windows.Forms.Label();
            this.checkBoxIsNum = new System.Windows.Forms.CheckBox();
            this.TrigReslbl = new System.Windows.Forms.Label();
            this.FieldNameTextBox = new System.Windows.Forms.TextBox();
            this.FieldLbl = new System.Windows.Forms.Label();
            this.TrigsComboBox = new System.Windows.Forms.ComboBox();
            this.AttachedTrigLbl = new System.Windows.Forms.Label();
            this.AeaTypetextBox = new System.Windows.Forms.TextBox();
            this.AreaTypeLbl = new System.Windows.Forms.Label();
            this.labelDmySper = new System.Windows.Forms.Label();
            this.DetailstabPage = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.TextLbl = new System.Windows.Forms.Label();
            this.YmaxLbl = new System.Windows.Forms.Label();
            this.XmaxLbl = new System.Windows.Forms.Label();
            this.YminLbl = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.XmintextBox = new System.Windows.Forms.TextBox();
            this.YmintextBox = new System.Windows.Forms.TextBox();
            this.XmaxtextBox = new System.Windows.Forms.TextBox();
            this.YmaxtextBox = new System.Windows.Forms.TextBox();
            this.TexttextBox = new System.Windows.Forms.TextBox();
            this.XminLbl = new System.Windows.Forms.Label();
            this.OKbutton = new System.Windows.Forms.Button();
            this.Cancelbutton = new System.Windows.Forms.Button();
            this.ApplyButton = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.GeneraltabPage.SuspendLayout();
            this.DetailstabPage.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.GeneraltabPage);
            this.tabControl1.Controls.Add(this.DetailstabPage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(284, 218);
            this.tabControl1.TabIndex = 0;
            // 
            // GeneraltabPage
            // 
            this.GeneraltabPage.Controls.Add(this.checkIsTrigGlpl);
            this.GeneraltabPage.Controls.Add(this.ImgFieldCmboBox);
            this.GeneraltabPage.Controls.Add(this.SigBoxCmboBox);
            this.GeneraltabPage.Controls.Add(this.SigBoxLbl);
            this.GeneraltabPage.Controls.Add(this.checkBoxIsNum);
            this.GeneraltabPage.Controls.Add(this.TrigReslbl);
            this.GeneraltabPage.Controls.Add(this.FieldNameTextBox);
            this.GeneraltabPage.Controls.Add(this.FieldLbl);
            this.GeneraltabPage.Controls.Add(this.TrigsComboBox);
            this.GeneraltabPage.Controls.Add(this.AttachedTrigLbl);
            this.GeneraltabPage.Controls.Add(this.AeaTypetextBox);
            this.GeneraltabPage.Controls.Add(this.AreaTypeLbl);
            this.GeneraltabPage.Controls.Add(this.labelDmySper);
            this.GeneraltabPage.Location = new System.Drawing.Point(4, 22);
            this.GeneraltabPage.Name = "GeneraltabPage";
            this.GeneraltabPage.Padding = new System.Windows.Forms.Padding(3);
            this.GeneraltabPage.Size = new System.Drawing.Size(276, 192);
            this.GeneraltabPage.TabIndex = 0;
            this.GeneraltabPage.Text = "General";
            this.GeneraltabPage.UseVisualStyleBackColor = true;
            // 
            // checkIsTrigGlpl
            // 
            this.checkIsTrigGlpl.AutoSize = true;
            this.checkIsTrigGlpl.Location = new System.Drawing.Point(186, 121);
            this.checkIsTrigGlpl.Name = "checkIsTrigGlpl";
            this.checkIsTrigGlpl.Size = new System.Drawing.Size(92, 17);
            this.checkIsTrigGlpl.TabIndex = 29;
            this.checkIsTrigGlpl.Text = "Document trig";
            this.checkIsTrigGlpl.UseVisualStyleBackColor = true;
            this.checkIsTrigGlpl.CheckedChanged += new System.EventHandler(this.checkIsTrigGlpl_CheckedChanged);
            // 
            // ImgFieldCmboBox
            // 
            this.ImgFieldCmboBox.AllowDrop = true;
            this.ImgFieldCmboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ImgFieldCmboBox.FormattingEnabled = true;
            this.ImgFieldCmboBox.Items.AddRange(new object[] {
            "Scanner",
            "Camera",
            "Image file"});
            this.ImgFieldCmboBox.Location = new System.Drawing.Point(158, 148);
            this.ImgFieldCmboBox.Name = "ImgFieldCmboBox";
            this.ImgFieldCmboBox.Size = new System.Drawing.Size(102, 21);
            this.ImgFieldCmboBox.TabIndex = 28;
            this.ImgFieldCmboBox.Visible = false;
            this.ImgFieldCmboBox.SelectedIndexChanged += new System.EventHandler(this.ImgFieldCmboBox_SelectedIndexChanged);
            // 
            // SigBoxCmboBox
            // 
            this.SigBoxCmboBox.AllowDrop = true;
            this.SigBoxCmboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SigBoxCmboBox.FormattingEnabled = true;
            this.SigBoxCmboBox.Items.AddRange(new object[] {
            "Mandatory",
            "Optional",
            "Initials",
            "Image",
            "Text",
            "CheckBox",
            "FingerPrint"});
            this.SigBoxCmboBox.Location = new System.Drawing.Point(168, 10);
            this.SigBoxCmboBox.Name = "SigBoxCmboBox";
            this.SigBoxCmboBox.Size = new System.Drawing.Size(102, 21);
            this.SigBoxCmboBox.TabIndex = 27;
            this.SigBoxCmboBox.Visible = false;
            this.SigBoxCmboBox.SelectedIndexChanged += new System.EventHandler(this.SigBoxCmboBox_SelectedIndexChanged);
            // 
            // SigBoxLbl
            // 
            this.SigBoxLbl.AutoSize = true;
            this.SigBoxLbl.Location = new System.Drawing.Point(127, 37);
            this.SigBoxLbl.Name = "SigBoxLbl";
            this.SigBoxLbl.Size = new System.Drawing.Size(47, 13);
            this.SigBoxLbl.TabIndex = 26;
            this.SigBoxLbl.Text = "Source :";
            this.SigBoxLbl.Visible = false;
            // 
            // checkBoxIsNum
            // 
            this.checkBoxIsNum.AutoSize = true;
            this.checkBoxIsNum.Location = new System.Drawing.Point(180, 36);
            this.checkBoxIsNum.Name = "checkBoxIsNum";
            this.checkBoxIsNum.Size = new System.Drawing.Size(90, 17);
            this.checkBoxIsNum.TabIndex = 25;
            this.checkBoxIsNum.Text = "Numeric Field";
            this.checkBoxIsNum.UseVisualStyleBackColor = true;
            this.checkBoxIsNum.Visible = false;
            this.checkBoxIsNum.CheckedChanged += new System.EventHandler(this.checkBoxIsNum_CheckedChanged);
            // 
            // TrigReslbl
            // 
            this.TrigReslbl.AutoSize = true;
            this.TrigReslbl.Location = new System.Drawing.Point(10, 151);
            this.TrigReslbl.Name = "TrigReslbl";
            this.TrigReslbl.Size = new System.Drawing.Size(35, 13);
            this.TrigReslbl.TabIndex = 24;
            this.TrigReslbl.Text = "label3";
            // 
            // FieldNameTextBox
            // 
            this.FieldNameTextBox.Location = new System.Drawing.Point(75, 63);
            this.FieldNameTextBox.Name = "FieldNameTextBox";
            this.FieldNameTextBox.Size = new System.Drawing.Size(185, 20);
            this.FieldNameTextBox.TabIndex = 23;
            this.FieldNameTextBox.TextChanged += new System.EventHandler(this.FieldNameTextBox_TextChanged);
            // 
            // FieldLbl
            // 
            this.FieldLbl.AutoSize = true;
            this.FieldLbl.Location = new System.Drawing.Point(8, 66);
            this.FieldLbl.Name = "FieldLbl";
            this.FieldLbl.Size = new System.Drawing.Size(66, 13);
            this.FieldLbl.TabIndex = 22;
            this.FieldLbl.Text = "Field Name :";
            // 
            // TrigsComboBox
            // 
            this.TrigsComboBox.AllowDrop = true;
            this.TrigsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.TrigsComboBox.FormattingEnabled = true;
            this.TrigsComboBox.Items.AddRange(new object[] {
            "None"});
            this.TrigsComboBox.Location = new System.Drawing.Point(56, 118);
            this.TrigsComboBox.Name = "TrigsComboBox";
            this.TrigsComboBox.Size = new System.Drawing.Size(125, 21);
            this.TrigsComboBox.TabIndex = 21;
            this.TrigsComboBox.SelectedIndexChanged += new System.EventHandler(this.TrigsComboBox_SelectedIndexChanged);
            // 
            // AttachedTrigLbl
            // 
            this.AttachedTrigLbl.AutoSize = true;
            this.AttachedTrigLbl.Location = new System.Drawing.Point(8, 121);
            this.AttachedTrigLbl.Name = "AttachedTrigLbl";
            this.AttachedTrigLbl.Size = new System.Drawing.Size(46, 13);
            this.AttachedTrigLbl.TabIndex = 3;
            this.AttachedTrigLbl.Text = "Trigger :";
            // 
            // AeaTypetextBox
            // 
            this.AeaTypetextBox.BackColor = System.Drawing.SystemColors.Window;
            this.AeaTypetextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.AeaTypetextBox.Location = new System.Drawing.Point(51, 37);
            this.AeaTypetextBox.Name = "AeaTypetextBox";
            this.AeaTypetextBox.ReadOnly = true;
            this.AeaTypetextBox.Size = new System.Drawing.Size(159, 13);
            this.AeaTypetextBox.TabIndex = 2;
            this.AeaTypetextBox.Text = "Signature box";
            // 
            // AreaTypeLbl
            // 
            this.AreaTypeLbl.AutoSize = true;
            this.AreaTypeLbl.Location = new System.Drawing.Point(8, 37);
            this.AreaTypeLbl.Name = "AreaTypeLbl";
            this.AreaTypeLbl.Size = new System.Drawing.Size(37, 13);
            this.AreaTypeLbl.TabIndex = 1;
            this.AreaTypeLbl.Text = "Type :";
            // 
            // labelDmySper
            // 
            this.labelDmySper.BackColor = System.Drawing.Color.LightGray;
            this.labelDmySper.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelDmySper.Location = new System.Drawing.Point(11, 100);
            this.labelDmySper.Name = "labelDmySper";
            this.labelDmySper.Size = new System.Drawing.Size(255, 2);
            this.labelDmySper.TabIndex = 0;
            // 
            // DetailstabPage
            // 
            this.DetailstabPage.Controls.Add(this.tableLayoutPanel1);
            this.DetailstabPage.Location = new System.Drawing.Point(4, 22);
            this.DetailstabPage.Name = "DetailstabPage";
            this.DetailstabPage.Padding = new System.Windows.Forms.Padding(3);
            this.DetailstabPage.Size = new System.Drawing.Size(276, 192);
            this.DetailstabPage.TabIndex = 1;
            this.DetailstabPage.Text = "Details";
            this.DetailstabPage.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.TextLbl, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.YmaxLbl, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.XmaxLbl, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.YminLbl, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.XmintextBox, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.YmintextBox, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.XmaxtextBox, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.YmaxtextBox, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.TexttextBox, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.XminLbl, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(270, 138);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // TextLbl
            // 
            this.TextLbl.AutoSize = true;
            this.TextLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TextLbl.Location = new System.Drawing.Point(4, 116);
            this.TextLbl.Name = "TextLbl";
            this.TextLbl.Size = new System.Drawing.Size(127, 22);
            this.TextLbl.TabIndex = 11;
            this.TextLbl.Text = "Text";
            this.TextLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // YmaxLbl
            // 
            this.YmaxLbl.AutoSize = true;
            this.YmaxLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.YmaxLbl.Location = new System.Drawing.Point(4, 93);
            this.YmaxLbl.Name = "YmaxLbl";
            this.YmaxLbl.Size = new System.Drawing.Size(127, 22);
            this.YmaxLbl.TabIndex = 10;
            this.YmaxLbl.Text = "Ymax";
            this.YmaxLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // XmaxLbl
            // 
            this.XmaxLbl.AutoSize = true;
            this.XmaxLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.XmaxLbl.Location = new System.Drawing.Point(4, 70);
            this.XmaxLbl.Name = "XmaxLbl";
            this.XmaxLbl.Size = new System.Drawing.Size(127, 22);
            this.XmaxLbl.TabIndex = 9;
            this.XmaxLbl.Text = "Xmax";
            this.XmaxLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // YminLbl
            // 
            this.YminLbl.AutoSize = true;
            this.YminLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.YminLbl.Location = new System.Drawing.Point(4, 47);
            this.YminLbl.Name = "YminLbl";
            this.YminLbl.Size = new System.Drawing.Size(127, 22);
            this.YminLbl.TabIndex = 8;
            this.YminLbl.Text = "Ymin";
            this.YminLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(138, 1);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(128, 22);
            this.label2.TabIndex = 1;
            this.label2.Text = "Value";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(4, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(127, 22);
            this.label1.TabIndex = 0;
            this.label1.Text = "Property";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // XmintextBox
            // 
            this.XmintextBox.BackColor = System.Drawing.Color.White;
            this.XmintextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.XmintextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.XmintextBox.Location = new System.Drawing.Point(138, 27);
            this.XmintextBox.Name = "XmintextBox";
            this.XmintextBox.ReadOnly = true;
            this.XmintextBox.Size = new System.Drawing.Size(128, 13);
            this.XmintextBox.TabIndex = 2;
            this.XmintextBox.Text = "0";
            this.XmintextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // YmintextBox
            // 
            this.YmintextBox.BackColor = System.Drawing.Color.White;
            this.YmintextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.YmintextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.YmintextBox.Location = new System.Drawing.Point(138, 50);
            this.YmintextBox.Name = "YmintextBox";
            this.YmintextBox.ReadOnly = true;
            this.YmintextBox.Size = new System.Drawing.Size(128, 13);
            this.YmintextBox.TabIndex = 3;
            this.YmintextBox.Text = "0";
            this.YmintextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // XmaxtextBox
            // 
            this.XmaxtextBox.BackColor = System.Drawing.Color.White;
            this.XmaxtextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.XmaxtextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.XmaxtextBox.Location = new System.Drawing.Point(138, 73);
            this.XmaxtextBox.Name = "XmaxtextBox";
            this.XmaxtextBox.ReadOnly = true;
            this.XmaxtextBox.Size = new System.Drawing.Size(128, 13);
            this.XmaxtextBox.TabIndex = 4;
            this.XmaxtextBox.Text = "200";
            this.XmaxtextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // YmaxtextBox
            // 
            this.YmaxtextBox.BackColor = System.Drawing.Color.White;
            this.YmaxtextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.YmaxtextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.YmaxtextBox.Location = new System.Drawing.Point(138, 96);
            this.YmaxtextBox.Name = "YmaxtextBox";
            this.YmaxtextBox.ReadOnly = true;
            this.YmaxtextBox.Size = new System.Drawing.Size(128, 13);
            this.YmaxtextBox.TabIndex = 5;
            this.YmaxtextBox.Text = "200";
            this.YmaxtextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TexttextBox
            // 
            this.TexttextBox.BackColor = System.Drawing.Color.White;
            this.TexttextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.TexttextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TexttextBox.Location = new System.Drawing.Point(138, 119);
            this.TexttextBox.Name = "TexttextBox";
            this.TexttextBox.ReadOnly = true;
            this.TexttextBox.Size = new System.Drawing.Size(128, 13);
            this.TexttextBox.TabIndex = 6;
            this.TexttextBox.Text = "respon";
            this.TexttextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // XminLbl
            // 
            this.XminLbl.AutoSize = true;
            this.XminLbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.XminLbl.Location = new System.Drawing.Point(4, 24);
            this.XminLbl.Name = "XminLbl";
            this.XminLbl.Size = new System.Drawing.Size(127, 22);
            this.XminLbl.TabIndex = 7;
            this.XminLbl.Text = "Xmin";
            this.XminLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // OKbutton
            // 
            this.OKbutton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKbutton.Location = new System.Drawing.Point(24, 227);
            this.OKbutton.Name = "OKbutton";
            this.OKbutton.Size = new System.Drawing.Size(75, 23);
            this.OKbutton.TabIndex = 1;
            this.OKbutton.Text = "OK";
            this.OKbutton.UseVisualStyleBackColor = true;
            this.OKbutton.Click += new System.EventHandler(this.OKbutton_Click);
            // 
            // Cancelbutton
            // 
            this.Cancelbutton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancelbutton.Location = new System.Drawing.Point(186, 227);
            this.Cancelbutton.Name = "Cancelbutton";
            this.Cancelbutton.Size = new System.Drawing.Size(75, 23);
            this.Cancelbutton.TabIndex = 2;
            this.Cancelbutton.Text = "Cancel";
            this.Cancelbutton.UseVisualStyleBackColor = true;
            this.Cancelbutton.Click += new System.EventHandler(this.Cancelbutton_Click);
            // 
            // ApplyButton
            // 
            this.ApplyButton.Enabled = false;
            this.ApplyButton.Location = new System.Drawing.Point(105, 227);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(75, 23);
            this.ApplyButton.TabIndex = 3;
            this.ApplyButton.Text = "Apply";
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // ProperTiesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.Cancelbutton);
            this.Controls.Add(this.OKbutton);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ProperTiesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Properties";
            this.tabControl1.ResumeLayout(false);
            this.GeneraltabPage.ResumeLayout(false);
            this.GeneraltabPage.PerformLayout();
            this.DetailstabPage.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Area passed to the constructor; its AreaType later decides which results the getters
        /// report. It stays null when the HLineMark constructor is used.
        /// </summary>
        private AreaMark areMarkLocal;
        
        /// <summary>
        /// Area text as received, kept so the numeric check box can filter it and later restore it
        /// in full.
        /// </summary>
        private String AreaTextOrg = string.Empty;
        /// <summary>
        /// Trigger display name last committed, or "None"; compared with the combo to decide
        /// whether Apply is needed. Cancel resets it to null unless Apply committed it.
        /// </summary>
        private String trigStr;
        /// <summary>
        /// Field name last committed; it starts as the caller's value, and Cancel nulls it unless
        /// Apply changed it.
        /// </summary>
        private String fieldStr;
        /// <summary>
        /// These flags are set when Apply commits a trigger, signature type or field; Cancel and
        /// GetPropertiesResault use them to tell committed values from untouched ones.
        /// </summary>
        private bool trigApply = false;
        private bool sigTypeApply = false;
        private bool fieldApply = false;
        private bool ApplyButtonPressed = false;
        /// <summary>
        /// Numeric flag as it came in; only DataField and OutFileName areas set it, so for other
        /// types it stays false.
        /// </summary>
        private bool IsNumericFieldOrg;
        /// <summary>
        /// Document-trigger flag as received, overwritten by Apply; compared against the check box
        /// to detect a change.
        /// </summary>
        private bool IsGlplTrigIn;
        /// <summary>
        /// Full trigger strings from the caller, in combo order offset by one for the leading
        /// "None" item.
        /// </summary>
        private List<String> trigList = new List<string>();
        /// <summary>
        /// Signature type held by the dialog: first the caller's value, then whatever
        /// ApplySigTypeChange maps from the combo.
        /// </summary>
        private SigBoxType sigIntrType;
        /// <summary>
        /// Builds the controls only; no area is loaded.
        /// </summary>
        public ProperTiesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Takes the trigger string behind the selected item (index minus one, skipping "None") and
        /// keeps everything after its first '-'. For example, "3-Header: Location (5,5)" gives
        /// "Header: Location (5,5)". This needs SelectedIndex of at least 1.
        /// </summary>
        private String FormatTrigLocation()
        {
            return (String.Format("Trigger Detail :\n{0}", trigList[TrigsComboBox.SelectedIndex - 1].Substring(trigList[TrigsComboBox.SelectedIndex - 1].IndexOf('-') + 1).Trim()));
        }

        public ProperTiesForm(AreaMark areaMark, List<String> TrigsList, String attachedTrig, String dataFieldStr, String AreaText, SigBoxType sigType, bool isTrigGlpl)
        {
            InitializeComponent();
            areMarkLocal = areaMark;
            int xMin = 0;
            int yMin = 0;
            int xMax = 0;
            int yMax = 0;
            // Rectangle corners are read from the area with argument 100 and shown read-only on
            // the Details tab.
            areaMark.GetRectCoards(100, ref xMin, ref yMin, ref xMax, ref yMax);
            XmintextBox.Text = xMin.ToString();
            YmintextBox.Text = yMin.ToString();
            XmaxtextBox.Text = xMax.ToString();
            YmaxtextBox.Text = yMax.ToString();
            IsGlplTrigIn = isTrigGlpl;
            FieldLbl.Visible = false;
            FieldNameTextBox.Visible = false;
            fieldStr = dataFieldStr;
            // This must come before the switch, because checking the numeric box there raises
            // CheckedChanged, which filters AreaTextOrg.
            AreaTextOrg = TexttextBox.Text = AreaText;
            TrigReslbl.Text = "";
            trigList = TrigsList;
            String AreaType;
            switch (areaMark.AreaType)
            {
                case MetaDataType.DataField:
                AreaType = "Data field";
                FieldLbl.Visible = true;
                checkBoxIsNum.Visible = true;
                checkBoxIsNum.Checked = IsNumericFieldOrg = areaMark.IsNumeric;
                FieldNameTextBox.Visible = true;
                if (fieldStr != null)
                {
                    FieldNameTextBox.Text = fieldStr;
                }
                else
                {
                    FieldNameTextBox.Text = "";
                }
                break;
                case MetaDataType.DocId:
                AreaType = "Document identification";
                break;
                case MetaDataType.OutFileName:
                AreaType = "Output file name id";
                checkBoxIsNum.Visible = true;
                checkBoxIsNum.Checked = IsNumericFieldOrg = areaMark.IsNumeric;
                break;
                case MetaDataType.SigLine:
                // Signature boxes put their type combo at the numeric box's spot, so the box is
                // hidden and disabled.
                checkBoxIsNum.Visible = checkBoxIsNum.Enabled = false;
                SigBoxCmboBox.Location = new Point(167, 35);
                SigBoxCmboBox.Visible = SigBoxCmboBox.Enabled  = true;
                SigBoxLbl.Text = "Type :";
                SigBoxLbl.Visible = true;
                // On a DropDownList combo, setting Text selects the matching item; this can raise
                // SelectedIndexChanged before sigIntrType is assigned below.
                SigBoxCmboBox.Text = sigType.ToString();
                sigIntrType = sigType;
                AreaType = "Signature box";
                TextLbl.Text = "";
                break;
                case MetaDataType.Trigger:
                AreaType = "Trigger";
                break;
                case MetaDataType.ImgField:
                AreaType = "Image field";
                ImgFieldCmboBox.Location = new Point(169, 35);
                if (fieldStr != null)
                {
                    ImgFieldCmboBox.Text = fieldStr;                    
                }
                ImgFieldCmboBox.Enabled = ImgFieldCmboBox.Visible = true;
                SigBoxLbl.Location = new Point(122, 37);
                SigBoxLbl.Text = "Source :";
                SigBoxLbl.Visible = true;
                FieldNameTextBox.Visible = true;
                if (AreaText != null)
                {
                    FieldNameTextBox.Text = AreaText;                   
                }
                else
                {
                    FieldNameTextBox.Text = "";
                }
                break;
                default:
                AreaType = "UnKnown";
                break;
            }
            AeaTypetextBox.Text = AreaType;
            // With no triggers, or when the area is itself a trigger, the combo and the
            // document-trigger box are disabled and trigStr stays null.
            if (TrigsList.Count == 0 || areaMark.AreaType == MetaDataType.Trigger)
            {
                TrigsComboBox.Enabled = false;
                checkIsTrigGlpl.Enabled = false;
            }
            else
            {
            foreach (String trig in TrigsList)
            {
                // The display name is the text between the first '-' and ": Location (". For
                // "3-Header: Location (5,5)", sindex is 1 and eindex is 8, giving "Header".
                int sindex = trig.IndexOf('-');
                int eindex = trig.IndexOf(": Location (");
                TrigsComboBox.Items.Add(trig.Substring(sindex + 1, eindex - sindex - 1).Trim());
            }

            if (attachedTrig != null)
            {
                trigStr = attachedTrig;
                // Selects by display name, so attachedTrig must match a name produced by the loop
                // above.
                TrigsComboBox.SelectedIndex = TrigsComboBox.Items.IndexOf(trigStr);
                TrigReslbl.Text = FormatTrigLocation();
                checkIsTrigGlpl.Checked = isTrigGlpl;
            }
            else
            {
                trigStr = "None";
                TrigsComboBox.SelectedIndex = TrigsComboBox.Items.IndexOf("None");
            }
            }
            // Setting selections, check states and text above raises the change handlers, which
            // can enable Apply; this line returns Apply to its untouched state.
            ApplyButton.Enabled = false;
        }

        /// <summary>
        /// Builds the controls only; no area, coordinates or triggers are loaded, and areMarkLocal
        /// stays null.
        /// </summary>
        public ProperTiesForm(HLineMark areaMark, List<String> TrigsList)
        {
            InitializeComponent();            
        }
        /// <summary>
        /// Enables Apply only for a non-empty name that differs from the last committed one.
        /// Clearing the box, or typing the committed name back, disables Apply.
        /// </summary>
        private void FieldNameTextBox_TextChanged(object sender, EventArgs e)
        {
            if (FieldNameTextBox.Text != fieldStr && FieldNameTextBox.Text != "")
            {
                ApplyButton.Enabled = true;
            }
            else
            {
                ApplyButton.Enabled = false;
            }

        }

        /// <summary>
        /// Shows the location of a real trigger and allows the document-trigger box only then.
        /// Apply is enabled when the selection differs from the committed trigStr.
        /// </summary>
        private void TrigsComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

            if (TrigsComboBox.Items[TrigsComboBox.SelectedIndex].ToString() != "None")
            {
                TrigReslbl.Text = FormatTrigLocation();
                checkIsTrigGlpl.Enabled = true;
            }
            else
            {
                TrigReslbl.Text = "";
                checkIsTrigGlpl.Enabled = false;
            }
            if (trigStr != TrigsComboBox.Items[TrigsComboBox.SelectedIndex].ToString())
            {
                ApplyButton.Enabled = true;
            }
            else
            {
                ApplyButton.Enabled = false;
            }
        }

        /// <summary>
        /// Runs on both Apply and OK. When the combo is enabled and its text differs from
        /// sigIntrType, it sets sigTypeApply and maps the text to the enum. Text outside the listed
        /// names leaves the type as it is but still sets the flag.
        /// </summary>
        private void ApplySigTypeChange()
        {
            if(SigBoxCmboBox.Enabled && sigIntrType.ToString() != SigBoxCmboBox.Text)
            {
               sigTypeApply = true;
                switch (SigBoxCmboBox.Text)
                {
                    default:
                    break;
                    case "Mandatory":
                    sigIntrType = SigBoxType.Mandatory;
                    break;                 
                    case "Optional":
                    sigIntrType = SigBoxType.Optional;
                    break;
                    case "Initials":
                    sigIntrType = SigBoxType.Initials;
                    break;
                    case "Image":
                    sigIntrType = SigBoxType.Image;
                    break;
                    case "Text":
                    sigIntrType = SigBoxType.Text;
                    break;
                    case "CheckBox":
                    sigIntrType = SigBoxType.CheckBox;
                    break;
                    case "FingerPrint":
                    sigIntrType = SigBoxType.FingerPrint;
                    break;
                }
            }      
        }
        /// <summary>
        /// Commits pending edits into the private fields and sets the flags, so the values survive
        /// a later Cancel. The trigger is recommitted if either its name or the document-trigger
        /// box changed.
        /// </summary>
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            if (FieldNameTextBox.Text != fieldStr)
            {
                fieldStr = FieldNameTextBox.Text;
                fieldApply = true;
            }

            if (TrigsComboBox.Enabled)
            {
                if (trigStr != TrigsComboBox.Items[TrigsComboBox.SelectedIndex].ToString() || IsGlplTrigIn != checkIsTrigGlpl.Checked)
                {
                    trigStr = TrigsComboBox.Items[TrigsComboBox.SelectedIndex].ToString();
                    IsGlplTrigIn = checkIsTrigGlpl.Checked;
                    trigApply = true;
                }
            }
            ApplySigTypeChange();

            ApplyButton.Enabled = false;
            ApplyButtonPressed = true;
        }

        /// <summary>
        /// The button's DialogResult is OK, so the getters read live control values; only the
        /// signature type needs copying here.
        /// </summary>
        private void OKbutton_Click(object sender, EventArgs e)
        {
            ApplySigTypeChange();           
            this.Close();
        }

        /// <summary>
        /// Drops every value Apply did not commit, so the getters report null or Unknown for
        /// untouched properties.
        /// </summary>
        private void Cancelbutton_Click(object sender, EventArgs e)
        {
            if(!trigApply)
            {
                trigStr = null;
            }

            if(!fieldApply)
            {
                fieldStr = null;
            }
            
            if(!sigTypeApply)
            {
                sigIntrType = SigBoxType.Unknown;
            }
            this.Close();
        }

        /// <summary>
        /// Returns the committed signature type only for a signature-line area, after OK or Apply,
        /// when a change was recorded; otherwise it returns Unknown.
        /// </summary>
        public SigBoxType GetLinePropertyResault()
        {
            if ((this.DialogResult == DialogResult.OK || ApplyButtonPressed) && areMarkLocal.AreaType == MetaDataType.SigLine && sigTypeApply)
            {
                return sigIntrType;
            }
            return SigBoxType.Unknown;
        }
        /// <summary>
        /// Fills the ref outputs from the closed dialog. After OK it reads the live controls;
        /// otherwise, after Cancel or a pressed Apply, it reads only what Apply committed. If
        /// neither holds, the outputs are left as passed in. OTrig gets a full trigger string,
        /// "None" when the combo was usable but nothing was chosen, or null.
        /// </summary>
        public void GetPropertiesResault(ref String OTrig, ref String ODataField, ref bool OisNumeric)
        {
            
            if (this.DialogResult == DialogResult.OK)
            {
                if (FieldNameTextBox.Enabled && FieldNameTextBox.Text != "")
                {
                    ODataField = FieldNameTextBox.Text;
                }
                else
                {
                    ODataField = null;
                }

                if (TrigsComboBox.Enabled && TrigsComboBox.SelectedIndex != 0)
                {
                    // Index minus one skips the leading "None" item, so combo index 2 returns
                    // trigList[1].
                    OTrig = trigList[TrigsComboBox.SelectedIndex - 1];
                }
                else if(TrigsComboBox.Enabled)
                {
                    OTrig = "None";
                }
                else
                {
                    OTrig = null;
                }

                // Only these two area types show the numeric box; other types return the incoming
                // flag.
                if(areMarkLocal.AreaType == MetaDataType.DataField || areMarkLocal.AreaType == MetaDataType.OutFileName)
                {
                    OisNumeric = checkBoxIsNum.Checked;
                }
                else
                {
                    OisNumeric = IsNumericFieldOrg;
                }

            }
            else if (this.DialogResult == DialogResult.Cancel || ApplyButtonPressed)
            {
                if (FieldNameTextBox.Enabled && fieldApply)
                {
                    ODataField = fieldStr;
                }
                else
                {
                    ODataField = null;
                }

                if (trigApply && TrigsComboBox.Enabled && trigStr != "None")
                {
                    // Maps the committed display name back to its combo index, then subtracts one
                    // for the list.
                    OTrig = trigList[TrigsComboBox.Items.IndexOf(trigStr) - 1];
                }
                else if(trigApply && TrigsComboBox.Enabled)
                {
                    OTrig = "None";
                }
                else
                {
                    OTrig = null;
                }
                
                if(ApplyButtonPressed)
                {
                    if(areMarkLocal.AreaType == MetaDataType.DataField || areMarkLocal.AreaType == MetaDataType.OutFileName)
                    {
                    OisNumeric = checkBoxIsNum.Checked;
                    }
                    else
                    {
                    OisNumeric = IsNumericFieldOrg;
                    }
                }
                else
                {
                    OisNumeric = IsNumericFieldOrg;
                }

            }

        }

        /// <summary>
        /// Predicate for Array.FindAll in the numeric-filter handler.
        /// </summary>
        private static bool isDigitCharPred(char c)
        {
            return (Char.IsDigit(c));
        }
        /// <summary>
        /// Checking the box keeps only the digits of the original text, so "AB12-3" becomes "123";
        /// unchecking restores the original. Apply is enabled either way, including when the
        /// constructor sets the box.
        /// </summary>
        private void checkBoxIsNum_CheckedChanged(object sender, EventArgs e)
        {
            ApplyButton.Enabled = true;
            if (checkBoxIsNum.Checked)
            {
                char [] charArr = AreaTextOrg.ToCharArray();
                charArr = Array.FindAll<char>(charArr, isDigitCharPred);
                TexttextBox.Text = new string(charArr);
            }else
            {
               TexttextBox.Text = AreaTextOrg;                   
            }
        }

        /// <summary>
        /// Compares the chosen text with the held type, so reselecting the current type disables
        /// Apply again.
        /// </summary>
        private void SigBoxCmboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sigIntrType.ToString() != SigBoxCmboBox.Text)
            {
                ApplyButton.Enabled = true;
            }
            else
            {
                ApplyButton.Enabled = false;
            }
        }

        /// <summary>
        /// Returns the combo text after OK or Apply and is empty otherwise; the text is read
        /// directly, so it is whatever was last selected.
        /// </summary>
        public String getImgSrc()
        {            
            if(this.DialogResult == DialogResult.OK ||ApplyButtonPressed)
            {
            return ImgFieldCmboBox.Text;
            }
            return String.Empty;
        }

        private void ImgFieldCmboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            ApplyButton.Enabled = true;            
        }

        private void checkIsTrigGlpl_CheckedChanged(object sender, EventArgs e)
        {
            ApplyButton.Enabled = true;
        }
        /// <summary>
        /// For OK or any other result, the live check box state is returned.
        /// </summary>
        public bool checkIsTrigGlplChecked()
        {
            // After Cancel, the state that Apply committed with the trigger.
            return (this.DialogResult == DialogResult.Cancel) ? IsGlplTrigIn : checkIsTrigGlpl.Checked;
        }

        /// <summary>
        /// True when the box is usable and differs from IsGlplTrigIn. Since Apply updates
        /// IsGlplTrigIn, a change that was already applied no longer counts.
        /// </summary>
        public bool checkIsTrigGlplCheckedStateChanged()
        {
            return (checkIsTrigGlpl.Enabled && !(IsGlplTrigIn == checkIsTrigGlpl.Checked));
        }
    }
}
