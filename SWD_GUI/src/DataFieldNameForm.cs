/*
 * Asks the user for one data field name in a dialog that can be dismissed only through OK, and
 * only once the name box holds text. OK starts disabled and the text box's change handler toggles
 * it. Enter in the box runs the same OK handler. That handler sets a flag before closing, so the
 * closing handler lets the close through, and the caller then reads the name with
 * GetDataFieldName.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SWD_GUI
{
    public class DataFieldNameForm : Form
    {
        private IContainer components;
        private GroupBox groupBox1;
        private Label label1;
        private TextBox FieldNametextBox;
        private Button OKButton;


        /// <summary>
        /// Set only by OKButton_Click, just before Close, so that the FormClosing handler stops
        /// cancelling.
        /// </summary>
        private bool OKButtonPressed;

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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.FieldNametextBox = new System.Windows.Forms.TextBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.FieldNametextBox);
            this.groupBox1.Location = new System.Drawing.Point(21, 39);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(299, 60);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Field name";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Field name :";
            // 
            // FieldNametextBox
            // 
            this.FieldNametextBox.Location = new System.Drawing.Point(78, 28);
            this.FieldNametextBox.Name = "FieldNametextBox";
            this.FieldNametextBox.Size = new System.Drawing.Size(211, 20);
            this.FieldNametextBox.TabIndex = 0;
            this.FieldNametextBox.TextChanged += new System.EventHandler(this.FieldNametextBox_TextChanged);
            this.FieldNametextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FieldNametextBox_KeyPress);
            // 
            // OKButton
            // 
            this.OKButton.Enabled = false;
            this.OKButton.Location = new System.Drawing.Point(133, 111);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(75, 23);
            this.OKButton.TabIndex = 1;
            this.OKButton.Text = "OK";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // DataFieldNameForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(341, 139);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "DataFieldNameForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add data field";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DataFieldNameForm_FormClosing);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }


        public DataFieldNameForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closing by the user is cancelled until OK has been pressed, so the dialog cannot be
        /// dismissed without a field name, not even from the title-bar close box.
        /// </summary>
        private void DataFieldNameForm_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (OKButtonPressed || e.CloseReason != CloseReason.UserClosing)
            {
                return;
            }
            MessageBox.Show("Must define a field name.", "Add data field", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            e.Cancel = true;
        }

        private void FieldNametextBox_TextChanged(object sender, EventArgs e)
        {
            // Any non-empty text, even a single space, enables OK.
            if (FieldNametextBox.Text == "")
            {
                OKButton.Enabled = false;
            }
            else
            {
                OKButton.Enabled = true;
            }
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            OKButtonPressed = true;
            this.Close();
        }

        public string GetDataFieldName()
        {
            return FieldNametextBox.Text;
        }

        private void FieldNametextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter counts as OK only while OK is enabled, so an empty name cannot close the
            // dialog.
            if (e.KeyChar == '\r')
            {
                if ( OKButton.Enabled )
                {
                    OKButton_Click(sender, e);
                }
            }
        }
    }
}
