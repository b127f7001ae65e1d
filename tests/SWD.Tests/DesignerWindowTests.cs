/*
 * Drives MainDesignerForm on a generated two-page job through its public methods and menu handlers
 * rather than mouse input. MakeJob writes a config file named by VPSUSB_CONFIG, raw page text, a
 * two-frame TIFF made with the convert command, and a job INI. OpenWindow opens that job and shows
 * the window, and each test starts from a fresh one. Modal dialogs are scripted with
 * Support.WhenDialogOpens, registered before the call that opens them, and private controls are
 * reached through Support.Private. Marks and Lines copy a page's enumerators into lists so tests
 * can count and inspect marks and signature lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SWD_GUI;
using Xunit;

namespace SWD.Tests
{
    /// <summary>The designer's main window on a two-page job, driven through its own handlers (DISPLAY needed).</summary>
    [Collection("Windows")]
    public class DesignerWindowTests
    {
        /// <summary>
        /// InvoiceBox encloses the INVOICE word at (100,119) and NumberBox encloses 4711 at
        /// (250,219), so marks placed on them pick up those words.
        /// </summary>
        static readonly Rectangle InvoiceBox = Rectangle.FromLTRB(90, 95, 230, 130);
        static readonly Rectangle NumberBox = Rectangle.FromLTRB(240, 200, 320, 235);

        // A job whose page 1 holds "INVOICE" at (100,119) and "4711" at (250,219), raw text files that
        // the window converts on opening ([EMF] Count=0), and pages of 850x1100 and 800x1000.
        static string MakeJob()
        {
            string dir = Support.NewDir();
            string cfg = Path.Combine(dir, "vpsusb.ini");
            // ImageFolder ends with a path separator and SwdWorkspace does not. The variable stays
            // set for the rest of the process, and each test rewrites it by calling MakeJob again.
            File.WriteAllLines(cfg, new[] { "[General]", "ImageFolder=" + Path.Combine(dir, "Inbox") + "/", "SwdWorkspace=" + Path.Combine(dir, "Work") });
            Environment.SetEnvironmentVariable("VPSUSB_CONFIG", cfg);
            // Each raw file starts with a header line, followed by comma-separated records whose
            // last field is the quoted word. WindowOpensJobPagesAndZooms expects page1.txt to be
            // rewritten so that its first line is the INVOICE record at 100, 119.
            File.WriteAllLines(Path.Combine(dir, "page1.txt"), new[] { "hdr", "0,0,0,72,86,0,0,0,0,0,0,\"INVOICE\"", "0,0,0,180,158,0,0,0,0,0,0,\"4711\"" });
            File.WriteAllLines(Path.Combine(dir, "page2.txt"), new[] { "hdr", "0,0,0,72,648,0,0,0,0,0,0,\"Signature:\"" });
            // Both page sizes become frames of one TIFF. WaitForExit makes sure the file is
            // complete before the window opens the job.
            using (System.Diagnostics.Process p = System.Diagnostics.Process.Start("convert", "-size 850x1100 xc:white -size 800x1000 xc:white \"" + Path.Combine(dir, "INV_ID_777_A.tif") + "\""))
                p.WaitForExit();
            string ini = Path.Combine(dir, "job.ini");
            // The TXT entries are bare file names, and the test reads the converted page1.txt from
            // the folder that holds job.ini.
            File.WriteAllLines(ini, new[] { "[Document]", "Name=INV_ID_777_A.tif", "HorizontalResolution=100", "VerticalResolution=100",
                "[TXT]", "Count=2", "FILE0=page1.txt", "FILE1=page2.txt", "[EMF]", "Count=0", "[ResTIFF]", "TifFile=INV_ID_777_A.tif" });
            return ini;
        }

        static MainDesignerForm OpenWindow()
        {
            // Every call builds a new job folder and config, so tests share no job files.
            MainDesignerForm form = new MainDesignerForm(new[] { MakeJob() });
            form.Show();
            // DoEvents lets the messages queued by Show run before the test starts calling
            // handlers.
            Application.DoEvents();
            return form;
        }

        static List<AreaMark> Marks(PageObject page)
        {
            List<AreaMark> marks = new List<AreaMark>();
            // Walks the page's enumerator into a list so tests can count and search the marks;
            // Lines does the same for signature lines.
            IEnumerator<AreaMark> it = page.GetMarksEnumarator();
            while (it.MoveNext())
                marks.Add(it.Current);
            return marks;
        }

        static List<HLineMark> Lines(PageObject page)
        {
            List<HLineMark> lines = new List<HLineMark>();
            IEnumerator<HLineMark> it = page.GetLinesEnumarator();
            while (it.MoveNext())
                lines.Add(it.Current);
            return lines;
        }

        // A key pressed in the window (WM_KEYDOWN), handed to the form as WinForms hands a shortcut key.
        static void Press(Form form, Keys keys)
        {
            // ProcessCmdKey is protected, so it is reached by reflection. The message carries the
            // form's own handle, and the keys argument carries the modifiers, as a real shortcut
            // would.
            typeof(Form).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(form, new object[] { Message.Create(form.Handle, 0x100, IntPtr.Zero, IntPtr.Zero), keys });
        }

        [Fact]
        public void WindowOpensJobPagesAndZooms()
        {
            using (MainDesignerForm form = OpenWindow())
            {
                // Opening the job rewrote page1.txt: the header line is gone, and the first record
                // is now in the x, y, charset form at 100, 119.
                Assert.Equal("100, 119, charset: ansi: \"INVOICE\"", File.ReadAllLines(Path.Combine(Path.GetDirectoryName(form.txtFileHandle.IniFilePath), "page1.txt"))[0]);
                string jobDir = Path.GetDirectoryName(form.txtFileHandle.IniFilePath);
                // The templates folder is the job folder's Templates subfolder, both in WinDLL and
                // as TemplFolder written back into the config file.
                Assert.Equal(Path.Combine(jobDir, "Templates"), WinDLL.VpsTempltsFldr);
                Assert.Equal(Path.Combine(jobDir, "Templates"), new IniFile(Environment.GetEnvironmentVariable("VPSUSB_CONFIG")).IniReadValue("General", "TemplFolder"));
                Assert.Equal(new[] { 1, 2 }, form.pageObjects.ConvertAll(p => p.PageNum).ToArray());
                Assert.Equal(new Size(850, 1100), form.pageImage.Size);
                Press(form, Keys.Control | Keys.PageDown);
                Assert.Equal(2, form.curPage);
                Assert.Equal(new Size(800, 1000), form.pageImage.Size);
                // Ctrl+Minus zooms out on page 2: 800x1000 becomes 600x750, three quarters of the
                // size.
                Press(form, Keys.Control | Keys.Subtract);
                Assert.Equal(new Size(600, 750), form.pageImage.Size);
                // Ctrl+PageDown on the last page leaves curPage at 2, and Ctrl+PageUp then goes
                // back to 1.
                Press(form, Keys.Control | Keys.PageDown);
                Assert.Equal(2, form.curPage);
                Press(form, Keys.Control | Keys.PageUp);
                Assert.Equal(1, form.curPage);
                // The log window is opened with a null sender. By then the log must record the
                // opened job together with its page count.
                form.LogMenu_Click(null, EventArgs.Empty);
                List<string> log = new List<string>();
                LogData.ExportAllLogToList(ref log);
                Assert.Contains(log, l => l.Contains("Opened job") && l.Contains("2 pages"));
            }
        }

        [Fact]
        public void EachMarkTypeIsAddedWithItsPageTextAndOverlapIsRefused()
        {
            using (MainDesignerForm form = OpenWindow())
            {
                PageObject page = form.CurrentPage;
                // The trigger goes onto the INVOICE word. The DataFieldNameForm script is
                // registered before the DataField add that opens that modal dialog, and it names
                // the field InvoiceNo.
                Assert.True(form.AddMarkOfType(MetaDataType.Trigger, InvoiceBox));
                Support.WhenDialogOpens<DataFieldNameForm>(dlg =>
                {
                    Support.Private<TextBox>(dlg, "FieldNametextBox").Text = "InvoiceNo";
                    Support.Private<Button>(dlg, "OKButton").PerformClick();
                });
                Assert.True(form.AddMarkOfType(MetaDataType.DataField, NumberBox));
                Assert.True(form.AddMarkOfType(MetaDataType.DocId, Rectangle.FromLTRB(400, 95, 500, 130)));
                Assert.True(form.AddMarkOfType(MetaDataType.OutFileName, Rectangle.FromLTRB(400, 200, 500, 235)));
                Assert.True(form.AddMarkOfType(MetaDataType.ImgField, Rectangle.FromLTRB(100, 400, 300, 500)));
                Assert.True(form.AddMarkOfType(MetaDataType.SigLine, Rectangle.FromLTRB(100, 880, 400, 920)));
                // This DocId box spans x 200-260 and y 120-210, which overlaps the trigger at x
                // 90-230, y 95-130, so AddMarkOfType refuses it.
                Assert.False(form.AddMarkOfType(MetaDataType.DocId, Rectangle.FromLTRB(200, 120, 260, 210)));

                // Five marks: Trigger, DataField, DocId, OutFileName and ImgField. The SigLine is
                // kept as a line, not as a mark.
                Assert.Equal(5, Marks(page).Count);
                HLineMark line = Assert.Single(Lines(page));
                // The line's ends sit 20 inside the box's left and right edges, at its vertical
                // middle: the box 100-400 by 880-920 gives (120, 900) and (380, 900).
                Assert.Equal(new Point(120, 900), line.getLineCoardsLeft(100));
                Assert.Equal(new Point(380, 900), line.getLineCoardsRight(100));
                Assert.Equal(Rectangle.FromLTRB(100, 880, 400, 920), line.GetRect(100));
                // The page word inside NumberBox is 4711. Selecting near it makes the data field
                // current, so the name entered in the dialog can be read back.
                Assert.Equal("4711", page.GetMarkText(MetaDataType.DataField, NumberBox.Left, NumberBox.Top, NumberBox.Right, NumberBox.Bottom));
                Assert.True(page.findClosestToCoards(250, 210));
                Assert.Equal("InvoiceNo", page.GetCurrMarkFieldText());
                List<string> names = new List<string>();
                // The OutFileName box covers no page word. Its single list entry equals what
                // OutNameEntry builds from an empty string and 1.
                form.outFileNamePtrn.GetFinalStringList(names);
                Assert.Equal(new[] { MainDesignerForm.OutNameEntry("", 1) }, names);

                // Selecting inside the ImgField box and deleting it leaves four marks.
                Assert.True(page.findClosestToCoards(300, 450));
                form.DeleteSelection();
                Assert.Equal(4, Marks(page).Count);
            }
        }

        [Fact]
        public void MovesAndResizesCommitWhenLegalAndSnapBackOtherwise()
        {
            using (MainDesignerForm form = OpenWindow())
            {
                PageObject page = form.CurrentPage;
                // A DocId below the trigger, the trigger on INVOICE and a signature line near the
                // page bottom are the obstacles that the moves below run into.
                form.AddMarkOfType(MetaDataType.DocId, Rectangle.FromLTRB(90, 300, 230, 340));
                form.AddMarkOfType(MetaDataType.Trigger, InvoiceBox);
                form.AddMarkOfType(MetaDataType.SigLine, Rectangle.FromLTRB(100, 880, 400, 920));

                Assert.True(page.findClosestToCoards(100, 310));
                // The drag is applied to this copy of the current mark. CommitMarkMove returns
                // whether the page accepts it, and on refusal the page keeps the old box.
                AreaMark moving = new AreaMark();
                page.GetCurrMark(moving);
                moving.setStartMovePoint(100, 310);
                // Dragging by (0, -210) would put the box at 90,90-230,130, on top of the trigger.
                // The commit fails, and the page box stays at 90,300-230,340.
                moving.setMovePoint(100, 100);
                Assert.False(form.CommitMarkMove(page, moving));
                Assert.Contains(Marks(page), m => m.AreaType == MetaDataType.DocId && m.GetRect(100) == Rectangle.FromLTRB(90, 300, 230, 340));

                // The copy keeps the refused offset, so a further drag by (150, 110) takes it from
                // 90,90-230,130 to 240,200-380,240, over 4711 and clear of the other marks.
                moving.setStartMovePoint(100, 100);
                moving.setMovePoint(250, 210);
                Assert.True(form.CommitMarkMove(page, moving));
                Assert.Equal("4711", page.GetMarkText(MetaDataType.DocId, 240, 200, 380, 240));

                Assert.True(page.findClosestToCoards(375, 235));
                page.GetCurrMark(moving);
                // A diagonal resize from near the bottom-right corner by (22, 22) moves the right
                // and bottom edges from 380, 240 to 402, 262.
                moving.setStartMovePoint(378, 238);
                moving.setDiagonalResizeMove(400, 260);
                Assert.True(form.CommitMarkMove(page, moving));
                Assert.Contains(Marks(page), m => m.GetRect(100) == Rectangle.FromLTRB(240, 200, 402, 262));

                Assert.True(page.findClosestToCoards(200, 900));
                HLineMark line = new HLineMark();
                page.GetCurrLine(line);
                line.setStartMovePoint(200, 900);
                // The signature line moves down 50, so its left end goes from (120, 900) to (120,
                // 950).
                line.setMovePoint(200, 950);
                Assert.True(form.CommitLineMove(page, line));
                Assert.Equal(new Point(120, 950), Assert.Single(Lines(page)).getLineCoardsLeft(100));

                // A mark moved across the signature line, and the line moved across a mark, snap back.
                line.setStartMovePoint(200, 950);
                // Moving the line up by 720 would put it on the resized mark at 240,200-402,262.
                // The commit is refused, the line stays at 950, and the status bar reports the
                // refusal.
                line.setMovePoint(200, 230);
                Assert.False(form.CommitLineMove(page, line));
                Assert.Equal(new Point(120, 950), Assert.Single(Lines(page)).getLineCoardsLeft(100));
                Assert.StartsWith("Illegal move", Support.Private<ToolStripStatusLabel>(form, "statusLabel").Text);
                Assert.True(page.findClosestToCoards(300, 230));
                page.GetCurrMark(moving);
                moving.setStartMovePoint(300, 230);
                // The reverse case: moving the mark down 720 would land it on the line at 930-970,
                // so the mark keeps its rectangle.
                moving.setMovePoint(300, 950);
                Assert.False(form.CommitMarkMove(page, moving));
                Assert.Contains(Marks(page), m => m.GetRect(100) == Rectangle.FromLTRB(240, 200, 402, 262));
                Assert.StartsWith("Illegal move", Support.Private<ToolStripStatusLabel>(form, "statusLabel").Text);

                // An edge dragged past the opposite one stops just short of it; a diagonal resize whose
                // horizontal step is refused applies its vertical step once.
                Assert.True(page.findClosestToCoards(300, 230));
                page.GetCurrMark(moving);
                moving.setStartMovePoint(300, 262);
                moving.setVerticalResizeMove(300, 100);
                moving.setHorizontalResizeMove(100, 100);
                // Dragging the bottom edge up to 100 and the right edge left to 100 stops each
                // edge one unit past the opposite one, which leaves a 240-241 by 200-201 box in
                // the copy.
                Assert.Equal(Rectangle.FromLTRB(240, 200, 241, 201), moving.GetRect(100));
                Assert.True(page.findClosestToCoards(200, 950));
                page.GetCurrLine(line);
                line.setStartMovePoint(250, 970);
                line.setVerticalResizeMove(250, 900);
                line.setStartMovePoint(400, 931);
                line.setDiagonalResizeMove(150, 941);
                line.setDiagonalResizeMove(150, 951);
                // The line's box is 930-970. Its bottom, dragged up to 900, ends at 931. Each
                // diagonal step then adds its 10 to the bottom only (931, 941, 951), while the
                // right end stays at 400.
                Assert.Equal(Rectangle.FromLTRB(100, 930, 400, 951), line.GetRect(100));
            }
        }

        [Fact]
        public void PropertiesAttachAndDetachTriggersAndSetTheSignatureType()
        {
            using (MainDesignerForm form = OpenWindow())
            {
                PageObject page = form.CurrentPage;
                form.AddMarkOfType(MetaDataType.Trigger, InvoiceBox);
                form.AddMarkOfType(MetaDataType.SigLine, Rectangle.FromLTRB(100, 880, 400, 920));

                Assert.True(page.findClosestToCoards(200, 900));
                // TrigsComboBox index 1 picks the INVOICE trigger, and index 0 is used below to
                // detach. The global check box and "Mandatory" also apply to the selected
                // signature line.
                Support.WhenDialogOpens<ProperTiesForm>(dlg =>
                {
                    Support.Private<ComboBox>(dlg, "TrigsComboBox").SelectedIndex = 1;
                    Support.Private<CheckBox>(dlg, "checkIsTrigGlpl").Checked = true;
                    Support.Private<ComboBox>(dlg, "SigBoxCmboBox").Text = "Mandatory";
                    Support.Private<Button>(dlg, "OKbutton").PerformClick();
                });
                // PropertiesMenu_Click opens ProperTiesForm for the item that findClosestToCoards
                // made current. The item is selected again before each check.
                form.PropertiesMenu_Click(null, EventArgs.Empty);
                Assert.True(page.findClosestToCoards(200, 900));
                Assert.Equal("INVOICE", page.GetCurrMarkAttachedTrigText());
                Assert.True(page.IsCurrMarkAttachedToTrigGlpl());
                Assert.Equal(SigBoxType.Mandatory, Assert.Single(Lines(page)).SigBoxType);

                Support.WhenDialogOpens<ProperTiesForm>(dlg =>
                {
                    Support.Private<ComboBox>(dlg, "TrigsComboBox").SelectedIndex = 0;
                    Support.Private<Button>(dlg, "OKbutton").PerformClick();
                });
                // Index 0 detaches the line from its trigger. The signature type, left alone in
                // the dialog, stays Mandatory.
                form.PropertiesMenu_Click(null, EventArgs.Empty);
                Assert.True(page.findClosestToCoards(200, 900));
                Assert.False(page.IsCurrMarkAttachedToTrig());
                Assert.Equal(SigBoxType.Mandatory, Assert.Single(Lines(page)).SigBoxType);

                // Cancel after Apply keeps what was applied, not what was edited since.
                Support.WhenDialogOpens<DataFieldNameForm>(dlg =>
                {
                    Support.Private<TextBox>(dlg, "FieldNametextBox").Text = "Number";
                    Support.Private<Button>(dlg, "OKButton").PerformClick();
                });
                // The data field is named Number when it is added, and the dialog below renames it
                // Amount.
                form.AddMarkOfType(MetaDataType.DataField, NumberBox);
                Assert.True(page.findClosestToCoards(250, 210));
                Support.WhenDialogOpens<ProperTiesForm>(dlg =>
                {
                    Support.Private<ComboBox>(dlg, "TrigsComboBox").SelectedIndex = 1;
                    Support.Private<CheckBox>(dlg, "checkIsTrigGlpl").Checked = true;
                    Support.Private<TextBox>(dlg, "FieldNameTextBox").Text = "Amount";
                    Support.Invoke(dlg, "ApplyButton_Click");
                    Support.Private<CheckBox>(dlg, "checkIsTrigGlpl").Checked = false;
                    Support.Private<ComboBox>(dlg, "TrigsComboBox").SelectedIndex = 0;
                    Support.Private<TextBox>(dlg, "FieldNameTextBox").Text = "Other";
                    Support.Private<Button>(dlg, "Cancelbutton").PerformClick();
                });
                form.PropertiesMenu_Click(null, EventArgs.Empty);
                Assert.True(page.findClosestToCoards(250, 210));
                Assert.Equal("INVOICE", page.GetCurrMarkAttachedTrigText());
                Assert.True(page.IsCurrMarkAttachedToTrigGlpl());
                Assert.Equal("Amount", page.GetCurrMarkFieldText());
            }
        }

        [Fact]
        public void DocIdIsAttachedToATriggerAndBoxesAreReordered()
        {
            using (MainDesignerForm form = OpenWindow())
            {
                PageObject page = form.CurrentPage;
                form.AddMarkOfType(MetaDataType.Trigger, InvoiceBox);
                form.AddMarkOfType(MetaDataType.DocId, NumberBox);
                form.AddMarkOfType(MetaDataType.SigLine, Rectangle.FromLTRB(100, 880, 400, 920));
                form.AddMarkOfType(MetaDataType.SigLine, Rectangle.FromLTRB(100, 600, 400, 640));

                Assert.True(page.findClosestToCoards(250, 210));
                Support.WhenDialogOpens<IdTrigsForm>(dlg =>
                {
                    // Index 0 in IdTrigsForm is the page's only trigger, INVOICE. Confirm_Click
                    // attaches the current DocId to it.
                    Support.Private<ListBox>(dlg, "listBoxTrigs").SelectedIndex = 0;
                    Support.Invoke(dlg, "Confirm_Click");
                });
                form.IdTrigMenu_Click(null, EventArgs.Empty);
                Assert.True(page.findClosestToCoards(250, 210));
                Assert.Equal("INVOICE", page.GetCurrMarkAttachedTrigText());

                Support.WhenDialogOpens<LinesOrderForm>(dlg =>
                {
                    Support.Private<ListBox>(dlg, "listBox1").SelectedIndex = 1;
                    // Moving the second line up and then cancelling leaves the page order as
                    // added: 900, then 620.
                    Support.Invoke(dlg, "UpListBoxButton_Click");
                    Support.Invoke(dlg, "Cancelbtn_Click");
                });
                form.LinesOrderMenu_Click(null, EventArgs.Empty);
                Assert.Equal(new[] { 900, 620 }, Lines(page).ConvertAll(l => l.getLineCoardsLeft(100).Y).ToArray());
                Support.WhenDialogOpens<LinesOrderForm>(dlg =>
                {
                    Support.Private<ListBox>(dlg, "listBox1").SelectedIndex = 1;
                    Support.Invoke(dlg, "UpListBoxButton_Click");
                    // The same move confirmed with OK swaps the two lines, so the 620 line comes
                    // first.
                    Support.Invoke(dlg, "OKButton1_Click");
                });
                form.LinesOrderMenu_Click(null, EventArgs.Empty);
                Assert.Equal(new[] { 620, 900 }, Lines(page).ConvertAll(l => l.getLineCoardsLeft(100).Y).ToArray());
            }
        }

        [Fact]
        public void DeletingAnIdKeepsLaterDocumentWideLinks()
        {
            using (MainDesignerForm form = OpenWindow())
            {
                PageObject page = form.CurrentPage;
                form.AddMarkOfType(MetaDataType.Trigger, InvoiceBox);
                form.AddMarkOfType(MetaDataType.DocId, NumberBox);
                form.AddMarkOfType(MetaDataType.SigLine, Rectangle.FromLTRB(100, 880, 400, 920));
                Assert.True(page.findClosestToCoards(200, 900));
                // Passing true attaches the signature line to INVOICE document-wide. The DocId is
                // deleted next, and the line's link must survive.
                Assert.True(page.AttachCurrLineToTrig(InvoiceBox.Left, InvoiceBox.Top, InvoiceBox.Right, InvoiceBox.Bottom, true));

                Assert.True(page.findClosestToCoards(250, 210));
                form.DeleteSelection();
                Assert.True(page.findClosestToCoards(200, 900));
                Assert.True(page.IsCurrMarkAttachedToTrigGlpl());
                StringWriter text = new StringWriter();
                System.Xml.XmlTextWriter xml = new System.Xml.XmlTextWriter(text);
                // The enclosing element gives the exported trigger data a single root, and the
                // export must name INVOICE as the trigger word.
                xml.WriteStartElement("GlopalTrigsData");
                page.ExportPageGlplTrigToXML(ref xml, form.txtFileHandle);
                xml.WriteEndElement();
                Assert.Contains("<TrigWord>INVOICE</TrigWord>", text.ToString());

                // A focused trigger takes no trigger, and once deleted it is no longer the one edited.
                form.AddMarkOfType(MetaDataType.Trigger, NumberBox);
                Assert.True(page.findClosestToCoards(250, 210));
                Assert.False(page.AttachCurrMarkToTrig(InvoiceBox.Left, InvoiceBox.Top, InvoiceBox.Right, InvoiceBox.Bottom, false));
                form.DeleteSelection();
                // After the delete, SetCurrMarkText must not reach the INVOICE trigger, whose text
                // still reads INVOICE when selected near (100, 100).
                page.SetCurrMarkText("edited");
                Assert.True(page.findClosestToCoards(100, 100));
                Assert.Equal("INVOICE", page.GetCurrMarkText());
            }
        }

        [Fact]
        public void OutputNameKeyValueRuleNeedsTheDelimiterBetweenKeyAndValue()
        {
            // In INV_ID_777_A.tif, the key ID sits at offsets 4-5, the delimiter at 6 and 777 at
            // 7-9.
            OutFileNamePtrn rules = new OutFileNamePtrn("INV_ID_777_A.tif");
            string err = null;
            Assert.True(rules.InFileNameSetDelim("_", ref err));
            // Value offset 6 leaves no delimiter between key and value, and offset 8 with 77
            // leaves "_7" between them. Both are refused, while offset 7 with 777 is accepted.
            Assert.False(rules.AddKeyValuePair(4, "ID", 6, "777", ref err));
            Assert.False(rules.AddKeyValuePair(4, "ID", 8, "77", ref err));
            Assert.True(rules.AddKeyValuePair(4, "ID", 7, "777", ref err));
            // Once the key/value rule exists, both a word rule on 777 at offset 7 and a change of
            // delimiter to "-" are refused.
            Assert.False(rules.AddOffstWordPair(7, "777", ref err));
            Assert.False(rules.InFileNameSetDelim("-", ref err));
            List<string> list = new List<string>();
            rules.GetFinalStringList(list);
            string key = null, value = null, keyOfst = null, valueOfst = null;
            // The single rule parses back into key, value and both offsets, with the offsets as
            // strings.
            Assert.True(rules.ParseKeyValueDetails(Assert.Single(list), ref key, ref value, ref keyOfst, ref valueOfst));
            Assert.Equal(new[] { "ID", "777", "4", "7" }, new[] { key, value, keyOfst, valueOfst });
        }
    }
}
