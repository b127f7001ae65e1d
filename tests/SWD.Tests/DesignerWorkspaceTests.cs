/*
 * Builds device folders and sample jobs on disk, designs a template in MainDesignerForm, and
 * checks it three ways: the saved workspace XML, the template as read back by the runtime
 * programs, and the file-name identification dialog. The workspace and export tests call Configure
 * first. It writes the config named by VPSUSB_CONFIG, places RunTime.INI and calls WinDllInit,
 * after which folders are read from WinDLL. Design and ExportAndApply work on the same sample job
 * from MakeJob. Support.Run then runs the runtime programs against a second job whose rows are
 * shifted 40 down, and the tests inspect its output files and the text returned in err.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SWD_GUI;
using Xunit;

namespace SWD.Tests
{
    /// <summary>Designer workspaces, template export read back by RunTimeFindTmplt and RunTimeDataManage, and the file-name identification dialog (DISPLAY needed).</summary>
    [Collection("Windows")]
    public class DesignerWorkspaceTests
    {
        // Device folders under a new temp folder, through the vpsusb stand-in's configuration.
        static string Configure()
        {
            string dir = Support.NewDir();
            string cfg = Path.Combine(dir, "vpsusb.ini");
            File.WriteAllLines(cfg, new[] { "[General]", "ImageFolder=" + Path.Combine(dir, "Inbox"), "OutFolder=" + Path.Combine(dir, "OutBox"),
                "TemplFolder=" + Path.Combine(dir, "Templates"), "ScrFolder=" + Path.Combine(dir, "Scripts"), "SwdWorkspace=" + Path.Combine(dir, "Work") });
            Environment.SetEnvironmentVariable("VPSUSB_CONFIG", cfg);
            // RunTime.INI from the install folder is copied into Inbox/RunTimeAux before
            // WinDllInit. Later code reads its folders from WinDLL's properties only after this
            // call.
            Directory.CreateDirectory(Path.Combine(dir, "Inbox", "RunTimeAux"));
            File.Copy(Path.Combine(Support.InstallDir, "RunTime.INI"), Path.Combine(dir, "Inbox", "RunTimeAux", "RunTime.INI"));
            Assert.True(WinDLL.WinDllInit());
            return cfg;
        }

        // A two-page job named name in dir; page 1's words below "Customer:" and "Signature:" move down by shift;
        // page 2 holds "Signature:" at (100, 500).
        static string MakeJob(string dir, string name, string customer, string order, int shift)
        {
            Directory.CreateDirectory(dir);
            // The page text is already in the converted x, y, charset form. With shift 40, the
            // Customer row lands at y 240 and Signature at 840, while Order stays at 300.
            File.WriteAllLines(Path.Combine(dir, "page1.txt"), new[] { "100, 100, charset: ansi: \"INVOICE\"",
                "100, " + (200 + shift) + ", charset: ansi: \"Customer:\"", "250, " + (200 + shift) + ", charset: ansi: \"" + customer + "\"",
                "100, 300, charset: ansi: \"Order\"", "250, 300, charset: ansi: \"" + order + "\"", "100, " + (800 + shift) + ", charset: ansi: \"Signature:\"" });
            File.WriteAllLines(Path.Combine(dir, "page2.txt"), new[] { "100, 100, charset: ansi: \"Terms\"", "100, 500, charset: ansi: \"Signature:\"" });
            foreach (string tif in new[] { "page1.tif", "page2.tif" })
                Convert("-size 850x1100 xc:white \"" + Path.Combine(dir, tif) + "\"");
            // The two single-page TIFFs are joined into the job's multi-page file called name.
            Convert("\"" + Path.Combine(dir, "page1.tif") + "\" \"" + Path.Combine(dir, "page2.tif") + "\" \"" + Path.Combine(dir, name) + "\"");
            string ini = Path.Combine(dir, "job.ini");
            // Here the TXT and TIFF entries carry full paths, Pages=2 is given, and the EMF Count
            // is -1.
            File.WriteAllLines(ini, new[] { "[Document]", "Name=" + name, "HorizontalResolution=100", "VerticalResolution=100", "Pages=2",
                "[TXT]", "Count=2", "FILE0=" + Path.Combine(dir, "page1.txt"), "FILE1=" + Path.Combine(dir, "page2.txt"), "[EMF]", "Count=-1",
                "[TIFF]", "Count=2", "FILE0=" + Path.Combine(dir, "page1.tif"), "FILE1=" + Path.Combine(dir, "page2.tif"), "[ResTIFF]", "TifFile=" + Path.Combine(dir, name) });
            return ini;
        }

        static void Convert(string args)
        {
            // WaitForExit makes sure each output file is fully written before the next step uses
            // it.
            using (Process p = Process.Start("convert", args))
                p.WaitForExit();
        }

        // Designs a template on the sample job: document id, data field and trigger-attached signature box
        // (Mandatory) on their triggers, an untyped box, image field, output name "OUT" _ file-name ID value _ numeric order number,
        // file-name identification "INV" with the ID value and the variant letter as data fields; saves it.
        static MainDesignerForm Design(string vpwPath)
        {
            MainDesignerForm form = new MainDesignerForm(new[] { MakeJob(Support.NewDir(), "INV_ID_777_A.tif", "ACME", "4711", 0) });
            OutFileNamePtrn outName = form.outFileNamePtrn;
            string err = null;
            outName.OutFileNameSetDelim("_", ref err);
            // In INV_ID_777_A, the key ID starts at 4, the value 777 at 7 and the letter A at 11.
            // The output name rules take the ID value and the prefix OUT.
            outName.InFileNameSetDelim("_", ref err);
            outName.AddKeyValuePair(4, "ID", 7, "777", ref err);
            outName.OutputNamePrefix = "OUT";
            InFileNameIdent ident = form.inFileNameIdent;
            ident.InFileNameSetDelim("_", ref err);
            // The identification rules require INV at offset 0, and they turn the ID value and the
            // letter at 11 into the data fields DocNumber and Variant.
            ident.AddOffstWordPair(0, "INV", ref err);
            ident.AddFieldKeyValuePair(4, "ID", 7, "777", "DocNumber", ref err);
            ident.AddOffstWordPairDataField(11, "A", "Variant", ref err);

            Assert.True(form.AddMarkOfType(MetaDataType.DocId, Rectangle.FromLTRB(90, 90, 200, 115)));
            Assert.True(form.AddMarkOfType(MetaDataType.Trigger, Rectangle.FromLTRB(90, 190, 200, 215)));
            Assert.True(form.AddMarkOfType(MetaDataType.Trigger, Rectangle.FromLTRB(90, 790, 220, 815)));
            Assert.True(form.AddMarkOfType(MetaDataType.OutFileName, Rectangle.FromLTRB(240, 290, 400, 315)));
            Assert.True(form.AddMarkOfType(MetaDataType.ImgField, Rectangle.FromLTRB(500, 900, 700, 1000)));
            Assert.True(form.AddMarkOfType(MetaDataType.SigLine, Rectangle.FromLTRB(250, 770, 550, 830)));
            Assert.True(form.AddMarkOfType(MetaDataType.SigLine, Rectangle.FromLTRB(300, 1020, 600, 1080)));
            Support.WhenDialogOpens<DataFieldNameForm>(dlg =>
            {
                Support.Private<TextBox>(dlg, "FieldNametextBox").Text = "Customer";
                Support.Private<Button>(dlg, "OKButton").PerformClick();
            });
            // The data field box 240,190-400,215 covers ACME, and its name comes from the dialog
            // script registered just before.
            Assert.True(form.AddMarkOfType(MetaDataType.DataField, Rectangle.FromLTRB(240, 190, 400, 215)));

            PageObject page = form.pageObjects[0];
            page.findClosestToCoards(300, 200);
            // Each item is selected with findClosestToCoards before the call that changes it. Here
            // the Customer field is attached, not document-wide, to the Customer: trigger at
            // 90,190-200,215.
            Assert.True(page.AttachCurrMarkToTrig(90, 190, 200, 215, false));
            page.findClosestToCoards(300, 300);
            // The OutFileName box over the order number 4711 is made numeric, which the saved XML
            // shows as IsNumeric="True".
            page.SetCurrMarkNumericField(true);
            page.findClosestToCoards(600, 950);
            page.SetCurrMarkImgFieldData(500, 900, 700, 1000, "Stamp", "Approved");
            page.findClosestToCoards(400, 800);
            page.UpDateCurrLineType(SigBoxType.Mandatory);
            // The first signature line becomes Mandatory and is attached to the Signature: trigger
            // on page 1 only. The second line stays untyped and unattached.
            Assert.True(page.AttachCurrLineToTrig(90, 790, 220, 815, false));
            form.SaveWorkspace(vpwPath);
            return form;
        }

        [Fact]
        public void SavedWorkspaceReopensWithEveryItem()
        {
            Configure();
            // The workspace is saved inside WinDLL's working folder, which Configure set up.
            string vpw = Path.Combine(WinDLL.SwdWorkingFolder, "invoice.vpw");
            Design(vpw).Dispose();
            string saved = File.ReadAllText(vpw);
            // Each expected fragment traces to one design step: the file-name rules, the output
            // prefix, the attached trigger words, the image field text, the numeric name part and
            // the Mandatory type.
            foreach (string item in new[] { "<JobIni>job.ini</JobIni>", "<Item>Details=4,7KeyValue=IDValueValue=777</Item>", "<Item>4711 ,(Document Word Page 1)</Item>",
                "<PrefixStr>OUT</PrefixStr>", "<Item>OffsetValue=0WordValue=INV</Item>", "WordFieldName=Variant</Item>", "<TrigWord>Customer:</TrigWord>",
                "<DataFieldWord>Customer</DataFieldWord>", "<DataFieldWord>Stamp</DataFieldWord>", "<Text>Approved</Text>", "<OutFileName IsNumeric=\"True\">",
                "<SigType>Mandatory</SigType>", "<TrigWord>Signature:</TrigWord>" })
                Assert.Contains(item, saved);
            // Saving also places the job's TIFF in the working folder.
            Assert.True(File.Exists(Path.Combine(WinDLL.SwdWorkingFolder, "INV_ID_777_A.tif")));

            // Reopened and saved again, the workspace is written the same.
            using (MainDesignerForm form = new MainDesignerForm())
            {
                // A window opened without a job loads the workspace, and its second save must
                // match the first save's text exactly.
                form.OpenWorkspace(vpw);
                form.SaveWorkspace(Path.Combine(WinDLL.SwdWorkingFolder, "again.vpw"));
            }
            Assert.Equal(saved, File.ReadAllText(Path.Combine(WinDLL.SwdWorkingFolder, "again.vpw")));
        }

        [Fact]
        public void ExportedTemplateIsFoundAndAppliedByTheRuntimePrograms()
        {
            string cfg = Configure();
            string vpw = Path.Combine(WinDLL.SwdWorkingFolder, "invoice.vpw");
            using (MainDesignerForm form = Design(vpw))
                form.ExportTemplate(vpw, true);
            XmlDocument index = new XmlDocument();
            index.Load(Path.Combine(WinDLL.VpsTempltsFldr, "IndexTemplats.xml"));
            // Exporting with true adds an enabled entry to the templates index for
            // invoiceTmpltData.xml, named after invoice.vpw.
            Assert.Equal("True", index.SelectSingleNode("/TemPlateIndexFile/FileTypeIndex[@XMLFileName='invoiceTmpltData.xml']/@Enabled").Value);

            string dir = Path.Combine(WinDLL.VpsInbxFldr, "job2");
            // The second job sits in the inbox, is named INV_ID_888_B.tif, and has its Customer
            // and Signature rows 40 lower.
            string ini = MakeJob(dir, "INV_ID_888_B.tif", "Globex", "0815", 40);
            string err;
            // RunTimeFindTmplt must exit with 0 and record the matched template in the RunTime
            // section of the job INI.
            Assert.Equal(0, Support.Run("RunTimeFindTmplt.exe", "\"" + ini + "\"", cfg, null, out err));
            Assert.Equal("invoiceTmpltData.xml", new IniFile(ini).IniReadValue("RunTime", "TemplatePath"));
            // Point (600, 950) lies inside the image field box 500,900-700,1000, and after the run
            // that pixel of page 1 is black.
            using (Bitmap page1 = new Bitmap(Path.Combine(dir, "page1.tif")))
                Assert.Equal(Color.Black.ToArgb(), page1.GetPixel(600, 950).ToArgb());

            Assert.Equal(0, Support.Run("RunTimeDataManage.exe", "\"" + ini + "\" \"" + Path.Combine(dir, "INV_ID_888_B.tif") + "\"", cfg, null, out err));
            // The Mandatory box follows its trigger, 40 lower; the untyped one stays. The wizard gets (y1, 800 - x2, y2, 800 - x1).
            Assert.Contains("SigWiz: 1 Mandatory 810 250 870 550\n", err);
            Assert.Contains("SigWiz: 1 Sign 1020 200 1080 500\n", err);
            // There are exactly two wizard lines, one per signature box, with neither repeated.
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(err, @"SigWiz: \d").Count);
            // The output name joins OUT, the file-name ID value 888 and the numeric order number
            // 0815 with the delimiter _.
            Assert.True(File.Exists(Path.Combine(dir, "OUT_888_0815.tif")));
            XmlDocument data = new XmlDocument();
            data.Load(Path.Combine(WinDLL.VpsOutbxFldr, "PostProc", "OUT_888_0815.xml"));
            Assert.Equal("Globex", data.SelectSingleNode("//DataField[Name='Customer']/Value").InnerText);
            // DocNumber and Variant come from the new file name (888 and B), not from the designed
            // values 777 and A.
            Assert.Equal("888", data.SelectSingleNode("//DataField[Name='DocNumber']/Value").InnerText);
            Assert.Equal("B", data.SelectSingleNode("//DataField[Name='Variant']/Value").InnerText);
        }

        // Designs a template on the sample job's page 1, exports it, and applies it with RunTimeDataManage to a
        // new job (page 1's words 40 lower); returns the wizard stand-in's report.
        static string[] ExportAndApply(Action<MainDesignerForm, PageObject> design)
        {
            string cfg = Configure();
            string vpw = Path.Combine(WinDLL.SwdWorkingFolder, "boxes.vpw");
            using (MainDesignerForm form = new MainDesignerForm(new[] { MakeJob(Support.NewDir(), "INV_ID_777_A.tif", "ACME", "4711", 0) }))
            {
                // The design callback receives the window and page 1. The workspace is saved
                // first, and that path is what ExportTemplate receives.
                design(form, form.pageObjects[0]);
                form.SaveWorkspace(vpw);
                form.ExportTemplate(vpw, true);
            }
            string tif = Path.Combine(WinDLL.VpsInbxFldr, "job2", "INV_ID_888_B.tif");
            string ini = MakeJob(Path.GetDirectoryName(tif), "INV_ID_888_B.tif", "Globex", "0815", 40);
            string err;
            Assert.Equal(0, Support.Run("RunTimeDataManage.exe", "\"" + ini + "\" \"" + tif + "\"", cfg, null, out err));
            // RunTimeDataManage leaves a report next to the TIFF, named with .sigwiz.txt appended.
            // The second word of its first line is the wizard call that was used.
            return File.ReadAllLines(tif + ".sigwiz.txt");
        }

        [Fact]
        public void DocumentWideBoxIsPlacedOnceAtEachTriggerAndPageLinesAloneTakeThePlainCall()
        {
            // An untyped box on the document-wide trigger "Signature:", at (100, 840) on page 1 and (100, 500) on page 2.
            string[] report = ExportAndApply((form, page) =>
            {
                Assert.True(form.AddMarkOfType(MetaDataType.Trigger, Rectangle.FromLTRB(90, 790, 220, 815)));
                Assert.True(form.AddMarkOfType(MetaDataType.SigLine, Rectangle.FromLTRB(250, 770, 550, 830)));
                page.findClosestToCoards(400, 800);
                // Passing true makes the trigger link document-wide, so the box is placed at every
                // Signature: word in the new job.
                Assert.True(page.AttachCurrLineToTrig(90, 790, 220, 815, true));
            });
            Assert.Equal("vpsGetSignWizToFileV", report[0].Split(' ')[1]);
            // Page 1's Signature: moved from 800 to 840, so the box at 770-830 goes to 810-870.
            // Page 2's is at 500, 300 above the designed 800, which gives 470-530. In both, x
            // 250-550 is reported as 800-550 and 800-250, that is 250 and 550.
            Assert.Equal(new[] { "1 Sign 810 250 870 550", "2 Sign 470 250 530 550" }, report.Skip(1));

            // A box with no trigger is placed once, as designed, and the wizard is called with the
            // plain function name.
            report = ExportAndApply((form, page) => Assert.True(form.AddMarkOfType(MetaDataType.SigLine, Rectangle.FromLTRB(300, 1020, 600, 1080))));
            Assert.Equal("vpsGetSignWizToFile", report[0].Split(' ')[1]);
            Assert.Equal(new[] { "1 Sign 1020 200 1080 500" }, report.Skip(1));
        }

        [Fact]
        public void FileNameDialogAddsRulesAndDataFieldsOnOK()
        {
            InFileNameIdent ident = new InFileNameIdent("INV_ID_777_A.tif");
            using (InFileNameIdentForm dlg = new InFileNameIdentForm(ref ident))
            {
                // The dialog's edits do not reach ident yet: it still reports the delimiter None
                // until OK copies them back.
                Assert.True(dlg.SetDelim("_"));
                Assert.True(dlg.AddWord(0, "INV", ""));
                Assert.True(dlg.AddKeyValue(4, "ID", 7, "777", "DocNumber"));
                Assert.False(dlg.AddKeyValue(0, "INV", 4, "ID", ""));
                Assert.Equal("None", ident.InputNameDelim);
                dlg.OKButton1_Click(null, EventArgs.Empty);
            }
            List<string> rules = new List<string>(), fields = new List<string>();
            ident.GetFinalStringList(rules);
            ident.GetFieldsFinalStringList(fields);
            Assert.Equal("_", ident.InputNameDelim);
            Assert.Equal(new[] { "OffsetValue=0WordValue=INV" }, rules);
            // The word rule with an empty field name lands in the rules list, and the key/value
            // rule named DocNumber lands in the fields list.
            Assert.Equal(new[] { "Details=4,7KeyFieldValue=IDValueFieldValue=777WordFieldName=DocNumber" }, fields);
        }
    }
}
