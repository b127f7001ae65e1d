/*
 * Shows each designer dialog in a live WinForms session, and drives two of them through their
 * private controls and click handlers, which the Support helpers reach by reflection. Every form
 * is shown and pumped with Application.DoEvents before it is checked, and each test builds its own
 * temporary folder. Because they belong to the "Windows" xUnit collection, these tests do not run
 * in parallel with the other window tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SWD_GUI;
using Xunit;

namespace SWD.Tests
{
    /// <summary>The designer's dialogs under the display in DISPLAY (Xvfb in CI).</summary>
    [Collection("Windows")]
    public class DesignerFormsTests
    {
        [Fact]
        public void EveryDialogOpensWithItsResources()
        {
            string folder = Support.NewDir();
            // ExportTemplatesForm gets a folder holding one empty .vpw file, so its list has a
            // workspace to show.
            File.WriteAllText(Path.Combine(folder, "invoice.vpw"), "");
            OutFileNamePtrn namePtrn = new OutFileNamePtrn("INV_ID_777_A.tif");
            AreaMark field = new AreaMark(10, 20, 110, 60, MetaDataType.DataField);
            Form[] forms =
            {
                new DataFieldNameForm(),
                new DefPreSufixForm("pre_", "_suf"),
                new ExportTemplatesForm(folder, new List<string>()),
                new IdTrigsForm(new List<string> { "1-Invoice" }),
                new LinesOrderForm(new List<HLineMark> { new HLineMark(10, 50, 200) }),
                new LogDataForm(),
                new OutPutNamingForm(ref namePtrn),
                new ProperTiesForm(field, new List<string>(), "None", "Total", "12.50", SigBoxType.Unknown, false),
            };
            foreach (Form form in forms)
            {
                form.Show();
                // DoEvents processes the messages that Show queued before visibility is checked.
                // The form's Name is the assert message, so a failure names the dialog.
                Application.DoEvents();
                Assert.True(form.Visible, form.Name);
                form.Dispose();
            }
        }

        [Fact]
        public void ExportListMovesTheLastRowsUpAndDownWithinTheList()
        {
            string folder = Support.NewDir();
            foreach (string name in new[] { "a", "b", "c" })
                File.WriteAllText(Path.Combine(folder, name + ".vpw"), "");
            using (ExportTemplatesForm form = new ExportTemplatesForm(folder, new List<string>()))
            {
                form.Show();
                DataGridView grid = Support.Private<DataGridView>(form, "dataGridView1");
                // Re-reads the first cell of every row on each call, so it reflects the grid after
                // each handler has run.
                Func<string[]> names = () => grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
                string[] before = names();
                grid.ClearSelection();
                // Moving the last row up swaps it with the middle one, giving the original order
                // 0, 2, 1. Moving the new middle row down afterwards restores the original order.
                grid.Rows[2].Selected = true;
                Support.Invoke(form, "UpListBoxButton_Click");
                Assert.Equal(new[] { before[0], before[2], before[1] }, names());
                grid.ClearSelection();
                grid.Rows[1].Selected = true;
                Support.Invoke(form, "DownListBoxButton_Click");
                Assert.Equal(before, names());
            }
        }

        [Fact]
        public void NamePreviewTakesATimeItemWhole()
        {
            OutFileNamePtrn namePtrn = new OutFileNamePtrn("INV_ID_777_A.tif");
            using (OutPutNamingForm form = new OutPutNamingForm(ref namePtrn))
            {
                // The test turns on the date/time option and picks the first format before it
                // invokes the add handler. It then compares the preview text with the single list
                // item.
                Support.Private<CheckBox>(form, "AddCurDateTimeTab1").Checked = true;
                Support.Private<ComboBox>(form, "TmFrmtcomboBox").SelectedIndex = 0;
                Support.Invoke(form, "AddTmFrmtbutton_Click");
                // The long date, e.g. "Sunday, 13 December 2026": the commas belong to the item.
                string item = (string)Support.Private<ListBox>(form, "listBox1").Items[0];
                Assert.Equal(item, Support.Private<TextBox>(form, "OutNametextBox").Text);
            }
        }
    }
}
