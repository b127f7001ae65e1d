using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SWD_GUI
{
    partial class LogDataForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only non-null when the designer created container components;
            // disposing is false when called from a finalizer, where managed objects must not be
            // touched.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.PsRsmBtn = new System.Windows.Forms.Button();
            this.FinishBtn = new System.Windows.Forms.Button();
            this.ClrLgBtn = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkDbg = new System.Windows.Forms.CheckBox();
            this.checkAll = new System.Windows.Forms.CheckBox();
            this.checkInf = new System.Windows.Forms.CheckBox();
            this.checkErr = new System.Windows.Forms.CheckBox();
            this.checkWarn = new System.Windows.Forms.CheckBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.listBox1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBox2);
            this.splitContainer1.Panel2.Controls.Add(this.groupBox1);
            this.splitContainer1.Size = new System.Drawing.Size(776, 394);
            this.splitContainer1.SplitterDistance = 484;
            this.splitContainer1.TabIndex = 0;
            // 
            // listBox1
            // 
            this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.HorizontalExtent = 20;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.Location = new System.Drawing.Point(0, 0);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(484, 394);
            this.listBox1.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.PsRsmBtn);
            this.groupBox2.Controls.Add(this.FinishBtn);
            this.groupBox2.Controls.Add(this.ClrLgBtn);
            this.groupBox2.Location = new System.Drawing.Point(3, 180);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(279, 140);
            this.groupBox2.TabIndex = 8;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Log Options";
            // 
            // PsRsmBtn
            // 
            this.PsRsmBtn.Location = new System.Drawing.Point(12, 66);
            this.PsRsmBtn.Name = "PsRsmBtn";
            this.PsRsmBtn.Size = new System.Drawing.Size(75, 23);
            this.PsRsmBtn.TabIndex = 9;
            this.PsRsmBtn.Text = "Pause Log";
            this.PsRsmBtn.UseVisualStyleBackColor = true;
            this.PsRsmBtn.Click += new System.EventHandler(this.PsRsmBtn_Click);
            // 
            // FinishBtn
            // 
            this.FinishBtn.Location = new System.Drawing.Point(101, 101);
            this.FinishBtn.Name = "FinishBtn";
            this.FinishBtn.Size = new System.Drawing.Size(75, 23);
            this.FinishBtn.TabIndex = 6;
            this.FinishBtn.Text = "Finish";
            this.FinishBtn.UseVisualStyleBackColor = true;
            this.FinishBtn.Click += new System.EventHandler(this.FinishBtn_Click);
            // 
            // ClrLgBtn
            // 
            this.ClrLgBtn.Location = new System.Drawing.Point(12, 37);
            this.ClrLgBtn.Name = "ClrLgBtn";
            this.ClrLgBtn.Size = new System.Drawing.Size(75, 23);
            this.ClrLgBtn.TabIndex = 8;
            this.ClrLgBtn.Text = "Clear Log";
            this.ClrLgBtn.UseVisualStyleBackColor = true;
            this.ClrLgBtn.Click += new System.EventHandler(this.ClrLgBtn_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBox1);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.checkDbg);
            this.groupBox1.Controls.Add(this.checkAll);
            this.groupBox1.Controls.Add(this.checkInf);
            this.groupBox1.Controls.Add(this.checkErr);
            this.groupBox1.Controls.Add(this.checkWarn);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(279, 171);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "View Options";
            // 
            // comboBox1
            // 
            this.comboBox1.BackColor = System.Drawing.Color.White;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "Event Time",
            "Log Level"});
            this.comboBox1.Location = new System.Drawing.Point(192, 27);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(81, 21);
            this.comboBox1.TabIndex = 8;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(141, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Sort By:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(36, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(74, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Debug Level :";
            // 
            // checkDbg
            // 
            this.checkDbg.AutoSize = true;
            this.checkDbg.Location = new System.Drawing.Point(39, 77);
            this.checkDbg.Name = "checkDbg";
            this.checkDbg.Size = new System.Drawing.Size(58, 17);
            this.checkDbg.TabIndex = 1;
            this.checkDbg.Text = "Debug";
            this.checkDbg.UseVisualStyleBackColor = true;
            this.checkDbg.CheckedChanged += new System.EventHandler(this.checkDbg_CheckedChanged);
            // 
            // checkAll
            // 
            this.checkAll.AutoSize = true;
            this.checkAll.Location = new System.Drawing.Point(39, 54);
            this.checkAll.Name = "checkAll";
            this.checkAll.Size = new System.Drawing.Size(71, 17);
            this.checkAll.TabIndex = 5;
            this.checkAll.Text = "Check All";
            this.checkAll.UseVisualStyleBackColor = true;
            this.checkAll.CheckedChanged += new System.EventHandler(this.checkAll_CheckedChanged);
            // 
            // checkInf
            // 
            this.checkInf.AutoSize = true;
            this.checkInf.Location = new System.Drawing.Point(39, 100);
            this.checkInf.Name = "checkInf";
            this.checkInf.Size = new System.Drawing.Size(44, 17);
            this.checkInf.TabIndex = 2;
            this.checkInf.Text = "Info";
            this.checkInf.UseVisualStyleBackColor = true;
            this.checkInf.CheckedChanged += new System.EventHandler(this.checkInf_CheckedChanged);
            // 
            // checkErr
            // 
            this.checkErr.AutoSize = true;
            this.checkErr.Location = new System.Drawing.Point(39, 146);
            this.checkErr.Name = "checkErr";
            this.checkErr.Size = new System.Drawing.Size(48, 17);
            this.checkErr.TabIndex = 4;
            this.checkErr.Text = "Error";
            this.checkErr.UseVisualStyleBackColor = true;
            this.checkErr.CheckedChanged += new System.EventHandler(this.checkErr_CheckedChanged);
            // 
            // checkWarn
            // 
            this.checkWarn.AutoSize = true;
            this.checkWarn.Location = new System.Drawing.Point(39, 123);
            this.checkWarn.Name = "checkWarn";
            this.checkWarn.Size = new System.Drawing.Size(66, 17);
            this.checkWarn.TabIndex = 3;
            this.checkWarn.Text = "Warning";
            this.checkWarn.UseVisualStyleBackColor = true;
            this.checkWarn.CheckedChanged += new System.EventHandler(this.checkWarn_CheckedChanged);
            // 
            // Form3LogData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(776, 394);
            this.Controls.Add(this.splitContainer1);
            this.Name = "Form3LogData";
            this.Text = "Form3LogData";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.CheckBox checkErr;
        private System.Windows.Forms.CheckBox checkWarn;
        private System.Windows.Forms.CheckBox checkInf;
        private System.Windows.Forms.CheckBox checkDbg;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox checkAll;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button FinishBtn;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button PsRsmBtn;
        private System.Windows.Forms.Button ClrLgBtn;
        private System.Windows.Forms.GroupBox groupBox2;
    }
}
