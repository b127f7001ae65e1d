namespace SWD_GUI
{
    partial class LinesOrderForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LinesOrderForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.UpListBoxButton = new System.Windows.Forms.Button();
            this.DownListBoxButton = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.ApplyButton = new System.Windows.Forms.Button();
            this.OKButton1 = new System.Windows.Forms.Button();
            this.Cancelbtn = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.UpListBoxButton);
            this.groupBox1.Controls.Add(this.DownListBoxButton);
            this.groupBox1.Controls.Add(this.listBox1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(322, 241);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Signature boxes order";
            // 
            // UpListBoxButton
            // 
            this.UpListBoxButton.Image = ((System.Drawing.Image)(resources.GetObject("UpListBoxButton.Image")));
            this.UpListBoxButton.Location = new System.Drawing.Point(280, 95);
            this.UpListBoxButton.Name = "UpListBoxButton";
            this.UpListBoxButton.Size = new System.Drawing.Size(28, 28);
            this.UpListBoxButton.TabIndex = 26;
            this.UpListBoxButton.UseVisualStyleBackColor = true;
            this.UpListBoxButton.Click += new System.EventHandler(this.UpListBoxButton_Click);
            // 
            // DownListBoxButton
            // 
            this.DownListBoxButton.Image = ((System.Drawing.Image)(resources.GetObject("DownListBoxButton.Image")));
            this.DownListBoxButton.Location = new System.Drawing.Point(280, 129);
            this.DownListBoxButton.Name = "DownListBoxButton";
            this.DownListBoxButton.Size = new System.Drawing.Size(28, 28);
            this.DownListBoxButton.TabIndex = 25;
            this.DownListBoxButton.UseVisualStyleBackColor = true;
            this.DownListBoxButton.Click += new System.EventHandler(this.DownListBoxButton_Click);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(10, 26);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(259, 199);
            this.listBox1.TabIndex = 0;
            // 
            // ApplyButton
            // 
            this.ApplyButton.Enabled = false;
            this.ApplyButton.Location = new System.Drawing.Point(129, 276);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(81, 25);
            this.ApplyButton.TabIndex = 29;
            this.ApplyButton.Text = "Apply";
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // OKButton1
            // 
            this.OKButton1.Location = new System.Drawing.Point(226, 276);
            this.OKButton1.Name = "OKButton1";
            this.OKButton1.Size = new System.Drawing.Size(81, 25);
            this.OKButton1.TabIndex = 27;
            this.OKButton1.Text = "OK";
            this.OKButton1.UseVisualStyleBackColor = true;
            this.OKButton1.Click += new System.EventHandler(this.OKButton1_Click);
            // 
            // Cancelbtn
            // 
            this.Cancelbtn.Location = new System.Drawing.Point(33, 276);
            this.Cancelbtn.Name = "Cancelbtn";
            this.Cancelbtn.Size = new System.Drawing.Size(81, 25);
            this.Cancelbtn.TabIndex = 28;
            this.Cancelbtn.Text = "Cancel";
            this.Cancelbtn.UseVisualStyleBackColor = true;
            this.Cancelbtn.Click += new System.EventHandler(this.Cancelbtn_Click);
            // 
            // LinesOrderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 323);
            this.Controls.Add(this.ApplyButton);
            this.Controls.Add(this.OKButton1);
            this.Controls.Add(this.Cancelbtn);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "LinesOrderForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Signature boxes reorder";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Button ApplyButton;
        private System.Windows.Forms.Button OKButton1;
        private System.Windows.Forms.Button Cancelbtn;
        private System.Windows.Forms.Button UpListBoxButton;
        private System.Windows.Forms.Button DownListBoxButton;
    }
}
