namespace SWD_GUI
{
    partial class ExportTemplatesForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportTemplatesForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.RmvListBoxButton = new System.Windows.Forms.Button();
            this.UpListBoxButton = new System.Windows.Forms.Button();
            this.DownListBoxButton = new System.Windows.Forms.Button();
            this.ExportButton1 = new System.Windows.Forms.Button();
            this.Cancelbtn = new System.Windows.Forms.Button();
            this.WrkFldrlabel = new System.Windows.Forms.Label();
            this.TemplateNameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EnabledCol = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dataGridView1);
            this.groupBox1.Location = new System.Drawing.Point(12, 48);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(315, 214);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Templates list";
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TemplateNameCol,
            this.EnabledCol});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(3, 16);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(309, 195);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseClick);
            this.dataGridView1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
            // 
            // RmvListBoxButton
            // 
            this.RmvListBoxButton.Image = ((System.Drawing.Image)(resources.GetObject("RmvListBoxButton.Image")));
            this.RmvListBoxButton.Location = new System.Drawing.Point(335, 162);
            this.RmvListBoxButton.Name = "RmvListBoxButton";
            this.RmvListBoxButton.Size = new System.Drawing.Size(28, 28);
            this.RmvListBoxButton.TabIndex = 27;
            this.RmvListBoxButton.UseVisualStyleBackColor = true;
            this.RmvListBoxButton.Click += new System.EventHandler(this.RmvListBoxButton_Click);
            // 
            // UpListBoxButton
            // 
            this.UpListBoxButton.Image = ((System.Drawing.Image)(resources.GetObject("UpListBoxButton.Image")));
            this.UpListBoxButton.Location = new System.Drawing.Point(335, 128);
            this.UpListBoxButton.Name = "UpListBoxButton";
            this.UpListBoxButton.Size = new System.Drawing.Size(28, 28);
            this.UpListBoxButton.TabIndex = 26;
            this.UpListBoxButton.UseVisualStyleBackColor = true;
            this.UpListBoxButton.Visible = false;
            this.UpListBoxButton.Click += new System.EventHandler(this.UpListBoxButton_Click);
            // 
            // DownListBoxButton
            // 
            this.DownListBoxButton.Image = ((System.Drawing.Image)(resources.GetObject("DownListBoxButton.Image")));
            this.DownListBoxButton.Location = new System.Drawing.Point(335, 196);
            this.DownListBoxButton.Name = "DownListBoxButton";
            this.DownListBoxButton.Size = new System.Drawing.Size(28, 28);
            this.DownListBoxButton.TabIndex = 25;
            this.DownListBoxButton.UseVisualStyleBackColor = true;
            this.DownListBoxButton.Visible = false;
            this.DownListBoxButton.Click += new System.EventHandler(this.DownListBoxButton_Click);
            // 
            // ExportButton1
            // 
            this.ExportButton1.Location = new System.Drawing.Point(206, 279);
            this.ExportButton1.Name = "ExportButton1";
            this.ExportButton1.Size = new System.Drawing.Size(81, 25);
            this.ExportButton1.TabIndex = 28;
            this.ExportButton1.Text = "Export";
            this.ExportButton1.UseVisualStyleBackColor = true;
            this.ExportButton1.Click += new System.EventHandler(this.ExportButton1_Click);
            // 
            // Cancelbtn
            // 
            this.Cancelbtn.Location = new System.Drawing.Point(31, 279);
            this.Cancelbtn.Name = "Cancelbtn";
            this.Cancelbtn.Size = new System.Drawing.Size(81, 25);
            this.Cancelbtn.TabIndex = 29;
            this.Cancelbtn.Text = "Cancel";
            this.Cancelbtn.UseVisualStyleBackColor = true;
            this.Cancelbtn.Click += new System.EventHandler(this.Cancelbtn_Click);
            // 
            // WrkFldrlabel
            // 
            this.WrkFldrlabel.AutoSize = true;
            this.WrkFldrlabel.Location = new System.Drawing.Point(15, 13);
            this.WrkFldrlabel.Name = "WrkFldrlabel";
            this.WrkFldrlabel.Size = new System.Drawing.Size(35, 13);
            this.WrkFldrlabel.TabIndex = 30;
            this.WrkFldrlabel.Text = "label1";
            // 
            // TemplateNameCol
            // 
            this.TemplateNameCol.HeaderText = "Template name";
            this.TemplateNameCol.Name = "TemplateNameCol";
            this.TemplateNameCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.TemplateNameCol.ToolTipText = "Template file name";
            // 
            // EnabledCol
            // 
            this.EnabledCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.EnabledCol.FillWeight = 52F;
            this.EnabledCol.HeaderText = "Enabled";
            this.EnabledCol.Name = "EnabledCol";
            this.EnabledCol.ToolTipText = "Enable/Disable Template";
            this.EnabledCol.Width = 52;
            // 
            // ExportTemplatesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 318);
            this.Controls.Add(this.WrkFldrlabel);
            this.Controls.Add(this.ExportButton1);
            this.Controls.Add(this.Cancelbtn);
            this.Controls.Add(this.RmvListBoxButton);
            this.Controls.Add(this.UpListBoxButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.DownListBoxButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ExportTemplatesForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export templates";
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button RmvListBoxButton;
        private System.Windows.Forms.Button UpListBoxButton;
        private System.Windows.Forms.Button DownListBoxButton;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button ExportButton1;
        private System.Windows.Forms.Button Cancelbtn;
        private System.Windows.Forms.Label WrkFldrlabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn TemplateNameCol;
        private System.Windows.Forms.DataGridViewCheckBoxColumn EnabledCol;
    }
}
