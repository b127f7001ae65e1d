/*
 * A dialog that lists the strings it is given and lets the user pick one. Apply closes the dialog
 * only when an item is selected. Cancel and every other way of closing clear the selection in
 * FormClosing, so afterwards GetSelectedText returns the picked string only after Apply and null
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SWD_GUI
{
    public partial class IdTrigsForm : Form
    {
        private bool ConfirmPressed = false;
        public IdTrigsForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Items appear in the list's order, one entry per string, duplicates included.
        /// </summary>
        public IdTrigsForm(List<string> ListToFill)
        {

            InitializeComponent();
            int maxSize = -1;
            foreach (string cur in ListToFill)
            {
                if (maxSize < cur.Length) maxSize = cur.Length;
                listBoxTrigs.Items.Add(cur);
            }
        }


        /// <summary>
        /// Confirm is refused until a trigger is selected. Only this path sets ConfirmPressed, which
        /// keeps the selection through FormClosing.
        /// </summary>
        private void Confirm_Click(object sender, EventArgs e)
        {
            if (listBoxTrigs.SelectedIndex == -1)
            {
                System.Windows.Forms.MessageBox.Show(string.Format("Please Choose Trigger First Or Press Cancel"), "Error Message", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            ConfirmPressed = true;
            this.Close();
        }

        private void Cancelbtn_Click(object sender, EventArgs e)
        {
            listBoxTrigs.SelectedIndex = -1;
            this.Close();
        }

        public string GetSelectedText()
        {
            if (listBoxTrigs.SelectedIndex == -1)
                return null;
            return listBoxTrigs.Items[listBoxTrigs.SelectedIndex].ToString();
        }

        /// <summary>
        /// Runs on every close; a close not started by Apply drops any selection the user made.
        /// </summary>
        private void IdTrigsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!ConfirmPressed)
            {
                listBoxTrigs.SelectedIndex = -1;
            }
        }
    }
}
