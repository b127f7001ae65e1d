/*
 * Saves and reopens the designer's work as workspace XML and exports workspaces as runtime
 * templates plus an index entry. Saving copies the job's files beside the workspace and writes the
 * naming rules and each page's marks. Opening reloads that job and replays every rule and mark
 * through the same PageObject and naming calls the user's work goes through. Export opens each
 * chosen workspace in turn, which replaces the window's job, and then writes from that shared
 * state. Many PageObject calls act on a selected current mark, so the code selects by area before
 * such calls and resets the selection afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using SWD_GUI.Properties;

namespace SWD_GUI
{
    // Workspaces and template export.
    public partial class MainDesignerForm
    {
        /// <summary>
        /// Loading replaces the window's current job and all unsaved marks.
        /// </summary>
        private void OpenWorkspaceMenu_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Workspace (*.vpw)|*.vpw";
            dlg.InitialDirectory = WinDLL.SwdWorkingFolder;
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            OpenWorkspace(dlg.FileName);
        }

        private void SaveWorkspaceMenu_Click(object sender, EventArgs e)
        {
            // A workspace needs a job's files to copy beside it, so nothing is offered before
            // OpenJob has run.
            if (txtFileHandle == null)
            {
                SetStatus("Open a job first.");
                return;
            }
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Workspace (*.vpw)|*.vpw";
            dlg.DefaultExt = "vpw";
            dlg.InitialDirectory = WinDLL.SwdWorkingFolder;
            // The last workspace's name, or the job's name before any was saved ("None").
            dlg.FileName = (Settings.Default.WorkSpaceName != "None") ? Settings.Default.WorkSpaceName : Path.GetFileNameWithoutExtension(txtFileHandle.DocName);
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            // The name and folder are remembered so the next save proposes them.
            Settings.Default.WorkSpaceName = Path.GetFileNameWithoutExtension(dlg.FileName);
            Settings.Default.WorkSpaceDirPath = Path.GetDirectoryName(dlg.FileName);
            Settings.Default.Save();
            SaveWorkspace(dlg.FileName);
        }

        private void ChangeWorkingFolderMenu_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.SelectedPath = WinDLL.SwdWorkingFolder;
            if (dlg.ShowDialog(this) != DialogResult.OK)
                return;
            // Logs and shows the folder WinDLL reports after the change, not the path that was
            // picked.
            WinDLL.ChangeWorkingFolder(dlg.SelectedPath);
            LogData.addToLog(LogLevel.INFO, String.Format("Working folder {0}", WinDLL.SwdWorkingFolder));
            SetStatus("Working folder: " + WinDLL.SwdWorkingFolder);
        }

        private void ExportTemplatesMenu_Click(object sender, EventArgs e)
        {
            // Workspaces already listed in the index are not offered again.
            List<string> usedTemplts = new List<string>();
            string indexPath = Path.Combine(WinDLL.VpsTempltsFldr, "IndexTemplats.xml");
            if (File.Exists(indexPath))
            {
                XmlDocument indexDoc = new XmlDocument();
                indexDoc.Load(indexPath);
                // Each index entry's XMLFileName names a template file; these names go to the
                // dialog.
                foreach (XmlNode tmpltNode in indexDoc.SelectNodes("/TemPlateIndexFile/FileTypeIndex"))
                    usedTemplts.Add(tmpltNode.Attributes["XMLFileName"].Value);
            }
            ExportTemplatesForm dlg = new ExportTemplatesForm(WinDLL.SwdWorkingFolder, usedTemplts);
            dlg.ShowDialog(this);
            List<string> tmpltList = new List<string>();
            dlg.GetTemplatesList(ref tmpltList);
            // The columns are created here before the dialog fills the table. Enabled is typed
            // object, so Equals(true) holds only for a boxed true; false or DBNull cells export as
            // disabled.
            DataTable tmpltTable = new DataTable();
            tmpltTable.Columns.Add("Name", typeof(string));
            tmpltTable.Columns.Add("Enabled", typeof(object));
            dlg.GetTemplatesDataTable(ref tmpltTable);
            // Both lists are read out before the dialog is disposed.
            dlg.Dispose();
            // Under Mono the closed dialog's grid keeps the keyboard; the window takes it back, so that
            // its shortcut keys work again.
            Focus();
            // Both lists follow the grid's rows, so the same index gives a workspace and its tick.
            for (int i = 0; i < tmpltList.Count; i++)
                ExportTemplate(tmpltList[i], tmpltTable.Rows[i]["Enabled"].Equals(true));
            // Each export loads its workspace into this window, so the last workspace exported
            // stays open afterwards; the status only changes when at least one was chosen.
            if (tmpltList.Count > 0)
                SetStatus(String.Format("{0} template(s) exported to {1}", tmpltList.Count, WinDLL.VpsTempltsFldr));
        }

        #region Workspace
        /// <summary>
        /// Writes the design as a workspace: the job's files are copied beside it (the workspace
        /// names the copied job ini), then the output-name rules, the file-name identification and
        /// each page's areas and signature boxes.
        /// </summary>
        internal void SaveWorkspace(string vpwPath)
        {
            // A full path, so GetDirectoryName gives a folder even for a bare file name.
            vpwPath = Path.GetFullPath(vpwPath);
            // The files are copied first, so the JobIni name written below refers to the copy in
            // the workspace's folder.
            txtFileHandle.MoveFileToFolder(Path.GetDirectoryName(vpwPath), false);

            XmlTextWriter xmlWriter = new XmlTextWriter(vpwPath, null);
            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("SWDWorkSpace");
            // Only the file name is stored, and OpenWorkspace looks for it next to the .vpw, so a
            // workspace and its copied job files have to be moved together.
            xmlWriter.WriteElementString("JobIni", Path.GetFileName(txtFileHandle.IniFilePath));

            // One list is reused to hold each list before it is written out.
            List<string> items = new List<string>();
            xmlWriter.WriteStartElement("OutPutName");
            xmlWriter.WriteElementString("OutputDelim", outFileNamePtrn.OutputNameDelim);
            xmlWriter.WriteElementString("InputDelim", outFileNamePtrn.InputNameDelim);
            xmlWriter.WriteElementString("PrefixStr", outFileNamePtrn.OutputNamePrefix);
            xmlWriter.WriteElementString("SuffixStr", outFileNamePtrn.OutputNameSuffix);
            outFileNamePtrn.GetFinalStringList(items);
            WriteStringList(xmlWriter, "FinalStringList", items);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("InFileNameIdent");
            xmlWriter.WriteElementString("InputDelim", inFileNameIdent.InputNameDelim);
            inFileNameIdent.GetFinalStringList(items);
            WriteStringList(xmlWriter, "FinalStringList", items);
            inFileNameIdent.GetFieldsFinalStringList(items);
            WriteStringList(xmlWriter, "FieldFinalStringList", items);
            xmlWriter.WriteEndElement();

            foreach (PageObject page in pageObjects)
            {
                xmlWriter.WriteStartElement("Page");
                // PgNum is one-based; OpenWorkspace subtracts one to index pageObjects.
                xmlWriter.WriteAttributeString("PgNum", page.PageNum.ToString());
                page.ExportPageWrkSpcDataToXML(ref xmlWriter, txtFileHandle);
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            xmlWriter.Close();
            // Clears the selections left by the page writers and repaints.
            ClearSelections();
            LogData.addToLog(LogLevel.INFO, String.Format("Workspace saved: {0}", vpwPath));
            SetStatus("Workspace saved: " + vpwPath);
        }

        private static void WriteStringList(XmlTextWriter xmlWriter, string listName, List<string> items)
        {
            // An empty list still writes its element, and that element loads back as no items.
            xmlWriter.WriteStartElement(listName);
            foreach (string item in items)
                xmlWriter.WriteElementString("Item", item);
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Opens the workspace's job and restores every rule, mark, trigger link and signature box
        /// through the same members the user's work goes through, so the overlap rules apply.
        /// </summary>
        internal void OpenWorkspace(string vpwPath)
        {
            vpwPath = Path.GetFullPath(vpwPath);
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(vpwPath);
            XmlNode wrkSpcNode = xmlDoc.SelectSingleNode("/SWDWorkSpace");
            // OpenJob has to run first because it recreates pageObjects and both naming objects,
            // which the loaders below fill. The job ini is looked for in the workspace's own
            // folder.
            OpenJob(Path.Combine(Path.GetDirectoryName(vpwPath), wrkSpcNode.SelectSingleNode("./JobIni").InnerText));

            LoadOutPutName(wrkSpcNode.SelectSingleNode("./OutPutName"));
            LoadInFileNameIdent(wrkSpcNode.SelectSingleNode("./InFileNameIdent"));
            // A PgNum larger than the job's page count makes the list index throw.
            foreach (XmlNode pgNode in wrkSpcNode.SelectNodes("./Page"))
                LoadPageWorkspace(pageObjects[Convert.ToInt32(pgNode.Attributes["PgNum"].Value) - 1], pgNode);

            LogData.addToLog(LogLevel.INFO, String.Format("Workspace opened: {0}", vpwPath));
            // Returns to page 1 and repaints it with the restored marks.
            ShowPage(1);
            SetStatus("Workspace opened: " + vpwPath);
        }

        // The delimiters come first, because the key/value pairs are checked against them.
        private void LoadOutPutName(XmlNode outNameNode)
        {
            string errMsg = String.Empty;
            outFileNamePtrn.OutFileNameSetDelim(outNameNode.SelectSingleNode("./OutputDelim").InnerText, ref errMsg);
            outFileNamePtrn.InFileNameSetDelim(outNameNode.SelectSingleNode("./InputDelim").InnerText, ref errMsg);
            outFileNamePtrn.OutputNamePrefix = outNameNode.SelectSingleNode("./PrefixStr").InnerText;
            outFileNamePtrn.OutputNameSuffix = outNameNode.SelectSingleNode("./SuffixStr").InnerText;
            // Each entry is recognised by its form, tested in this order, and re-added through the
            // matching Add call. Convert.ToInt32 throws on an offset that is not a number.
            foreach (XmlNode itemNode in outNameNode.SelectNodes("./FinalStringList/Item"))
            {
                string item = itemNode.InnerText;
                string word = "", ofst = "", val = "", valOfst = "";
                bool added = true;
                if (outFileNamePtrn.IsWordOffsetPairStr(item))
                {
                    outFileNamePtrn.ParseWordOffsetString(item, ref word, ref ofst);
                    added = outFileNamePtrn.AddOffstWordPair(Convert.ToInt32(ofst), word, ref errMsg);
                }
                else if (outFileNamePtrn.IsKeyValuePairStr(item))
                {
                    outFileNamePtrn.ParseKeyValueDetails(item, ref word, ref val, ref ofst, ref valOfst);
                    added = outFileNamePtrn.AddKeyValuePair(Convert.ToInt32(ofst), word, Convert.ToInt32(valOfst), val, ref errMsg);
                }
                else if (outFileNamePtrn.IsTimeFormatStr(item))
                {
                    outFileNamePtrn.ParseTimeFormatStr(item, ref word);
                    // Time patterns are added without a result, so they are never reported as
                    // refused.
                    outFileNamePtrn.AddTimeFormatToList(word);
                }
                else
                    outFileNamePtrn.AddToFinalStringList(item);    // an output-name mark's entry
                if (!added)
                    LogData.addToLog(LogLevel.WARN, String.Format("Output name rule {0} refused: {1}", item, errMsg));
            }
        }

        private void LoadInFileNameIdent(XmlNode identNode)
        {
            string errMsg = String.Empty;
            inFileNameIdent.InFileNameSetDelim(identNode.SelectSingleNode("./InputDelim").InnerText, ref errMsg);
            foreach (XmlNode itemNode in identNode.SelectNodes("./FinalStringList/Item"))
            {
                string item = itemNode.InnerText;
                string word = "", ofst = "", val = "", valOfst = "";
                // Starts false, so an entry that is neither a word-offset nor a key/value form is
                // logged as refused and dropped.
                bool added = false;
                if (inFileNameIdent.IsWordOffsetPairStr(item))
                {
                    inFileNameIdent.ParseWordOffsetString(item, ref word, ref ofst);
                    added = inFileNameIdent.AddOffstWordPair(Convert.ToInt32(ofst), word, ref errMsg);
                }
                else if (inFileNameIdent.IsKeyValuePairStr(item))
                {
                    inFileNameIdent.ParseKeyValueDetails(item, ref word, ref val, ref ofst, ref valOfst);
                    added = inFileNameIdent.AddKeyValuePair(Convert.ToInt32(ofst), word, Convert.ToInt32(valOfst), val, ref errMsg);
                }
                if (!added)
                    LogData.addToLog(LogLevel.WARN, String.Format("File name identification rule {0} refused: {1}", item, errMsg));
            }
            // Data-field entries also carry a field name and go through the field variants of the
            // same parse and add calls.
            foreach (XmlNode itemNode in identNode.SelectNodes("./FieldFinalStringList/Item"))
            {
                string item = itemNode.InnerText;
                string word = "", ofst = "", val = "", valOfst = "", fieldName = "";
                bool added = false;
                if (inFileNameIdent.IsFieldWordOffsetPairStr(item))
                {
                    inFileNameIdent.ParseFieldWordOffsetString(item, ref word, ref ofst, ref fieldName);
                    added = inFileNameIdent.AddOffstWordPairDataField(Convert.ToInt32(ofst), word, fieldName, ref errMsg);
                }
                else if (inFileNameIdent.IsFieldKeyValuePairStr(item))
                {
                    inFileNameIdent.ParseFieldKeyValueDetails(item, ref word, ref val, ref ofst, ref valOfst, ref fieldName);
                    added = inFileNameIdent.AddFieldKeyValuePair(Convert.ToInt32(ofst), word, Convert.ToInt32(valOfst), val, fieldName, ref errMsg);
                }
                if (!added)
                    LogData.addToLog(LogLevel.WARN, String.Format("File name data field {0} refused: {1}", item, errMsg));
            }
        }

        // The rectangle of the four elements Xmin<suffix> .. Ymax<suffix>.
        private static Rectangle NodeRect(XmlNode node, string suffix)
        {
            // Example: Xmin 10, Ymin 20, Xmax 110, Ymax 60 gives a rectangle at (10, 20) that is
            // 100 wide and 40 high. With suffix Trig the same read takes XminTrig and the others.
            return Rectangle.FromLTRB(Convert.ToInt32(node.SelectSingleNode("./Xmin" + suffix).InnerText),
                Convert.ToInt32(node.SelectSingleNode("./Ymin" + suffix).InnerText),
                Convert.ToInt32(node.SelectSingleNode("./Xmax" + suffix).InnerText),
                Convert.ToInt32(node.SelectSingleNode("./Ymax" + suffix).InnerText));
        }

        private bool LoadMark(PageObject page, MetaDataType type, Rectangle r, string text)
        {
            AreaMark areaMark = new AreaMark(r.Left, r.Top, r.Right, r.Bottom, type);
            // Coordinate limits come from the TIFF's size and are set before the mark is added.
            areaMark.setLimXY(tiffHandle.getTiffWidth(), tiffHandle.getTiffHeight());
            // On refusal the page is unchanged; the caller then skips the mark's field data and
            // trigger link.
            if (page.AddMark(ref areaMark, text, type))
                return true;
            LogData.addToLog(LogLevel.WARN, String.Format("{0} on page {1} at ({2},{3},{4},{5}) refused: it overlaps another mark",
                type, page.PageNum, r.Left, r.Top, r.Right, r.Bottom));
            return false;
        }

        /// <summary>
        /// Triggers first, in their saved order, then the ids and signature boxes; the trigger links
        /// are made once everything is in place, as the user makes them.
        /// </summary>
        private void LoadPageWorkspace(PageObject page, XmlNode pgNode)
        {
            // Triggers go in first, so the links made at the end find them on the page.
            foreach (XmlNode trigNode in pgNode.SelectNodes("./Areas/Triggers/Trig"))
                LoadMark(page, MetaDataType.Trigger, NodeRect(trigNode, ""), trigNode.SelectSingleNode("./TrigWord").InnerText);

            // Each linked item is kept as a mark with the area the container knows it by.
            List<KeyValuePair<AreaMark, XmlNode>> links = new List<KeyValuePair<AreaMark, XmlNode>>();
            // Every child of Areas/Ids is loaded as a mark. Enum.Parse throws on an element name
            // that is not a MetaDataType.
            foreach (XmlNode idNode in pgNode.SelectSingleNode("./Areas/Ids").ChildNodes)
            {
                // The element names are the MetaDataType names.
                MetaDataType type = (MetaDataType)Enum.Parse(typeof(MetaDataType), idNode.Name);
                Rectangle r = NodeRect(idNode, "");
                string text = idNode.SelectSingleNode("./Text").InnerText;
                if (!LoadMark(page, type, r, text))
                    continue;
                XmlNode fieldNode = idNode.SelectSingleNode("./DataFieldWord");
                // The field name or image data is set on the mark that was just added, which is
                // found by its coordinates and carries its saved text.
                if (type == MetaDataType.DataField && fieldNode.InnerText != String.Empty)
                    page.SetCurrMarkDataFieldName(r.Left, r.Top, r.Right, r.Bottom, fieldNode.InnerText);
                else if (type == MetaDataType.ImgField && fieldNode.InnerText != String.Empty)
                    page.SetCurrMarkImgFieldData(r.Left, r.Top, r.Right, r.Bottom, fieldNode.InnerText, text);
                // SetCurrMarkNumericField acts on the current mark, so the mark is first selected
                // by its area and type.
                if (idNode.Attributes["IsNumeric"] != null)
                {
                    page.SetCurrMarkArea(r.Left, r.Top, r.Right, r.Bottom, type);
                    page.SetCurrMarkNumericField(Convert.ToBoolean(idNode.Attributes["IsNumeric"].Value));
                }
                // Only items saved with a TrigWord are linked, and only after all the marks and
                // boxes exist.
                if (idNode.SelectSingleNode("./TrigWord") != null)
                    links.Add(new KeyValuePair<AreaMark, XmlNode>(new AreaMark(r.Left, r.Top, r.Right, r.Bottom, type), idNode));
            }

            // A signature box's line comes from its rectangle, as when it is drawn.
            foreach (XmlNode lineNode in pgNode.SelectNodes("./SIG_WIZ_DATA/SignLine"))
            {
                Rectangle r = NodeRect(lineNode, "");
                AreaMark areaMark = new AreaMark(r.Left, r.Top, r.Right, r.Bottom, MetaDataType.SigLine);
                HLineMark line = SigLineOnRect(r);
                // The saved SigType text must be a SigBoxType name, or Enum.Parse throws.
                line.SigBoxType = (SigBoxType)Enum.Parse(typeof(SigBoxType), lineNode.SelectSingleNode("./SigType").InnerText);
                if (!page.AddSigLine(ref line, ref areaMark))
                    LogData.addToLog(LogLevel.WARN, String.Format("Signature box on page {0} at ({1},{2},{3},{4}) refused: it overlaps another one",
                        page.PageNum, r.Left, r.Top, r.Right, r.Bottom));
                else if (lineNode.SelectSingleNode("./TrigWord") != null)
                {
                    // The container knows a signature box by its line.
                    Point left = line.getLineCoardsLeft(100), right = line.getLineCoardsRight(100);
                    links.Add(new KeyValuePair<AreaMark, XmlNode>(new AreaMark(left.X, left.Y, right.X, right.Y, MetaDataType.SigLine), lineNode));
                }
            }

            // Each link selects its item by the area kept for it, then attaches it to the trigger
            // at the XminTrig to YmaxTrig rectangle. IsGlplTrig is passed on as saved, and a
            // failed attach is only logged.
            foreach (KeyValuePair<AreaMark, XmlNode> link in links)
            {
                int xMin = 0, yMin = 0, xMax = 0, yMax = 0;
                link.Key.GetRectCoards(100, ref xMin, ref yMin, ref xMax, ref yMax);
                page.SetCurrMarkArea(xMin, yMin, xMax, yMax, link.Key.AreaType);
                Rectangle t = NodeRect(link.Value, "Trig");
                if (!page.AttachCurrMarkToTrig(t.Left, t.Top, t.Right, t.Bottom, Convert.ToBoolean(link.Value.SelectSingleNode("./IsGlplTrig").InnerText)))
                    LogData.addToLog(LogLevel.WARN, String.Format("{0} on page {1} could not be attached to trigger {2}",
                        link.Key.AreaType, page.PageNum, link.Value.SelectSingleNode("./TrigWord").InnerText));
            }
            // Leaves the loaded page with nothing selected.
            page.ResetCurrntObjType();
        }

        // The fragment writers select items as they go, so no selection is left standing after them.
        private void ClearSelections()
        {
            // Every page's selection is reset, and the view is repainted so no thick selection
            // outline remains.
            foreach (PageObject page in pageObjects)
                page.ResetCurrntObjType();
            pageView.Invalidate();
        }
        #endregion

        #region Template export
        /// <summary>
        /// Loads the workspace and writes it as &lt;templates&gt;/&lt;name&gt;TmpltData.xml, the layout
        /// RunTimeFindTmplt and RunTimeDataManage read, and enters it in the templates index.
        /// </summary>
        internal void ExportTemplate(string vpwPath, bool enabled)
        {
            // Loads into this window and replaces the open job. Everything written below reads the
            // state this call leaves behind.
            OpenWorkspace(vpwPath);
            // Example: Invoice.vpw becomes InvoiceTmpltData.xml.
            string tmpltFileName = Path.GetFileNameWithoutExtension(vpwPath) + "TmpltData.xml";

            // A template file of the same name is overwritten.
            XmlTextWriter xmlWriter = new XmlTextWriter(Path.Combine(WinDLL.VpsTempltsFldr, tmpltFileName), null);
            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("SWDDataFormat");
            // Taken from the TIFF's width and height; a square page counts as Portrait.
            xmlWriter.WriteAttributeString("Orientation", tiffHandle.getTiffWidth() > tiffHandle.getTiffHeight() ? "Landscape" : "Portrait");

            // GlopalTrigsData tells RunTimeDataManage there are document-wide lines, so it is written
            // only when it holds a GlplTrig.
            StringWriter glplText = new StringWriter();
            // Written to a string first, so it can be dropped when empty before it reaches the
            // template.
            XmlTextWriter glplWriter = new XmlTextWriter(glplText);
            glplWriter.WriteStartElement("GlopalTrigsData");
            foreach (PageObject page in pageObjects)
                page.ExportPageGlplTrigToXML(ref glplWriter, txtFileHandle);
            glplWriter.WriteEndElement();
            XmlDocument glplDoc = new XmlDocument();
            // Parsed back only to test whether any page wrote a child.
            glplDoc.LoadXml(glplText.ToString());
            if (glplDoc.DocumentElement.HasChildNodes)
                glplDoc.DocumentElement.WriteTo(xmlWriter);

            // Document order: global triggers, output-name rules, file-name data fields, then one
            // Page element per page.
            ExportOutPutName(xmlWriter);
            ExportInPutNameDataField(xmlWriter);

            foreach (PageObject page in pageObjects)
            {
                xmlWriter.WriteStartElement("Page");
                xmlWriter.WriteAttributeString("PgNum", page.PageNum.ToString());
                // Each page writes its signature boxes, data fields and image fields under its
                // one-based PgNum.
                page.ExportPageSigLinesToXML(ref xmlWriter, txtFileHandle);
                page.ExportPageDataFieldsToXML(ref xmlWriter, txtFileHandle);
                page.ExportImgFieldsToXML(ref xmlWriter, txtFileHandle);
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            xmlWriter.Close();

            // The index entry is made only after the template file is closed.
            AddToTemplatesIndex(tmpltFileName, enabled);
            ClearSelections();
            LogData.addToLog(LogLevel.INFO, String.Format("Template {0} exported from {1}, enabled {2}", tmpltFileName, vpwPath, enabled));
        }

        /// <summary>
        /// The output-name rules in list order: file-name words and key/value pairs, time patterns,
        /// and the output-name marks' words, relative to their trigger when they have one.
        /// </summary>
        private void ExportOutPutName(XmlTextWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("OutPutName");
            xmlWriter.WriteElementString("OutputDelim", outFileNamePtrn.OutputNameDelim);
            xmlWriter.WriteElementString("InputDelim", outFileNamePtrn.InputNameDelim);
            xmlWriter.WriteElementString("PrefixStr", outFileNamePtrn.OutputNamePrefix);
            xmlWriter.WriteElementString("SuffixStr", outFileNamePtrn.OutputNameSuffix);

            List<string> items = new List<string>();
            outFileNamePtrn.GetFinalStringList(items);
            // Marks already written are kept here, so several entries with the same text each take
            // a different mark, in page order and then mark order.
            List<AreaMark> usedMarks = new List<AreaMark>();
            foreach (string item in items)
            {
                string word = "", ofst = "", val = "", valOfst = "";
                if (outFileNamePtrn.IsWordOffsetPairStr(item))
                {
                    // Only the offset and the word's length are written, not the word: a 4-letter
                    // word at offset 3 gives BeginOfst 3 and WordLen 4.
                    outFileNamePtrn.ParseWordOffsetString(item, ref word, ref ofst);
                    xmlWriter.WriteStartElement("InPutFileName");
                    xmlWriter.WriteAttributeString("Type", "WordOfstPair");
                    xmlWriter.WriteElementString("BeginOfst", ofst);
                    xmlWriter.WriteElementString("WordLen", word.Length.ToString());
                    xmlWriter.WriteEndElement();
                }
                else if (outFileNamePtrn.IsKeyValuePairStr(item))
                {
                    // Only the key and the value's length are written; neither offset is.
                    outFileNamePtrn.ParseKeyValueDetails(item, ref word, ref val, ref ofst, ref valOfst);
                    xmlWriter.WriteStartElement("InPutFileName");
                    xmlWriter.WriteAttributeString("Type", "KeyValPair");
                    xmlWriter.WriteElementString("Key", word);
                    xmlWriter.WriteElementString("ValueWordLen", val.Length.ToString());
                    xmlWriter.WriteEndElement();
                }
                else if (outFileNamePtrn.IsTimeFormatStr(item))
                {
                    outFileNamePtrn.ParseTimeFormatStr(item, ref word);
                    xmlWriter.WriteElementString("OutPutTimePattern", word);
                }
                else if (!ExportOutNameDocWord(xmlWriter, item, usedMarks))
                    LogData.addToLog(LogLevel.WARN, String.Format("Output name entry {0} has no output-name mark; not exported", item));
            }
            xmlWriter.WriteEndElement();
        }

        // Writes the InDocWord of the first output-name mark not yet written whose list entry is item.
        private bool ExportOutNameDocWord(XmlTextWriter xmlWriter, string item, List<AreaMark> usedMarks)
        {
            // Pages are scanned in order, and within a page the marks come in the order the page
            // lists them.
            foreach (PageObject page in pageObjects)
            {
                IEnumerator<AreaMark> marks = page.GetMarksEnumarator();
                while (marks.MoveNext())
                {
                    AreaMark mark = marks.Current;
                    int xMin = 0, yMin = 0, xMax = 0, yMax = 0;
                    mark.GetRectCoards(100, ref xMin, ref yMin, ref xMax, ref yMax);
                    // A mark matches when the entry OutNameEntry builds from its text and page
                    // number equals item.
                    if (mark.AreaType != MetaDataType.OutFileName || usedMarks.Contains(mark) ||
                        OutNameEntry(page.GetMarkText(MetaDataType.OutFileName, xMin, yMin, xMax, yMax), page.PageNum) != item)
                        continue;
                    usedMarks.Add(mark);
                    // Selects the mark so that the trigger queries below apply to it.
                    page.SetCurrMarkArea(xMin, yMin, xMax, yMax, MetaDataType.OutFileName);
                    xmlWriter.WriteStartElement("InDocWord");
                    if (page.IsCurrMarkAttachedToTrig())
                    {
                        int xMinT = 0, yMinT = 0, xMaxT = 0, yMaxT = 0;
                        int xMinPage = 0, yMinPage = 0;
                        page.GetCurrMarkAttachedTrigCoards(ref xMinT, ref yMinT, ref xMaxT, ref yMaxT);
                        // Offsets from where the trigger word stands on the page, as the fragment writers measure them.
                        txtFileHandle.searchTextCoards(page.PageNum, xMinT, yMinT, xMaxT, yMaxT, ref xMinPage, ref yMinPage);
                        xmlWriter.WriteAttributeString("Type", "OfstTrig");
                        xmlWriter.WriteAttributeString("IsNumeric", mark.IsNumeric.ToString());
                        xmlWriter.WriteElementString("PgNum", page.PageNum.ToString());
                        xmlWriter.WriteElementString("TrigWord", page.GetCurrMarkAttachedTrigText());
                        // Example: a mark at (500, 300)-(700, 340) whose trigger word stands at
                        // (450, 290) on the page is written as (50, 10)-(250, 50).
                        xMin -= xMinPage;
                        yMin -= yMinPage;
                        xMax -= xMinPage;
                        yMax -= yMinPage;
                    }
                    else
                    {
                        // Without a trigger the coordinates stay page-absolute at zoom 100.
                        xmlWriter.WriteAttributeString("Type", "OfstDoc");
                        xmlWriter.WriteAttributeString("IsNumeric", mark.IsNumeric.ToString());
                        xmlWriter.WriteElementString("PgNum", page.PageNum.ToString());
                    }
                    xmlWriter.WriteElementString("Xmin", xMin.ToString());
                    xmlWriter.WriteElementString("Ymin", yMin.ToString());
                    xmlWriter.WriteElementString("Xmax", xMax.ToString());
                    xmlWriter.WriteElementString("Ymax", yMax.ToString());
                    xmlWriter.WriteEndElement();
                    // Clears the selection made above before returning.
                    page.ResetCurrntObjType();
                    return true;
                }
            }
            // No unused output-name mark gives this entry, and the caller logs a warning.
            return false;
        }

        // The data fields taken from the input file name.
        private void ExportInPutNameDataField(XmlTextWriter xmlWriter)
        {
            xmlWriter.WriteStartElement("InPutNameDataField");
            xmlWriter.WriteElementString("InputDelim", inFileNameIdent.InputNameDelim);
            List<string> items = new List<string>();
            inFileNameIdent.GetFieldsFinalStringList(items);
            foreach (string item in items)
            {
                string word = "", ofst = "", val = "", fieldName = "";
                // Entries of neither field form are skipped without a warning.
                if (inFileNameIdent.IsFieldWordOffsetPairStr(item))
                {
                    inFileNameIdent.ParseFieldWordOffsetString(item, ref word, ref ofst, ref fieldName);
                    xmlWriter.WriteStartElement("WordData");
                    xmlWriter.WriteAttributeString("Type", "WordOfstPair");
                    xmlWriter.WriteElementString("BeginOfst", ofst);
                    xmlWriter.WriteElementString("WordLen", word.Length.ToString());
                    xmlWriter.WriteElementString("DataFieldName", fieldName);
                    xmlWriter.WriteEndElement();
                }
                else if (inFileNameIdent.IsFieldKeyValuePairStr(item))
                {
                    // The short parse without offsets is used here; only the key, the value's
                    // length and the field name are written.
                    inFileNameIdent.ParseFieldKeyValueString(item, ref word, ref val, ref fieldName);
                    xmlWriter.WriteStartElement("WordData");
                    xmlWriter.WriteAttributeString("Type", "KeyValPair");
                    xmlWriter.WriteElementString("Key", word);
                    xmlWriter.WriteElementString("ValueWordLen", val.Length.ToString());
                    xmlWriter.WriteElementString("DataFieldName", fieldName);
                    xmlWriter.WriteEndElement();
                }
            }
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Enters the template in &lt;templates&gt;/IndexTemplats.xml (made when missing), replacing an
        /// entry of the same template. The entry's first child holds the identification: the file
        /// name rules and the document ids of every page.
        /// </summary>
        private void AddToTemplatesIndex(string tmpltFileName, bool enabled)
        {
            string indexPath = Path.Combine(WinDLL.VpsTempltsFldr, "IndexTemplats.xml");
            XmlDocument indexDoc = new XmlDocument();
            if (File.Exists(indexPath))
                indexDoc.Load(indexPath);
            else
                indexDoc.LoadXml("<TemPlateIndexFile><XmlFileVer v=\"1.0\" /></TemPlateIndexFile>");

            StringWriter entryText = new StringWriter();
            // The entry is written as text and later parsed into a fragment that belongs to
            // indexDoc, which is what lets it be inserted into that document.
            XmlTextWriter xmlWriter = new XmlTextWriter(entryText);
            xmlWriter.WriteStartElement("FileTypeIndex");
            xmlWriter.WriteAttributeString("Enabled", enabled ? "True" : "False");
            xmlWriter.WriteAttributeString("XMLFileName", tmpltFileName);
            xmlWriter.WriteStartElement("TemplateId");

            xmlWriter.WriteStartElement("Id");
            xmlWriter.WriteAttributeString("IdType", "FileName");
            xmlWriter.WriteElementString("Delim", inFileNameIdent.InputNameDelim);
            List<string> items = new List<string>();
            inFileNameIdent.GetFinalStringList(items);
            foreach (string item in items)
            {
                string word = "", ofst = "", val = "", valOfst = "";
                // For a word-offset rule the word itself is also written as KeyWord; for a
                // key/value rule KeyWord holds the value, not the key.
                if (inFileNameIdent.IsWordOffsetPairStr(item))
                {
                    inFileNameIdent.ParseWordOffsetString(item, ref word, ref ofst);
                    xmlWriter.WriteStartElement("WordData");
                    xmlWriter.WriteAttributeString("Type", "WordOfstPair");
                    xmlWriter.WriteElementString("BeginOfst", ofst);
                    xmlWriter.WriteElementString("WordLen", word.Length.ToString());
                    xmlWriter.WriteElementString("KeyWord", word);
                    xmlWriter.WriteEndElement();
                }
                else if (inFileNameIdent.IsKeyValuePairStr(item))
                {
                    inFileNameIdent.ParseKeyValueDetails(item, ref word, ref val, ref ofst, ref valOfst);
                    xmlWriter.WriteStartElement("WordData");
                    xmlWriter.WriteAttributeString("Type", "KeyValPair");
                    xmlWriter.WriteElementString("Key", word);
                    xmlWriter.WriteElementString("ValueWordLen", val.Length.ToString());
                    xmlWriter.WriteElementString("KeyWord", val);
                    xmlWriter.WriteEndElement();
                }
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("Id");
            xmlWriter.WriteAttributeString("IdType", "InDocWord");
            // The second Id gathers the document ids of every page, in page order.
            foreach (PageObject page in pageObjects)
                page.ExportDocIdsToXML(ref xmlWriter, txtFileHandle);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.Close();

            XmlDocumentFragment entry = indexDoc.CreateDocumentFragment();
            entry.InnerXml = entryText.ToString();
            XmlNode oldEntry = null;
            // If several entries share the file name, oldEntry ends up as the last one found.
            foreach (XmlNode tmpltNode in indexDoc.SelectNodes("/TemPlateIndexFile/FileTypeIndex"))
                if (tmpltNode.Attributes["XMLFileName"].Value == tmpltFileName)
                    oldEntry = tmpltNode;
            if (oldEntry != null)
            {
                // Inserting before the old entry and then removing it keeps the template at its
                // place in the index.
                indexDoc.DocumentElement.InsertBefore(entry, oldEntry);
                indexDoc.DocumentElement.RemoveChild(oldEntry);
            }
            else
                indexDoc.DocumentElement.AppendChild(entry);

            // The whole index is rewritten, indented, over the old file.
            XmlTextWriter indexWriter = new XmlTextWriter(indexPath, null);
            indexWriter.Formatting = Formatting.Indented;
            indexDoc.Save(indexWriter);
            indexWriter.Close();
        }
        #endregion
    }
}
