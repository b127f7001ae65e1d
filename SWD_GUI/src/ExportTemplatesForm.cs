/*
 * Lets the user choose which template files with the .vpw extension from a working folder to
 * export. The constructor fills the grid with one row for each .vpw file whose name is not in the
 * already-exported list, each with its Enabled check box off. The user can toggle, remove and
 * reorder rows. Export sets ExportClicked and closes the form; afterwards the caller reads the
 * result through GetTemplatesList (full file paths in grid order) and GetTemplatesDataTable (name
 * and Enabled pairs). Both readers add nothing unless Export was clicked, so Cancel or the close
 * box yields no output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Data;

namespace SWD_GUI
{
    public partial class ExportTemplatesForm : Form
    {
        /// <summary>
        /// Set only by the Export button, and checked by both result readers; it stays false after
        /// Cancel or the window's close box.
        /// </summary>
        bool ExportClicked;
        /// <summary>
        /// Every file in the working folder, of any extension, captured once in the constructor;
        /// GetTemplatesList maps grid names back to full paths through it. It stays null when the
        /// parameterless constructor is used.
        /// </summary>
        private String[] filesList;

        public ExportTemplatesForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the pixel width of the widest text in the named column, measured in the grid's
        /// font, plus the width of one space as padding. Each cell's Value is cast to string, so
        /// the column must hold strings. Example: if the widest cell measures 84.3 px and a space
        /// 3.2 px, both are rounded up, giving 85 + 4 = 89.
        /// </summary>
        private int LongestField(string ColumnName)
        {
            int greatestStrwt = 0;
            int NoOfRows = dataGridView1.Rows.Count;
            string TmpData = "";
            int cellStrwt;
            System.Drawing.Graphics graphics = dataGridView1.CreateGraphics();
            int defaultStrwt;
            defaultStrwt = System.Convert.ToInt32(Math.Ceiling(graphics.MeasureString(" ", dataGridView1.Font).Width));

            for (int i = 0; i < NoOfRows; i++)
            {
                TmpData = (string)dataGridView1[ColumnName, i].Value;
                cellStrwt = System.Convert.ToInt32(Math.Ceiling(graphics.MeasureString(TmpData, dataGridView1.Font).Width));
                if (cellStrwt > greatestStrwt)
                    greatestStrwt = cellStrwt;
            }
            graphics.Dispose();
            return greatestStrwt + defaultStrwt;
        }

        // Constructor with working folder path and list of templates already exported before.

        public ExportTemplatesForm(string FilePath, List<string> usedTemplts)
        {
            ExportClicked = false;
            this.InitializeComponent();
            // Directory.GetFiles lists only the top level of FilePath, not its subfolders.
            this.filesList = Directory.GetFiles(FilePath);
            String fileName = string.Empty;
            foreach (var f in this.filesList)
            {   
                // The extension is lowered before comparing, so files ending in .VPW are listed
                // too.
                if (Path.GetExtension(f).ToLower() == ".vpw")
                {
                    fileName = Path.GetFileNameWithoutExtension(f);
                    // usedTemplts holds data file names built as template name plus TmpltData.xml;
                    // for Bridge.vpw the entry looked up is BridgeTmpltData.xml.
                    if (!usedTemplts.Contains(fileName + "TmpltData.xml")) // Skip templates already exported.
                        dataGridView1.Rows.Add(new object[] { fileName, false });
                }
            }
            // The label puts the full path on its own line; the form is widened below when that
            // path is wider than the form.
            WrkFldrlabel.Text = "Working folder :\n" + FilePath;
            System.Drawing.Graphics graphics = dataGridView1.CreateGraphics();
            int filePathWdth = System.Convert.ToInt32(Math.Ceiling(graphics.MeasureString(FilePath, dataGridView1.Font).Width));
            graphics.Dispose();

            // When the measured path is at least as wide as the form, the form becomes 25 px wider
            // than the path and the remove button moves 12 px to the right.
            if (this.Width <= filePathWdth)
            {
                this.Width = filePathWdth + 25;
                RmvListBoxButton.Left = RmvListBoxButton.Left + 12;
            }                
        }

        private void dataGridView1_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicks on column 1 are left to the check box cell itself, and header clicks
            // (RowIndex -1) are ignored. A click anywhere else in a row toggles that row's Enabled
            // value and selects the row. The cast needs a bool in the cell, which holds because
            // rows are added with false.
            if ((e.ColumnIndex == 1) || (e.RowIndex < 0)) return;

            if ((Boolean)dataGridView1[1, e.RowIndex].Value)
                dataGridView1[1, e.RowIndex].Value = false;
            else
                dataGridView1[1, e.RowIndex].Value = true;
            dataGridView1.Rows[e.RowIndex].Selected = true;
        }

        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Only the Enabled column can be edited, which keeps template names read-only.
            if(e.ColumnIndex != 1)
                e.Cancel = true;
        }

        private void RmvListBoxButton_Click(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count == 0) return;
            
            // The rows are copied out first, because removing them changes SelectedRows while it
            // would be enumerated.
            List<DataGridViewRow> SelectedRows = new List<DataGridViewRow>(dataGridView1.SelectedRows.Count);
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            { SelectedRows.Add(dr); }

            // Picks the row to select after removal from the first entry of SelectedRows and the
            // number of rows selected. With six rows and only row 3 selected: 3 − 1 = 2, plus 1
            // since row 3 is not last, giving row 3 (the former row 4). With only the last row 5
            // selected: 5 − 1 = 4, the new last row. A negative result selects nothing.
            int NxtRowSlctin = dataGridView1.SelectedRows[0].Index - dataGridView1.SelectedRows.Count;
            if (dataGridView1.SelectedRows[0].Index != (dataGridView1.RowCount - 1))
                NxtRowSlctin = NxtRowSlctin + 1;
            
            foreach (DataGridViewRow dr in SelectedRows)
            {
                dataGridView1.Rows.Remove(dr);
            }
            if (NxtRowSlctin >= 0)
                dataGridView1.Rows[NxtRowSlctin].Selected = true;
        }

        private void UpListBoxButton_Click(object sender, EventArgs e)
        {
            if (dataGridView1.Rows.Count == 0) return;

            // With no row selected, the current cell's row is selected and moved instead.
            if (dataGridView1.SelectedRows.Count == 0)
            {
                if (dataGridView1.CurrentCell.RowIndex > -1)
                    dataGridView1.Rows[dataGridView1.CurrentCell.RowIndex].Selected = true;
                else
                    return;
            }
            
            List<DataGridViewRow> SelectedRows = new List<DataGridViewRow>();
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            { SelectedRows.Add(dr); }
            // Ascending index order lets each row move into the slot freed just above it by the
            // previous move; for example, rows 2 and 3 become rows 1 and 2.
            SelectedRows.Sort(new Comparison<DataGridViewRow>(DataGridViewRowIndexCompare));
            
            for (int i = 0; i <= SelectedRows.Count-1; i++)
            {
                int rowIndex = SelectedRows[i].Index;
                // A row already at the top stays where it is.
                if (rowIndex > 0)
                {
                    // The row object is removed and reinserted one slot higher; the row it
                    // displaces is pushed down and loses its selection.
                    dataGridView1.Rows.Remove(SelectedRows[i]);
                    dataGridView1.Rows[rowIndex - 1].Selected = false;
                    dataGridView1.Rows.Insert(rowIndex - 1, SelectedRows[i]);
                    dataGridView1.CurrentCell.Selected = false;
                    dataGridView1.Rows[rowIndex-1].Selected = true;
                }
            }
            // When exactly one row is selected, the current cell follows it to its new position.
            if (dataGridView1.SelectedRows.Count == 1)
                dataGridView1.CurrentCell = dataGridView1.Rows[SelectedRows[0].Index].Cells[0];
        }

        /// <summary>
        /// Orders rows by ascending Index, with null ahead of any row.
        /// </summary>
        private static Int32 DataGridViewRowIndexCompare(DataGridViewRow x, DataGridViewRow y)
        {
            if (x == null)
            {
                if (y == null)
                    return 0;
                else
                    return -1;
            }
            else
            {
                if (y == null)
                    return 1;
                else
                {
                    Int32 retval;
                    retval = x.Index.CompareTo(y.Index);
                    if (retval != 0)
                        return retval;
                    else
                        return x.Index.CompareTo(y.Index);
                }
            }
        }

        private void DownListBoxButton_Click(object sender, EventArgs e)
        {
            if (dataGridView1.Rows.Count == 0) return;

            if (dataGridView1.SelectedRows.Count == 0)
            {
                if (dataGridView1.CurrentCell.RowIndex > -1)
                    dataGridView1.Rows[dataGridView1.CurrentCell.RowIndex].Selected = true;
                else
                    return;
            }

            List<DataGridViewRow> SelectedRows = new List<DataGridViewRow>();
            foreach (DataGridViewRow dr in dataGridView1.SelectedRows)
            { SelectedRows.Add(dr); }
            SelectedRows.Sort(new Comparison<DataGridViewRow>(DataGridViewRowIndexCompare));
            
            // Walks from the highest index down, so lower rows move first into the slot below; for
            // example, rows 2 and 3 of six become rows 3 and 4.
            for (int i = SelectedRows.Count - 1; i >= 0; i--)
            {
                int rowIndex = SelectedRows[i].Index;
                // This test passes for every row except the last, which stays in place.
                if ((rowIndex <= dataGridView1.Rows.Count - 1) && (rowIndex != dataGridView1.Rows.Count - 1))
                {
                    dataGridView1.Rows.Remove(SelectedRows[i]);
                    dataGridView1.Rows[rowIndex].Selected = false;
                    dataGridView1.Rows.Insert(rowIndex + 1, SelectedRows[i]);
                    dataGridView1.Rows[rowIndex + 1].Selected = true;
                }
            }
        }

        private void ExportButton1_Click(object sender, EventArgs e)
        {
            // The flag is set before Close because the caller reads the results after the form has
            // closed.
            ExportClicked = true;
            this.Close();
        }

        // To get list of file paths of the templates listed in the grid.
        public void GetTemplatesList(ref List<string> TmpltList)
        {
            if(!ExportClicked) return;
            String fileName;
            int i;
            // Every row is added, whatever its Enabled value, in the current grid order; the list
            // is appended to, not cleared.
            foreach (DataGridViewRow TmpltData in dataGridView1.Rows)
            {
                fileName = (string)TmpltData.Cells[0].Value;
                // A linear search of filesList for the .vpw file whose base name equals the row's
                // name.
                for (i = 0; i < filesList.Length; i++)
                {
                    if ((Path.GetExtension(filesList[i]).ToLower() == ".vpw") &&
                        (Path.GetFileNameWithoutExtension(filesList[i]) == fileName))
                        break;
                }
                TmpltList.Add(filesList[i]);
            }
        }

        public void GetTemplatesDataTable(ref DataTable TmpltDataTable)
        {
            if (!ExportClicked) return;
            foreach (DataGridViewRow TmpltData in dataGridView1.Rows)
            {
                // Each row appends its name and Enabled value, so TmpltDataTable needs its first
                // two columns to accept a string and a bool, in that order.
                TmpltDataTable.Rows.Add((string)TmpltData.Cells[0].Value, TmpltData.Cells[1].Value);
            }
        }

        private void Cancelbtn_Click(object sender, EventArgs e)
        {
            // Closes without setting ExportClicked, so both result readers add nothing.
            this.Close();
        }
    }
}
