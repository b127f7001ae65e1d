/*
 * Mouse gestures on the page view become mark edits on the current PageObject, and the mark menus
 * are routed to their dialogs here. MouseDown picks a mode: a hit on an existing rectangle or line
 * copies it into movingMark or movingLine and chooses a move or an edge resize from where the
 * press landed, while a miss starts drawing. MouseMove feeds the pointer to that copy or to the
 * drawn corner. MouseUp either opens the type menu over the drawn rectangle or commits the copy
 * through CommitMarkMove or CommitLineMove, where PageObject decides whether the change is legal.
 * Output-name marks are mirrored in outFileNamePtrn by their OutNameEntry string, so adding,
 * moving and deleting them keeps that list in step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SWD_GUI
{
    // Mouse work on the page view and the mark dialogs.
    public partial class MainDesignerForm
    {
        /// <summary>
        /// The mode is chosen from the edge the press hits: bottom gives ResizeV, right gives
        /// ResizeH, both give ResizeD; anywhere else inside gives Move.
        /// </summary>
        private enum DragMode { None, Draw, Move, ResizeV, ResizeH, ResizeD }

        private DragMode dragMode = DragMode.None;
        /// <summary>
        /// Set while a new rectangle is being dragged out and cleared on release.
        /// </summary>
        private bool drawing;
        /// <summary>
        /// Corners of the rectangle being drawn, in absolute image pixels; dragCurAbs is kept
        /// inside the image.
        /// </summary>
        private Point dragStartAbs, dragCurAbs;
        /// <summary>
        /// Working copies of the selected mark or line; the page keeps the original until a commit
        /// accepts the copy.
        /// </summary>
        private AreaMark movingMark;
        private HLineMark movingLine;
        /// <summary>
        /// The drawn rectangle at 100%, kept for the type menu, whose items read it only when
        /// clicked.
        /// </summary>
        private Rectangle pendingRect;

        // The rectangle being drawn, at the given zoom.
        private Rectangle DrawnRect(int imagePer)
        {
            // The corners are ordered so that dragging up or left still gives a positive size,
            // then each coordinate is scaled by imagePer percent with integer division. Example:
            // start (200,50) and current (100,150) at 50 give (50,25)-(100,75).
            int x1 = Math.Min(dragStartAbs.X, dragCurAbs.X), y1 = Math.Min(dragStartAbs.Y, dragCurAbs.Y);
            int x2 = Math.Max(dragStartAbs.X, dragCurAbs.X), y2 = Math.Max(dragStartAbs.Y, dragCurAbs.Y);
            return Rectangle.FromLTRB(x1 * imagePer / 100, y1 * imagePer / 100, x2 * imagePer / 100, y2 * imagePer / 100);
        }

        private void SetStatus(string message)
        {
            statusLabel.Text = message;
        }

        private void PageView_MouseDown(object sender, MouseEventArgs e)
        {
            PageObject page = CurrentPage;
            // Only a left-button press on a loaded page starts any drag.
            if (page == null || e.Button != MouseButtons.Left)
                return;
            Point p = ToAbs(e.Location);
            movingMark = null;
            movingLine = null;
            // On a hit, the selected object is read back through the page's current-object calls
            // that follow.
            if (page.findClosestToCoards(p.X, p.Y))
            {
                if (page.GetCurrntObjType() == PageObject.CurrObject.Rect)
                {
                    movingMark = new AreaMark();
                    page.GetCurrMark(movingMark);
                    // The copy gets the TIFF page size as its limits before its start point is
                    // set.
                    movingMark.setLimXY(tiffHandle.getTiffWidth(), tiffHandle.getTiffHeight());
                    movingMark.setStartMovePoint(p.X, p.Y);
                    bool bottom = movingMark.isOnBottomEdgeMark(p.X, p.Y), right = movingMark.isOnRightEdgeMark(p.X, p.Y);
                    // A press on the bottom-right corner hits both edges and resizes diagonally.
                    dragMode = (bottom && right) ? DragMode.ResizeD : bottom ? DragMode.ResizeV : right ? DragMode.ResizeH : DragMode.Move;
                }
                else
                {
                    movingLine = new HLineMark();
                    page.GetCurrLine(movingLine);
                    movingLine.setLimXY(tiffHandle.getTiffWidth(), tiffHandle.getTiffHeight());
                    movingLine.setStartMovePoint(p.X, p.Y);
                    // Lines have no diagonal mode; the right end is tested first, so a press on
                    // both spots resizes horizontally.
                    dragMode = movingLine.isOnRightEdgeHLineMark(p.X, p.Y) ? DragMode.ResizeH :
                        movingLine.isOnBottomEdgeHLineRect(p.X, p.Y) ? DragMode.ResizeV : DragMode.Move;
                }
            }
            else
            {
                dragMode = DragMode.Draw;
                drawing = true;
                // Both corners start at the press point, so a click without moving gives an empty
                // rectangle.
                dragStartAbs = dragCurAbs = p;
            }
            pageView.Invalidate();
        }

        private void PageView_MouseMove(object sender, MouseEventArgs e)
        {
            if (dragMode == DragMode.None)
                return;
            Point p = ToAbs(e.Location);
            // The current corner is clamped to 0..width-1 and 0..height-1. Example: on a
            // 1000-pixel-wide page, x = -20 becomes 0 and x = 1200 becomes 999.
            if (dragMode == DragMode.Draw)
                dragCurAbs = new Point(Math.Max(0, Math.Min(p.X, tiffHandle.getTiffWidth() - 1)), Math.Max(0, Math.Min(p.Y, tiffHandle.getTiffHeight() - 1)));
            else if (movingMark != null)
            {
                // Only the copy follows the pointer; the page itself is not changed before
                // MouseUp.
                switch (dragMode)
                {
                    case DragMode.Move: movingMark.setMovePoint(p.X, p.Y); break;
                    case DragMode.ResizeV: movingMark.setVerticalResizeMove(p.X, p.Y); break;
                    case DragMode.ResizeH: movingMark.setHorizontalResizeMove(p.X, p.Y); break;
                    case DragMode.ResizeD: movingMark.setDiagonalResizeMove(p.X, p.Y); break;
                }
            }
            else if (movingLine != null)
            {
                // Lines are never given ResizeD, so that mode has no case here.
                switch (dragMode)
                {
                    case DragMode.Move: movingLine.setMovePoint(p.X, p.Y); break;
                    case DragMode.ResizeV: movingLine.setVerticalResizeMove(p.X, p.Y); break;
                    case DragMode.ResizeH: movingLine.setHorizontalResizeMove(p.X, p.Y); break;
                }
            }
            pageView.Invalidate();
        }

        private void PageView_MouseUp(object sender, MouseEventArgs e)
        {
            PageObject page = CurrentPage;
            DragMode mode = dragMode;
            // The mode is cleared before anything else, so later mouse moves ignore the finished
            // drag even when the method returns early.
            dragMode = DragMode.None;
            if (page == null || mode == DragMode.None)
                return;
            if (mode == DragMode.Draw)
            {
                drawing = false;
                // Stored at 100%, so the menu adds the mark in absolute coordinates.
                pendingRect = DrawnRect(100);
                pageView.Invalidate();
                // Rectangles smaller than 5 pixels in either direction are dropped, so a plain
                // click does not open the type menu.
                if (pendingRect.Width >= 5 && pendingRect.Height >= 5)
                    MarkTypeMenu().Show(pageView, e.Location);
                return;
            }
            if (movingMark != null)
                CommitMarkMove(page, movingMark);
            else if (movingLine != null)
                CommitLineMove(page, movingLine);
            // The copies are released whether or not the commit was accepted; a refused change
            // leaves the page's mark in place, and the repaint shows it there.
            movingMark = null;
            movingLine = null;
            pageView.Invalidate();
        }

        /// <summary>
        /// A moved or resized mark takes its new place when PageObject finds it legal, with the
        /// page text under it; otherwise it snaps back.
        /// </summary>
        internal bool CommitMarkMove(PageObject page, AreaMark moved)
        {
            AreaMark org = new AreaMark();
            page.GetCurrMark(org);
            // An unchanged rectangle, as after a click with no drag, counts as no move and logs
            // nothing.
            if (org.GetRect(100) == moved.GetRect(100))
                return false;
            if (!page.IsLegalMove(moved))
            {
                SetStatus("Illegal move: the mark would overlap another mark or cross a signature line.");
                LogData.addToLog(LogLevel.WARN, "Illegal mark move refused");
                return false;
            }
            Rectangle r = moved.GetRect(100);
            // Image fields take only the new coordinates; other marks also take the page text now
            // under them.
            if (moved.AreaType == MetaDataType.ImgField)
                page.UpDateCurrMarkCoords(moved);
            else
            {
                // The old text is read before the update, so the output-name entry built from it
                // can still be found and replaced.
                string oldText = page.GetCurrMarkText();
                string newText = PageText(r);
                page.UpDateCurrMark(moved, newText);
                if (moved.AreaType == MetaDataType.OutFileName)
                    outFileNamePtrn.ReplaceInFinalStringList(OutNameEntry(oldText, page.PageNum), OutNameEntry(newText, page.PageNum));
            }
            LogData.addToLog(LogLevel.INFO, String.Format("{0} mark moved to ({1},{2},{3},{4})", moved.AreaType, r.Left, r.Top, r.Right, r.Bottom));
            return true;
        }

        internal bool CommitLineMove(PageObject page, HLineMark moved)
        {
            HLineMark org = new HLineMark();
            page.GetCurrLine(org);
            if (org.GetRect(100) == moved.GetRect(100))
                return false;
            if (!page.IsLegalMove(moved))
            {
                SetStatus("Illegal move: the signature line would cross another line or a mark.");
                LogData.addToLog(LogLevel.WARN, "Illegal signature box move refused");
                return false;
            }
            // Unlike CommitMarkMove, a successful line move writes no log entry.
            page.UpDateCurrLine(moved);
            return true;
        }

        private ContextMenuStrip MarkTypeMenu()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            // Each delegate reads pendingRect when its item is clicked, so the most recently drawn
            // rectangle is the one used.
            menu.Items.Add("Trigger", null, delegate { AddMarkOfType(MetaDataType.Trigger, pendingRect); });
            menu.Items.Add("Document id", null, delegate { AddMarkOfType(MetaDataType.DocId, pendingRect); });
            menu.Items.Add("Data field", null, delegate { AddMarkOfType(MetaDataType.DataField, pendingRect); });
            menu.Items.Add("Output file name", null, delegate { AddMarkOfType(MetaDataType.OutFileName, pendingRect); });
            menu.Items.Add("Image field", null, delegate { AddMarkOfType(MetaDataType.ImgField, pendingRect); });
            menu.Items.Add("Signature box", null, delegate { AddMarkOfType(MetaDataType.SigLine, pendingRect); });
            return menu;
        }

        private string PageText(Rectangle r)
        {
            int count = 0;
            // The text comes from curPage; the count that searchTextFile returns by ref is not
            // used.
            return txtFileHandle.searchTextFile(curPage, r.Left, r.Top, r.Right, r.Bottom, ref count);
        }

        // The entry an output-name mark stands under in the output-name rule list.
        internal static string OutNameEntry(string text, int pageNum)
        {
            // Adding, replacing and removing output-name entries all build this same string, so
            // the format must not change for only one of them.
            return String.Format("{0} ,(Document Word Page {1})", text, pageNum);
        }

        /// <summary>
        /// Adds a mark of the given type on the drawn rectangle (absolute coordinates), or a
        /// signature box whose line and overlap rectangle come from it. A DataField asks its name.
        /// Returns false when PageObject refuses it.
        /// </summary>
        internal bool AddMarkOfType(MetaDataType type, Rectangle r)
        {
            PageObject page = CurrentPage;
            AreaMark areaMark = new AreaMark(r.Left, r.Top, r.Right, r.Bottom, type);
            // The new area gets the TIFF limits before PageObject checks it against the other
            // marks.
            areaMark.setLimXY(tiffHandle.getTiffWidth(), tiffHandle.getTiffHeight());
            bool added;
            if (type == MetaDataType.SigLine)
            {
                HLineMark line = SigLineOnRect(r);
                // A signature box goes to the page as a line together with its rectangle, both
                // passed by ref.
                added = page.AddSigLine(ref line, ref areaMark);
            }
            else
            {
                string fieldName = null;
                if (type == MetaDataType.DataField)
                {
                    // The name is asked for before the page decides, so a refused mark still shows
                    // the name dialog first.
                    DataFieldNameForm nameForm = new DataFieldNameForm();
                    nameForm.ShowDialog(this);
                    fieldName = nameForm.GetDataFieldName();
                    nameForm.Dispose();
                }
                string text = PageText(r);
                added = page.AddMark(ref areaMark, text, type);
                // The field name is set only on an accepted mark, which is found again by its
                // coordinates.
                if (added && fieldName != null)
                    page.SetCurrMarkDataFieldName(r.Left, r.Top, r.Right, r.Bottom, fieldName);
                if (added && type == MetaDataType.OutFileName)
                    outFileNamePtrn.AddToFinalStringList(OutNameEntry(text, page.PageNum));
            }
            if (added)
            {
                LogData.addToLog(LogLevel.INFO, String.Format("{0} added on page {1} at ({2},{3},{4},{5})", type, page.PageNum, r.Left, r.Top, r.Right, r.Bottom));
                SetStatus(String.Format("{0} added", type));
            }
            else
            {
                LogData.addToLog(LogLevel.WARN, String.Format("{0} refused on page {1}: it overlaps another mark", type, page.PageNum));
                SetStatus(String.Format("{0} refused: it overlaps another mark", type));
            }
            pageView.Invalidate();
            return added;
        }

        // A signature box drawn on r: its line runs across the middle of r, inset as AreaMark insets
        // it, and r stays its overlap rectangle.
        private HLineMark SigLineOnRect(Rectangle r)
        {
            AreaMark areaMark = new AreaMark(r.Left, r.Top, r.Right, r.Bottom, MetaDataType.SigLine);
            int xMin = 0, y = 0, xMax = 0;
            areaMark.GetAbsLineCoards(ref xMin, ref y, ref xMax);
            HLineMark line = new HLineMark(xMin, y, xMax);
            // The whole drawn r becomes the line's overlap rectangle, while the line itself keeps
            // the inset ends.
            line.SetOverLapRectCoards(r.Left, r.Top, r.Right, r.Bottom);
            line.setLimXY(tiffHandle.getTiffWidth(), tiffHandle.getTiffHeight());
            return line;
        }

        internal void DeleteSelection()
        {
            PageObject page = CurrentPage;
            if (page == null)
                return;
            if (page.GetCurrntObjType() == PageObject.CurrObject.Rect)
            {
                // The output-name entry is removed while the mark is still current, because its
                // text and page are read from it.
                if (page.GetCurrMarkType() == MetaDataType.OutFileName)
                    outFileNamePtrn.FinalStringListRemoveItem(OutNameEntry(page.GetCurrMarkText(), page.PageNum));
                page.DelCurMark();
            }
            else if (page.GetCurrntObjType() == PageObject.CurrObject.Line)
                page.DelCurSigLine();
            pageView.Invalidate();
        }

        private void MainDesignerForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelection();
                // The key is marked handled even when nothing was selected.
                e.Handled = true;
            }
        }

        // The trigger area of an entry from PageObject.GetAvailableTrigsInPage,
        // "n- word : Location (xMin , yMin , xMax, yMax)".
        internal static int[] TrigEntryCoords(string entry)
        {
            // Example: "2- Total : Location (10 , 20 , 110, 40)" yields {10, 20, 110, 40};
            // LastIndexOf is used so that a word containing "Location (" does not break the parse.
            string loc = entry.Substring(entry.LastIndexOf("Location (") + "Location (".Length).TrimEnd(')');
            return Array.ConvertAll(loc.Split(','), s => Convert.ToInt32(s.Trim()));
        }

        internal void PropertiesMenu_Click(object sender, EventArgs e)
        {
            PageObject page = CurrentPage;
            // UnKnown means nothing is selected, so there is nothing to edit.
            if (page == null || page.GetCurrntObjType() == PageObject.CurrObject.UnKnown)
                return;
            List<string> trigs = new List<string>();
            page.GetAvailableTrigsInPage(ref trigs);
            bool isLine = page.GetCurrntObjType() == PageObject.CurrObject.Line;
            AreaMark areaMark = new AreaMark();
            SigBoxType sigType = SigBoxType.Unknown;
            if (isLine)
            {
                HLineMark line = new HLineMark();
                page.GetCurrLine(line);
                Rectangle r = line.GetRect(100);
                // A line is handed to the dialog as a SigLine area over its rectangle, so one
                // dialog serves both marks and lines.
                areaMark = new AreaMark(r.Left, r.Top, r.Right, r.Bottom, MetaDataType.SigLine);
                sigType = line.SigBoxType;
            }
            else
                page.GetCurrMark(areaMark);
            ProperTiesForm dlg = new ProperTiesForm(areaMark, trigs, page.GetCurrMarkAttachedTrigText(), page.GetCurrMarkFieldText(),
                page.GetCurrMarkText(), sigType, page.IsCurrMarkAttachedToTrigGlpl());
            dlg.ShowDialog(this);
            ApplyProperties(page, dlg, areaMark);
            dlg.Dispose();
            pageView.Invalidate();
        }

        /// <summary>
        /// Applies what ProperTiesForm reports to the selected mark or box: trigger attach or
        /// detach (also document-wide), field name, numeric flag, signature type, image source and
        /// title.
        /// </summary>
        internal void ApplyProperties(PageObject page, ProperTiesForm dlg, AreaMark areaMark)
        {
            string trig = null, field = null;
            // isNumeric starts at the mark's own value and stays there if the dialog does not
            // change it.
            bool isNumeric = areaMark.IsNumeric;
            dlg.GetPropertiesResault(ref trig, ref field, ref isNumeric);
            // "None" detaches the trigger, null leaves the attachment as it is, and any other
            // entry detaches first and then attaches to the area parsed from that entry.
            if (trig == "None")
                page.DetachCurrMarkTrig();
            else if (trig != null)
            {
                int[] t = TrigEntryCoords(trig);
                page.DetachCurrMarkTrig();
                if (areaMark.AreaType == MetaDataType.SigLine)
                    page.AttachCurrLineToTrig(t[0], t[1], t[2], t[3], dlg.checkIsTrigGlplChecked());
                else
                    page.AttachCurrMarkToTrig(t[0], t[1], t[2], t[3], dlg.checkIsTrigGlplChecked());
            }
            int xMin = 0, yMin = 0, xMax = 0, yMax = 0;
            // Coordinates at 100% identify the image field for SetCurrMarkImgFieldData.
            areaMark.GetRectCoards(100, ref xMin, ref yMin, ref xMax, ref yMax);
            switch (areaMark.AreaType)
            {
                case MetaDataType.SigLine:
                    SigBoxType sigType = dlg.GetLinePropertyResault();
                    // Unknown from the dialog leaves the line's type unchanged.
                    if (sigType != SigBoxType.Unknown)
                        page.UpDateCurrLineType(sigType);
                    break;
                case MetaDataType.DataField:
                    if (field != null)
                        page.SetCurrMarkDataFieldName(field);
                    page.SetCurrMarkNumericField(isNumeric);
                    break;
                case MetaDataType.OutFileName:
                    page.SetCurrMarkNumericField(isNumeric);
                    break;
                case MetaDataType.ImgField:
                    string imgSrc = dlg.getImgSrc();
                    // With no new source and no field name the image field is left alone; a source
                    // given alone keeps the mark's current text as the field.
                    if (imgSrc != String.Empty || field != null)
                        page.SetCurrMarkImgFieldData(xMin, yMin, xMax, yMax, imgSrc, field != null ? field : page.GetCurrMarkText());
                    break;
            }
        }

        internal void IdTrigMenu_Click(object sender, EventArgs e)
        {
            PageObject page = CurrentPage;
            // Only a selected document id can be tied to a trigger.
            if (page == null || page.GetCurrMarkType() != MetaDataType.DocId)
            {
                SetStatus("Select a document id first.");
                return;
            }
            List<string> trigs = new List<string>();
            page.GetAvailableTrigsInPage(ref trigs);
            IdTrigsForm dlg = new IdTrigsForm(trigs);
            dlg.ShowDialog(this);
            string chosen = dlg.GetSelectedText();
            dlg.Dispose();
            // A null choice attaches nothing.
            if (chosen != null)
            {
                int[] t = TrigEntryCoords(chosen);
                if (!page.AttachCurrMarkIdToTrig(t[0], t[1], t[2], t[3], false))
                    SetStatus("The document id could not be attached to that trigger.");
            }
        }

        internal void LinesOrderMenu_Click(object sender, EventArgs e)
        {
            PageObject page = CurrentPage;
            if (page == null || !page.IsLineDefined())
                return;
            List<HLineMark> lines = new List<HLineMark>();
            // The lines are gathered in the page's current order for the dialog to rearrange.
            IEnumerator<HLineMark> it = page.GetLinesEnumarator();
            while (it.MoveNext())
                lines.Add(it.Current);
            LinesOrderForm dlg = new LinesOrderForm(lines);
            dlg.ShowDialog(this);
            // Nothing changes unless the dialog reports an edit; when it does, the page takes the
            // new order and its current-object type is reset.
            if (dlg.IsListUpdated())
            {
                dlg.UpdateList(ref lines);
                page.UpDateLineOrder(ref lines);
                page.ResetCurrntObjType();
            }
            dlg.Dispose();
            pageView.Invalidate();
        }

        internal void OutPutNamingMenu_Click(object sender, EventArgs e)
        {
            if (outFileNamePtrn == null)
                return;
            // The pattern object goes to the dialog by ref, so any change it makes is done while
            // ShowDialog runs.
            OutPutNamingForm dlg = new OutPutNamingForm(ref outFileNamePtrn);
            dlg.ShowDialog(this);
            dlg.Dispose();
        }

        internal void InFileNameIdentMenu_Click(object sender, EventArgs e)
        {
            if (inFileNameIdent == null)
                return;
            InFileNameIdentForm dlg = new InFileNameIdentForm(ref inFileNameIdent);
            dlg.ShowDialog(this);
            // A form shown with ShowDialog is not disposed when it closes, so Dispose follows the
            // call here and in the other dialog handlers.
            dlg.Dispose();
        }
    }
}
