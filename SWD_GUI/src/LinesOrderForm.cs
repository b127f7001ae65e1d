/*
 * A dialog for reordering horizontal line marks. It works on its own copy of the caller's list and
 * shows one numbered line of left and right coordinates per mark. Up and Down swap both the list
 * box text and the copied list at the selected index, so the two stay aligned. Apply and OK save a
 * snapshot of the copy into orgLineList. The caller then checks IsListUpdated and, if true, calls
 * UpdateList to replace its own list's contents.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SWD_GUI
{
    public partial class LinesOrderForm : Form
    {
        private List<HLineMark> privateLineList;
        private List<HLineMark> orgLineList = new List<HLineMark>();
        private bool changed = false;

        public LinesOrderForm(List<HLineMark> inLinesList)
        {
            // Numbering starts at 1 and records the original position, so after moves the numbers
            // show where each line came from.
            int index = 1;
            InitializeComponent();
            privateLineList = new List<HLineMark>(inLinesList);
            foreach (HLineMark HoldLine in privateLineList)
            {
                Point lcoord = HoldLine.getLineCoardsLeft(100);
                Point rcoord = HoldLine.getLineCoardsRight(100);
                // Coordinates are taken at 100%, in absolute units.
                listBox1.Items.Add(string.Format("{0} - Line Coords ({1},{2}.{3},{4})",
                                            index++, lcoord.X, lcoord.Y, rcoord.X, rcoord.Y));
            }
        }

        private void UpListBoxButton_Click(object sender, EventArgs e)
        {
            if (
                (listBox1.SelectedItem != null) &&
                (listBox1.SelectedIndex != 0))
            {
                ApplyButton.Enabled = true;
                var temp = listBox1.Items[listBox1.SelectedIndex];
                listBox1.Items[listBox1.SelectedIndex] = listBox1.Items[listBox1.SelectedIndex - 1];
                listBox1.Items[listBox1.SelectedIndex - 1] = temp;
                // The entries are swapped in this dialog's own list; the caller's lines keep
                // their data, so Cancel leaves the caller's order as it was.
                HLineMark holdline = privateLineList[listBox1.SelectedIndex];
                privateLineList[listBox1.SelectedIndex] = privateLineList[listBox1.SelectedIndex - 1];
                privateLineList[listBox1.SelectedIndex - 1] = holdline;
                // The selection follows the moved item, so repeated clicks keep moving the same
                // line.
                listBox1.SelectedIndex--;
                changed = true;
            }
        }

        /// <summary>
        /// Mirror of the Up handler: does nothing with no selection or when the last item is
        /// selected.
        /// </summary>
        private void DownListBoxButton_Click(object sender, EventArgs e)
        {
            if (
                (listBox1.SelectedItem != null) &&
                (listBox1.SelectedIndex != listBox1.Items.Count - 1))
            {
                ApplyButton.Enabled = true;
                var temp = listBox1.Items[listBox1.SelectedIndex];
                listBox1.Items[listBox1.SelectedIndex] = listBox1.Items[listBox1.SelectedIndex + 1];
                listBox1.Items[listBox1.SelectedIndex + 1] = temp;
                HLineMark holdline = privateLineList[listBox1.SelectedIndex];
                privateLineList[listBox1.SelectedIndex] = privateLineList[listBox1.SelectedIndex + 1];
                privateLineList[listBox1.SelectedIndex + 1] = holdline;
                listBox1.SelectedIndex++;
                changed = true;
            }
        }


        // Save Modificitation to RegionLine List

        private void ApplyButton_Click(object sender, EventArgs e)
        {
            // The button stays disabled until the next Up or Down click enables it again.
            ApplyButton.Enabled = false;
            if (changed)
            {
                orgLineList = new List<HLineMark>(privateLineList);
                changed = false;
            }
        }
        private void OKButton1_Click(object sender, EventArgs e)
        {
            if (changed)
            {
                orgLineList = new List<HLineMark>(privateLineList);
                changed = false;
            }
            this.Close();
        }

        private void Cancelbtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// True only after Apply or OK saved a change. An empty list can never report an update,
        /// because nothing can be moved and the snapshot stays empty.
        /// </summary>
        public bool IsListUpdated()
        {
            return (orgLineList.Count > 0);
        }

        /// <summary>
        /// Clears and refills the caller's list object in place, so any other references to that
        /// list see the new order.
        /// </summary>
        public void UpdateList(ref List<HLineMark> ListToUpdate)
        {
            ListToUpdate.Clear();
            ListToUpdate.AddRange(orgLineList);
        }
    }
}
