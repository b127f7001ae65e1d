using System.Collections.Generic;
using System.IO;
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
                Application.DoEvents();
                Assert.True(form.Visible, form.Name);
                form.Dispose();
            }
        }
    }
}
