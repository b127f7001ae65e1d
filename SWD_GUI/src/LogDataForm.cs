/*
 * Shows the shared log in a list box in one of two modes chosen by comboBox1. Index 0 lists every
 * entry in arrival order, followed by a count line, and disables the level checkboxes. Index 1
 * enables the checkboxes and lists only the checked levels, grouped by level. The checkbox
 * handlers rebuild the list through formatTextInListBox, and checkAll coordinates them so that
 * ticking it causes a single rebuild. psRsmBtnF pauses the combo-driven refresh, which UpdateView,
 * Clear Log and Resume all go through.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SWD_GUI
{
    public partial class LogDataForm : Form
    {
        /// <summary>
        /// True while the view is live; PsRsmBtn_Click sets it false to pause. While it is false,
        /// comboBox1_SelectedIndexChanged and therefore UpdateView change nothing.
        /// </summary>
        private bool psRsmBtnF;

        public LogDataForm()
        {
            InitializeComponent();
            this.checkAll.Enabled = false;
            this.checkErr.Enabled = false;
            this.checkInf.Enabled = false;
            this.checkWarn.Enabled = false;
            this.checkDbg.Enabled = false;
            // Must be set before the next line, because the index change raises
            // comboBox1_SelectedIndexChanged, which only fills the list when this flag is true.
            psRsmBtnF = true; // Resume button has not been pressed
            // Changing the index from -1 to 0 raises SelectedIndexChanged, so the form opens
            // already showing every entry in arrival order.
            this.comboBox1.SelectedIndex = 0; // Default
        }

        private void FinishBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Rebuilds the list from scratch: each checked level's entries are appended in the fixed
        /// order Info, Warn, Error, Debug, and each group keeps its arrival order. A checked level
        /// with no entries adds nothing, because its fresh empty list is left untouched by the
        /// export.
        /// </summary>
        private void formatTextInListBox()
        {
            listBox1.Items.Clear();

            // To handle most performance hit, here we separate the text format in formatting index and loop in only what is selected.
            if ( this.checkInf.Checked )
            {
                List<String> listStr = new List<String>();
                LogData.ExportLogToList(LogLevel.INFO, ref listStr);

                foreach (var item in listStr)
                {
                    listBox1.Items.Add(item);
                }
            }

            if ( this.checkWarn.Checked )
            {
                List<String> listStr = new List<String>();
                LogData.ExportLogToList(LogLevel.WARN, ref listStr);

                foreach (var item in listStr)
                {
                    listBox1.Items.Add(item);
                }
            }

            if ( this.checkErr.Checked )
            {
                List<String> listStr = new List<String>();
                LogData.ExportLogToList(LogLevel.ERROR, ref listStr);

                foreach (var item in listStr)
                {
                    this.listBox1.Items.Add(item);
                }
            }

            if ( this.checkDbg.Checked )
            {
                List<String> listStr = new List<String>();
                LogData.ExportLogToList(LogLevel.DEBUG, ref listStr);

                foreach (var item in listStr)
                {
                    listBox1.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Ticking sets all four level boxes; their handlers see checkAll already checked and skip
        /// refreshing, so the list is rebuilt once, at the end. Unticking leaves the level boxes
        /// and the list as they are.
        /// </summary>
        private void checkAll_CheckedChanged(object sender, EventArgs e)
        {
            if ( this.checkAll.Checked )
            {
                this.checkErr.Checked = true;
                this.checkInf.Checked = true;
                this.checkWarn.Checked = true;
                this.checkDbg.Checked = true;

                this.formatTextInListBox();
            }
        }

        /// <summary>
        /// Ticking a level rebuilds the list unless checkAll is on, since in that case checkAll's
        /// handler does the single rebuild. Unticking also clears checkAll, whose handler does
        /// nothing when unchecked, and then rebuilds.
        /// </summary>
        private void checkErr_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkErr.Checked)
            {
                if (!this.checkAll.Checked)
                {
                    formatTextInListBox();
                }
            }
            else
            {
                // unchecked the Check All checkbox 
                this.checkAll.Checked = false;
                formatTextInListBox();
            }
        }

        /// <summary>
        /// Does nothing while paused, so whatever is displayed stays frozen until psRsmBtnF is true
        /// again.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.psRsmBtnF)
            {
                if (this.comboBox1.SelectedIndex == 0)
                {
                    List<String> listStr = new List<String>();
                    listBox1.Items.Clear();
                    // The exported list is the log's own arrival-order list, so it is read
                    // straight from the stored entries.
                    LogData.ExportAllLogToList(ref listStr);
                    foreach (var item in listStr)
                    {
                        listBox1.Items.Add(item);
                    }
                    // Appends the entry count as a final line; with three entries the box holds
                    // four items, the last being "3".
                    listBox1.Items.Add(listStr.Count.ToString());
                    this.checkAll.Enabled = false;
                    this.checkErr.Enabled = false;
                    this.checkInf.Enabled = false;
                    this.checkWarn.Enabled = false;
                    this.checkDbg.Enabled = false;
                }
                else if (this.comboBox1.SelectedIndex == 1)
                {
                    this.checkAll.Enabled = true;
                    this.checkErr.Enabled = true;
                    this.checkInf.Enabled = true;
                    this.checkWarn.Enabled = true;
                    this.checkDbg.Enabled = true;
                    // The checkbox states survive mode switches, so returning to Log Level shows
                    // the previously checked levels straight away.
                    formatTextInListBox();
                }
            }
        }

        private void checkWarn_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkWarn.Checked)
            {
                if (!this.checkAll.Checked)
                {
                    formatTextInListBox();
                }
            }
            else
            {
                // unchecked the Check All checkbox 
                this.checkAll.Checked = false;
                formatTextInListBox();
            }
        }

        private void checkInf_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkInf.Checked)
            {
                if (!this.checkAll.Checked)
                {
                    formatTextInListBox();
                }
            }
            else
            {
                // unchecked the Check All checkbox 
                this.checkAll.Checked = false;
                formatTextInListBox();
            }
        }

        /// <summary>
        /// Re-runs the combo handler with null arguments, which the handler ignores, to refresh for
        /// the current mode; it has no effect while paused.
        /// </summary>
        public void UpdateView()
        {
            comboBox1_SelectedIndexChanged(null, null); // Force update of View
        }

        private void checkDbg_CheckedChanged(object sender, EventArgs e)
        {
            
            if (this.checkDbg.Checked)
            {
                if (!this.checkAll.Checked)
                {
                    formatTextInListBox();
                }
            }
            else
            {
                // unchecked the Check All checkbox 
                this.checkAll.Checked = false;
                formatTextInListBox();
            }
        }

        private void ClrLgBtn_Click(object sender, EventArgs e)
        {
            LogData.ClearLog();
            // While paused, the cleared log is not reflected until Resume calls UpdateView.
            UpdateView(); // Update view after a clear in the log.
        }

        private void PsRsmBtn_Click(object sender, EventArgs e)
        {
            if (psRsmBtnF)
            {
                PsRsmBtn.Text = "Resume Log";
                psRsmBtnF = false;
            }
            else
            {
                PsRsmBtn.Text = "Pause Log";
                psRsmBtnF = true;
                // Resuming refreshes the view so that entries added during the pause appear.
                UpdateView(); // Update view after a resume in the log.
            }            
        }
    }
}
