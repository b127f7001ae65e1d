/*
 * Keeps one page's rectangular marks and horizontal signature lines, tracks which one is selected,
 * and mirrors adds, deletes, coordinate edits and trigger links into a MetaDataContainer that
 * finds entries by coordinates. The selection is set by findClosestToCoards or SetCurrMarkArea.
 * The "Curr" methods then act both on the list entry at rectMarkIndex or sigLineIndex and on the
 * container's current area, so both must point at the same object before those calls. List
 * searches use static predicate methods that read static fields (xPred, yPred, MarkPred,
 * LinePred), and each search here fills those fields just before FindAll or FindIndex. The export
 * methods write the page to an XmlTextWriter, moving the container's current area to each line as
 * they go.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;

namespace SWD_GUI
{
    public class PageObject
    {
        /// <summary>
        /// Kind of object currently selected. UnKnown means nothing is selected, and the methods
        /// that check it then return false, return UnKnown or do nothing.
        /// </summary>
        public enum CurrObject { Line, Rect, UnKnown };

        /// <summary>
        /// Marks in insertion order. rectMarkIndex points into this list, so its order matters
        /// while a mark is selected; GetMarksSortedEnumarator sorts a copy and leaves this list as
        /// it is.
        /// </summary>
        private List<AreaMark> rectMarks;
        private List<HLineMark> sigLines;
        /// <summary>
        /// Index of the selected line and of the selected mark, or -1 for none. After
        /// findClosestToCoards or SetCurrMarkArea, at most one of them is set.
        /// </summary>
        private int sigLineIndex, rectMarkIndex;
        private int pageNum;
        /// <summary>
        /// Holds the metadata for each mark and line, looked up by coordinates, and has its own
        /// current area that the selection here must match.
        /// </summary>
        private MetaDataContainer MetaDatCont = new MetaDataContainer();
        private CurrObject currWorkingObject;
        /// <summary>
        /// Inputs for the static predicates below, which List.FindAll and FindIndex call with one
        /// argument. Being static, they are shared by every PageObject and must be set right before
        /// each search.
        /// </summary>
        static private int xPred = 0, yPred = 0;
        static private AreaMark MarkPred = new AreaMark();
        static private HLineMark LinePred = new HLineMark();
        public int PageNum {
            get { return pageNum; }
            set { pageNum = value; }
        }
        // Constructor        
        public PageObject()
        {
            rectMarks = new List<AreaMark>(10);
            sigLines = new List<HLineMark>(10);
            sigLineIndex = rectMarkIndex = -1;
            currWorkingObject = CurrObject.UnKnown;
        }
        #region  Predicates
        /// <summary>
        /// True when the point (xPred, yPred) lies inside the mark, as isInMark decides.
        /// </summary>
        public static bool isCoardsInMarkPred(AreaMark Elm)
        {
            if (Elm.isInMark(xPred, yPred))
                return true;
            return false;
        }
        /// <summary>
        /// Counts two rectangles as overlapping when a corner of either lies inside the other. The
        /// list element's corners are tested against MarkPred first, then MarkPred's corners
        /// against the element, reusing the same four variables.
        /// </summary>
        public static bool isRectToRectOverlap(AreaMark ListMArkElm)
        {
            int xMin = 0, yMin = 0, xMax = 0, yMax = 0;

            ListMArkElm.GetRectCoards(100, ref xMin, ref yMin, ref xMax, ref yMax);
            if (MarkPred.isInMark(xMin, yMin) || MarkPred.isInMark(xMax, yMax) || MarkPred.isInMark(xMin, yMax) || MarkPred.isInMark(xMax, yMin))
                return true;
            MarkPred.GetRectCoards(100, ref xMin, ref yMin, ref xMax, ref yMax);
            if (ListMArkElm.isInMark(xMin, yMin) || ListMArkElm.isInMark(xMax, yMax) || ListMArkElm.isInMark(xMin, yMax) || ListMArkElm.isInMark(xMax, yMin))
                return true;
            return false;
        }
        /// <summary>
        /// True when the list line crosses the MarkPred box: the line's left Y must lie in the
        /// box's Y range, and then either end lies in the box's X range or the line spans it. For a
        /// box x 10..50, y 100..120 and a line from (0,110) to (60,110), neither end is inside, but
        /// 0 &lt;= 10 and 50 &lt;= 60, so it overlaps.
        /// </summary>
        public static bool isRectToLineOverlap(HLineMark ListLineElm)
        {

            int xMin = 0, yMin = 0, xMax = 0, yMax = 0;
            Point LeftP = ListLineElm.getLineCoardsLeft(100);
            Point RightP = ListLineElm.getLineCoardsRight(100);
            MarkPred.GetRectCoards(100, ref xMin, ref yMin, ref xMax, ref yMax);

            if (yMin <= LeftP.Y && LeftP.Y <= yMax)   // line in "Y Range" of mark box
            {
                if ((xMin <= LeftP.X && LeftP.X <= xMax) || (xMin <= RightP.X && RightP.X <= xMax) || (LeftP.X <= xMin && xMax <= RightP.X))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The test is left to HLineMark.IsLineOverlap against LinePred.
        /// </summary>
        public static bool isLineToLineOverlap(HLineMark ListLineElm)
        {

            return ListLineElm.IsLineOverlap(LinePred);
        }
        /// <summary>
        /// Mirror of isRectToLineOverlap, with the roles of line and box swapped. It is true when
        /// the static LinePred line crosses the mark from the list.
        /// </summary>
        public static bool isLineToRectOverlap(AreaMark ListMArkElm)
        {
            int xMin = 0, yMin = 0, xMax = 0, yMax = 0;

            Point LeftP = LinePred.getLineCoardsLeft(100);
            Point RightP = LinePred.getLineCoardsRight(100);

            ListMArkElm.GetRectCoards(100, ref xMin, ref yMin, ref xMax, ref yMax);

            if (yMin <= LeftP.Y && LeftP.Y <= yMax)   // line in "Y Range" of mark box
            {
                if ((xMin <= LeftP.X && LeftP.X <= xMax) || (xMin <= RightP.X && RightP.X <= xMax) || (LeftP.X <= xMin && xMax <= RightP.X))
                    return true;
            }
            return false;
        }
        // Predicate function 
        public static bool isCoardsInLinePred(HLineMark Elm)
        {
            // True when (xPred, yPred) falls inside the line's hit area as isInsideHLineRect
            // decides; findClosestToCoards uses this to pick a line.
            if (Elm.isInsideHLineRect(xPred, yPred))
                return true;
            return false;
        }
        #endregion

        #region MarkObject
        /// <summary>
        /// Collects into areaList every mark that contains the selected mark's top-left corner,
        /// sorted by CompareAreasByPoistion and then reversed, so the largest top-left X (then Y,
        /// then bottom-right) comes first. With no mark selected, areaList is left as passed in.
        /// </summary>
        public void getMarksInArea(ref List<AreaMark> areaList)
        {
            if (currWorkingObject == CurrObject.Rect)
            {
                Point AreaTll = rectMarks[rectMarkIndex].GetTopLeftPoint(100);
                xPred = AreaTll.X;
                yPred = AreaTll.Y;

                // FindAll returns a new list, so sorting and reversing it leaves rectMarks in its
                // own order.
                areaList = rectMarks.FindAll(isCoardsInMarkPred);
                areaList.Sort(CompareAreasByPoistion);
                areaList.Reverse();

            }

        }
        /// <summary>
        /// Selects the object under (x, y), and lines win over marks. Among marks holding the
        /// point, the sorted-then-reversed order picks the largest top-left X: with A at
        /// (10,10)-(200,200) and B at (50,60)-(90,90), B sorts after A, so after Reverse B is
        /// chosen. The container's current area moves to the chosen object.
        /// </summary>
        public bool findClosestToCoards(int x, int y)
        {
            xPred = x;
            yPred = y;
            // A miss gives -1, which also clears any earlier line selection before the mark
            // search.
            sigLineIndex = sigLines.FindIndex(isCoardsInLinePred);
            if (sigLineIndex != -1)
            {
                currWorkingObject = CurrObject.Line;
                Point LeftP = sigLines[sigLineIndex].getLineCoardsLeft(100);
                Point RightP = sigLines[sigLineIndex].getLineCoardsRight(100);
                MetaDatCont.SetCurrArea(LeftP.X, LeftP.Y, RightP.X, RightP.Y, MetaDataType.SigLine);
                rectMarkIndex = -1;
            }
            else
            {
                List<AreaMark> areaList = rectMarks.FindAll(isCoardsInMarkPred);
                if (areaList.Count == 0)
                {
                    rectMarkIndex = -1;
                }
                else
                {
                    areaList.Sort(CompareAreasByPoistion);
                    areaList.Reverse();
                    currWorkingObject = CurrObject.Rect;
                    // IndexOf maps the chosen element back to its position in rectMarks, since
                    // areaList is a separate list.
                    rectMarkIndex = rectMarks.IndexOf(areaList[0]);

                    int xMin = 0;
                    int yMin = 0;
                    int xMax = 0;
                    int yMax = 0;
                    areaList[0].GetRectCoards(100, ref xMin, ref yMin, ref xMax, ref yMax);
                    MetaDatCont.SetCurrArea(xMin, yMin, xMax, yMax, areaList[0].AreaType);
                }
            }

            // When nothing is hit, the container's current area stays where it was, and only the
            // kind is reset.
            if (sigLineIndex == -1 && rectMarkIndex == -1)
            {
                currWorkingObject = CurrObject.UnKnown;
                return false;
            }
            return true;

        }

        public CurrObject GetCurrntObjType()
        {
            return currWorkingObject;
        }

        /// <summary>
        /// Copies the selected mark into the caller's object, with IsNumeric set as well. Returns
        /// false and leaves the object unchanged when no mark is selected.
        /// </summary>
        public bool GetCurrMark(AreaMark areaMark)
        {
            if (currWorkingObject == CurrObject.Rect)
            {
                areaMark.UpDateMarkData(rectMarks[rectMarkIndex]);
                areaMark.IsNumeric = rectMarks[rectMarkIndex].IsNumeric;
                return true;
            }
            return false;
        }

        public MetaDataType GetCurrMarkType()
        {
            if (currWorkingObject == CurrObject.Rect)
            {
                return rectMarks[rectMarkIndex].AreaType;
            }
            return MetaDataType.UnKnown;
        }
        /// <summary>
        /// Changes only the list entry. The container keeps the old coordinates, unlike the
        /// overloads below that also call ChangeCurrIdCoards.
        /// </summary>
        public bool UpDateCurrMark(AreaMark areaMark)
        {
            if (currWorkingObject == CurrObject.Rect)
            {
                rectMarks[rectMarkIndex].UpDateMarkData(areaMark);
                return true;
            }
            return false;
        }

        public bool GetCurrLine(HLineMark hLine)
        {
            if (currWorkingObject == CurrObject.Line)
            {
                hLine.UpDateLineData(sigLines[sigLineIndex]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the new rectangle to the list and to the container's current entry, then sets its
        /// text. The container's current area must be this mark, as set by findClosestToCoards or
        /// SetCurrMarkArea.
        /// </summary>
        public bool UpDateCurrMark(AreaMark areaMark, string newText)
        {
            if (currWorkingObject == CurrObject.Rect)
            {
                rectMarks[rectMarkIndex].UpDateMarkData(areaMark);

                int xMin = 0;
                int yMin = 0;
                int xMax = 0;
                int yMax = 0;

                areaMark.GetRectCoards(100, ref xMin, ref yMin, ref xMax, ref yMax);
                MetaDatCont.ChangeCurrIdCoards(xMin, yMin, xMax, yMax);
                MetaDatCont.SetCurrMarkText(newText);

                return true;
            }
            return false;
        }
        /// <summary>
        /// Same as the overload above, but the stored text stays as it is.
        /// </summary>
        public bool UpDateCurrMarkCoords(AreaMark areaMark)
        {
            if (currWorkingObject == CurrObject.Rect)
            {
                rectMarks[rectMarkIndex].UpDateMarkData(areaMark);

                int xMin = 0;
                int yMin = 0;
                int xMax = 0;
                int yMax = 0;

                areaMark.GetRectCoards(100, ref xMin, ref yMin, ref xMax, ref yMax);
                MetaDatCont.ChangeCurrIdCoards(xMin, yMin, xMax, yMax);

                return true;
            }
            return false;
        }
        /// <summary>
        /// The container finds the line by its old left point, so that point is read before the
        /// list entry changes. On failure an error box is shown and the line stays as it was. The
        /// result is true whenever a line is selected, whether or not the change went through.
        /// </summary>
        public bool UpDateCurrLine(HLineMark hLine)
        {
            if (currWorkingObject == CurrObject.Line)
            {
                Point OldLeftP = sigLines[sigLineIndex].getLineCoardsLeft(100);
                Point NewLeftP = hLine.getLineCoardsLeft(100);
                Point NewRightP = hLine.getLineCoardsRight(100);
                if (!MetaDatCont.changeCoardsId(OldLeftP.X, OldLeftP.Y, NewLeftP.X, NewLeftP.Y, NewRightP.X, NewRightP.Y))
                    MessageBox.Show(String.Format("Error SomeThing Is Wrong"), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    sigLines[sigLineIndex].UpDateLineData(hLine);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the list entry changes; the container gets no call here.
        /// </summary>
        public bool UpDateCurrLineType(SigBoxType inSigType)
        {
            if (currWorkingObject == CurrObject.Line)
            {
                sigLines[sigLineIndex].SigBoxType = inSigType;
                return true;
            }
            return false;
        }

        /// <summary>
        /// AddData gets the rectangle by ref and may change it. The mark is reset to the returned
        /// values so the list and the container hold the same coordinates, and the caller sees them
        /// through the ref. If AddData refuses, nothing is added and false is returned. The list
        /// stores a new AreaMark built from the argument.
        /// </summary>
        public bool AddMark(ref AreaMark areaMark, string text, MetaDataType type)
        {
            int xMin = 0;
            int yMin = 0;
            int xMax = 0;
            int yMax = 0;
            areaMark.GetRectCoards(100, ref xMin, ref yMin, ref xMax, ref yMax);

            if (!MetaDatCont.AddData(ref xMin, ref yMin, ref xMax, ref yMax, text, type))
                return false;

            areaMark.setRect(xMin, yMin, xMax, yMax);

            areaMark.AreaType = type;
            rectMarks.Add(new AreaMark(areaMark));
            return true;

        }

        /// <summary>
        /// Removes the container entry by coordinates and type, or tries it as a trigger when that
        /// fails. It then drops the mark from the list and clears the selection even if no entry
        /// matched. The result only reports whether List.Remove found the mark.
        /// </summary>
        public bool DelMark(AreaMark areaMark)
        {
            int xMin = 0;
            int yMin = 0;
            int xMax = 0;
            int yMax = 0;

            areaMark.GetRectCoards(100, ref xMin, ref yMin, ref xMax, ref yMax);
            if (!MetaDatCont.DeleteId(xMin, yMin, xMax, yMax, areaMark.AreaType))
            {
                MetaDatCont.DeleteTrig(xMin, yMin, xMax, yMax);
            }

            rectMarkIndex = -1;
            currWorkingObject = CurrObject.UnKnown;
            return rectMarks.Remove(areaMark);
        }
        /// <summary>
        /// Does the same container cleanup but removes the last mark in the list, whichever it is.
        /// On an empty list, RemoveAt throws ArgumentOutOfRangeException.
        /// </summary>
        public bool DelMarkLastAdded(AreaMark areaMark)
        {
            int xMin = 0;
            int yMin = 0;
            int xMax = 0;
            int yMax = 0;

            areaMark.GetRectCoards(100, ref xMin, ref yMin, ref xMax, ref yMax);
            if (!MetaDatCont.DeleteId(xMin, yMin, xMax, yMax, areaMark.AreaType))
            {
                MetaDatCont.DeleteTrig(xMin, yMin, xMax, yMax);
            }

            rectMarkIndex = -1;
            currWorkingObject = CurrObject.UnKnown;
            rectMarks.RemoveAt((rectMarks.Count - 1));
            return true;
        }

        /// <summary>
        /// Relies on the container's current area being the selected mark. Triggers are removed
        /// with DeleteCurrTrig, other types with DeleteCurrId.
        /// </summary>
        public bool DelCurMark()
        {
            if (currWorkingObject == CurrObject.Rect)
            {
                if (rectMarks[rectMarkIndex].AreaType == MetaDataType.Trigger)
                    MetaDatCont.DeleteCurrTrig();
                else
                    MetaDatCont.DeleteCurrId();
                // RemoveAt shifts later marks down by one, so the old index would point at a
                // different mark; it is cleared right after.
                rectMarks.RemoveAt(rectMarkIndex);
                rectMarkIndex = -1;
                currWorkingObject = CurrObject.UnKnown;
                return true;
            }
            return false;

        }
        #endregion

        #region LineObject
        /// <summary>
        /// Rejects lines whose X span is under 20: a left end at x 100 and a right end at 115 span
        /// 15, so false is returned before the container is touched. The container entry gets the
        /// text "None".
        /// </summary>
        public bool AddSigLine(ref HLineMark SigLine, ref AreaMark areaMark)
        {
            Point LeftP = SigLine.getLineCoardsLeft(100);
            Point RightP = SigLine.getLineCoardsRight(100);

            int xMin = LeftP.X;
            int yMin = LeftP.Y;
            int xMax = RightP.X;
            int yMax = RightP.Y;

            if (xMin >= xMax || xMax - xMin < 20)
                return false;

            if (!MetaDatCont.AddData(ref xMin, ref yMin, ref xMax, ref yMax, "None", MetaDataType.SigLine))
                return false;


            sigLines.Add(new HLineMark(SigLine));
            return true;

        }

        /// <summary>
        /// Uses DeleteCurrId, so the container's current area must be this line.
        /// </summary>
        public bool DelCurSigLine()
        {
            if (currWorkingObject == CurrObject.Line)
            {
                MetaDatCont.DeleteCurrId();
                sigLines.RemoveAt(sigLineIndex);
                sigLineIndex = -1;
                currWorkingObject = CurrObject.UnKnown;
                return true;
            }
            return false;
        }

        #endregion

        #region Enumeration
        #region areaComparer
        /// <summary>
        /// Orders marks by xMin, then yMin, xMax and yMax, ascending. When all four are equal, it
        /// returns -1 if the left mark's AreaType is greater, and 0 otherwise.
        /// </summary>
        private static int CompareAreasByPoistion(AreaMark areaL, AreaMark areaR)
        {
            int leftTxL = -1, leftTyL = -1, leftBxL = -1, leftByL = -1;
            int leftTxR = -1, leftTyR = -1, leftBxR = -1, leftByR = -1;
            int order;

            // GetRectCoards fills xMin, yMin, xMax, yMax in that order, as elsewhere in this
            // class.
            areaL.GetRectCoards(100, ref leftTxL, ref leftTyL, ref leftBxL, ref leftByL);
            areaR.GetRectCoards(100, ref leftTxR, ref leftTyR, ref leftBxR, ref leftByR);

            order = leftTxL.CompareTo(leftTxR);
            if (order != 0)
                return order;

            order = leftTyL.CompareTo(leftTyR);
            if (order != 0)
                return order;

            order = leftBxL.CompareTo(leftBxR);
            if (order != 0)
                return order;

            order = leftByL.CompareTo(leftByR);
            if (order != 0)
                return order;

            if (areaL.AreaType > areaR.AreaType)
                return (-1);
            return (0);

        }
        #endregion
        /// <summary>
        /// Sorts a copy, so rectMarks keeps its order and rectMarkIndex stays valid.
        /// </summary>
        public IEnumerator<AreaMark> GetMarksSortedEnumarator()
        {
            List<AreaMark> orderList = new List<AreaMark>(rectMarks);
            orderList.Sort(CompareAreasByPoistion);
            return (orderList.GetEnumerator());
        }
        /// <summary>
        /// Returns the live list's enumerator. Adding or removing marks while it is in use makes
        /// the next MoveNext throw InvalidOperationException.
        /// </summary>
        public IEnumerator<AreaMark> GetMarksEnumarator()
        {
            return (rectMarks.GetEnumerator());
        }
        public IEnumerator<HLineMark> GetLinesEnumarator()
        {
            return (sigLines.GetEnumerator());
        }

        #endregion
        /// <summary>
        /// Only the kind is reset. rectMarkIndex and sigLineIndex keep their values, and
        /// IsLegalMove, SetCurrMarkNumericField and GetCurrAreaIsNumeric read those indexes
        /// directly.
        /// </summary>
        public void ResetCurrntObjType()
        {
            currWorkingObject = CurrObject.UnKnown;
        }
        /// <summary>
        /// A move is legal when the new rectangle touches no other mark and no signature line crosses
        /// it. The two ranges skip the selected mark at rectMarkIndex. With nothing selected, every
        /// move is allowed.
        /// </summary>
        public bool IsLegalMove(AreaMark inMark)
        {
            if (rectMarkIndex == -1)
                return (true);
            // MarkPred must hold the candidate before the searches, because isRectToRectOverlap
            // and isRectToLineOverlap read it.
            MarkPred.UpDateMarkData(inMark);
            // FindIndex(start, count) searches on both sides of the selected mark. With 5 marks
            // and rectMarkIndex 2, the first call checks 0..1, and the second starts at 3 with
            // count 5 - 2 - 1 = 2, covering 3..4.
            if (rectMarks.FindIndex(0, rectMarkIndex, isRectToRectOverlap) != -1)
                return (false);
            if (rectMarks.FindIndex(rectMarkIndex + 1, rectMarks.Count - rectMarkIndex - 1, isRectToRectOverlap) != -1)
                return (false);
            // Every line is checked, since the mark being moved is not among them.
            if (sigLines.FindIndex(isRectToLineOverlap) != -1)
                return (false);
            return (true);
        }
        /// <summary>
        /// Same split as the mark overload: sigLineIndex is skipped in sigLines, and every mark is
        /// checked for a crossing. With no line selected, every move is allowed.
        /// </summary>
        public bool IsLegalMove(HLineMark SigLine)
        {
            if (sigLineIndex == -1)
                return (true);
            // LinePred must hold the candidate first, because isLineToLineOverlap and
            // isLineToRectOverlap read it.
            LinePred.UpDateLineData(SigLine);
            if (sigLines.FindIndex(0, sigLineIndex, isLineToLineOverlap) != -1)
                return (false);
            if (sigLines.FindIndex(sigLineIndex + 1, sigLines.Count - sigLineIndex - 1, isLineToLineOverlap) != -1)
                return (false);
            if (rectMarks.FindIndex(isLineToRectOverlap) != -1)
                return (false);

            return (true);
        }

        public void GetAvailableTrigsInPage(ref List<string> TrigStrList)
        {
            MetaDatCont.ExportAvailableTrigsList(ref TrigStrList);


        }

        /// <summary>
        /// This and AttachCurrMarkToTrig make the same container call, linking the container's
        /// current item to the trigger at the given rectangle. The current area must already be the
        /// line or mark.
        /// </summary>
        public bool AttachCurrLineToTrig(int xMinTrig, int yMinTrig, int xMaxTrig, int yMaxTrig, bool isGlplTrig)
        {
            return (MetaDatCont.AttachTrigToCurrId(xMinTrig, yMinTrig, xMaxTrig, yMaxTrig, isGlplTrig));
        }
        public bool AttachCurrMarkToTrig(int xMinTrig, int yMinTrig, int xMaxTrig, int yMaxTrig, bool isGlplTrig)
        {
            return (MetaDatCont.AttachTrigToCurrId(xMinTrig, yMinTrig, xMaxTrig, yMaxTrig, isGlplTrig));

        }
        /// <summary>
        /// Calls AttachCurrIdToTrig with the given rectangle, a different container method from the
        /// two above.
        /// </summary>
        public bool AttachCurrMarkIdToTrig(int xMin, int yMin, int xMax, int yMax, bool isGlplTrig)
        {
            return (MetaDatCont.AttachCurrIdToTrig(xMin, yMin, xMax, yMax, isGlplTrig));
        }

        /// <summary>
        /// Looks the line up in the container by its left point. When no line is selected, the ref
        /// outputs keep their values.
        /// </summary>
        public void GetCurrLineAttachedTrigCoards(ref int x1, ref int y1, ref int x2, ref int y2)
        {
            if (currWorkingObject == CurrObject.Line)
            {
                Point pt = sigLines[sigLineIndex].getLineCoardsLeft(100);
                MetaDatCont.GetIdAttachedTrig(pt.X, pt.Y, ref x1, ref y1, ref x2, ref y2);
            }
        }
        /// <summary>
        /// These pass-throughs read or write the container's current area, not rectMarkIndex. They
        /// act on whatever SetCurrArea last chose, which can be a line chosen by an export method.
        /// </summary>
        public string GetCurrMarkAttachedTrigText()
        {
            return MetaDatCont.GetCurrIdAttachedTrigText();
        }
        public string GetCurrMarkFieldText()
        {
            return MetaDatCont.GetCurrIdFieldName();
        }
        public string GetCurrMarkText()
        {
            return MetaDatCont.GetCurrAreaText();
        }
        public void SetCurrMarkDataFieldName(string ODataField)
        {
            MetaDatCont.SetCurrIdFieldName(ODataField);
        }
        public void SetCurrMarkText(string Ntext)
        {
            MetaDatCont.SetCurrMarkText(Ntext);
        }
        public void DetachCurrMarkTrig()
        {
            MetaDatCont.DettachCurrIdTrig();
        }
        /// <summary>
        /// Names the field by rectangle rather than by the current area.
        /// </summary>
        public bool SetCurrMarkDataFieldName(int xMin, int yMin, int xMax, int yMax, string FieldName)
        {
            return MetaDatCont.SetIdFieldName(xMin, yMin, xMax, yMax, FieldName);
        }
        public bool SetCurrMarkImgFieldData(int xMin, int yMin, int xMax, int yMax,
            string imgSrcStr, string imgTypeStr)
        {
            return MetaDatCont.SetImageFieldData(xMin, yMin, xMax, yMax, imgSrcStr, imgTypeStr);
        }
        public bool IsCurrMarkAttachedToTrig()
        {
            return (MetaDatCont.IsCurrIdAttachedToTrig());
        }
        public bool IsCurrMarkAttachedToTrigGlpl()
        {
            return (MetaDatCont.IsCurrIdAttachedToTrigGlpl());
        }
        public void GetCurrMarkAttachedTrigCoards(ref int xMinT, ref int yMinT, ref int xMaxT, ref int yMaxT)
        {
            MetaDatCont.GetCurrIdAttachedTrigCoards(ref xMinT, ref yMinT, ref xMaxT, ref yMaxT);
        }

        /// <summary>
        /// areaMark must be an element of rectMarks for IndexOf to find it, because the Rect state
        /// makes later calls index rectMarks with rectMarkIndex.
        /// </summary>
        public void SetCurrMarkArea(AreaMark areaMark)
        {
            rectMarkIndex = rectMarks.IndexOf(areaMark);
            sigLineIndex = -1;
            int xMin = 0;
            int yMin = 0;
            int xMax = 0;
            int yMax = 0;
            areaMark.GetRectCoards(100, ref xMin, ref yMin, ref xMax, ref yMax);
            MetaDatCont.SetCurrArea(xMin, yMin, xMax, yMax, areaMark.AreaType);
            currWorkingObject = CurrObject.Rect;
        }
        /// <summary>
        /// Matches a mark with exactly these coordinates and type, and the same need for a match
        /// holds. The container moves to this rectangle whether or not the list has it.
        /// </summary>
        public void SetCurrMarkArea(int xMin, int yMin, int xMax, int yMax, MetaDataType metaDataType)
        {
            rectMarkIndex = rectMarks.FindIndex(delegate(AreaMark areaMark)
            {
                int xMinL = 0;
                int yMinL = 0;
                int xMaxL = 0;
                int yMaxL = 0;
                areaMark.GetRectCoards(100, ref xMinL, ref yMinL, ref xMaxL, ref yMaxL);
                if (xMinL == xMin && yMinL == yMin && xMaxL == xMax && yMaxL == yMax && areaMark.AreaType == metaDataType)
                    return true;
                return false;

            });
            sigLineIndex = -1;
            MetaDatCont.SetCurrArea(xMin, yMin, xMax, yMax, metaDataType);
            currWorkingObject = CurrObject.Rect;
        }


        #region exportXml
        /// <summary>
        /// Wraps the container's document-id output in a Page element that carries the page number.
        /// </summary>
        public void ExportDocIdsToXML(ref XmlTextWriter xmlWriter, TextFileHandle InTextFile)
        {
            xmlWriter.WriteStartElement("Page");
            xmlWriter.WriteAttributeString("PgNum", pageNum.ToString());
            MetaDatCont.ExportDocIdsToXML(pageNum, ref xmlWriter, InTextFile);
            xmlWriter.WriteEndElement();
        }
        /// <summary>
        /// Writes one SignLine per line inside SIG_WIZ_DATA. A line on a trigger gets offsets from
        /// the trigger text's page position: a box xMin of 300 with the text at x 250 gives
        /// XminOfst 50. Other lines get absolute coordinates. Afterwards the container's current
        /// area is the last line, not the user's selection.
        /// </summary>
        public void ExportPageSigLinesToXML(ref XmlTextWriter xmlWriter, TextFileHandle InTextFile)
        {
            xmlWriter.WriteStartElement("SIG_WIZ_DATA");
            xmlWriter.WriteAttributeString("LineOfst", "20");
            int xMin = 0;
            int yMin = 0;
            int xMax = 0;
            int yMax = 0;


            foreach (HLineMark LineElm in sigLines)
            {

                // The written box comes from GetOverLapRectCoards, while the container is looked
                // up by the line's end points.
                LineElm.GetOverLapRectCoards(ref xMin, ref yMin, ref xMax, ref yMax, 100);

                Point pt = LineElm.getLineCoardsLeft(100);
                Point pt2 = LineElm.getLineCoardsRight(100);

                // A false result aborts the export with an exception, leaving the open
                // SIG_WIZ_DATA element unclosed.
                if (!MetaDatCont.SetCurrArea(pt.X, pt.Y, pt2.X, pt2.Y, MetaDataType.SigLine))
                    throw new Exception("Should not fail check problem");




                // A line on a document-wide trigger is written as GlplTrig alone.
                if (MetaDatCont.IsCurrIdAttachedToTrigGlpl())
                    continue;
                if (MetaDatCont.IsCurrIdAttachedToTrig())
                {
                    int xStrT = 0;
                    int yStrT = 0;
                    int xEndT = 0;
                    int yEndT = 0;
                    int xMinPage = 0;
                    int yMinPage = 0;

                    MetaDatCont.GetCurrIdAttachedTrigCoards(ref xStrT, ref yStrT, ref xEndT, ref yEndT);
                    // searchTextCoards gives the page position of the trigger text, which is the
                    // origin for the offsets below.
                    InTextFile.searchTextCoards(PageNum, xStrT, yStrT, xEndT, yEndT, ref xMinPage, ref yMinPage);
                    xmlWriter.WriteStartElement("SignLine");
                    xmlWriter.WriteAttributeString("Type", "OfstTrig");

                    xmlWriter.WriteElementString("TrigWord", MetaDatCont.GetCurrIdAttachedTrigText());
                    // SigType is left out when the type is Unknown.
                    if (LineElm.SigBoxType != SigBoxType.Unknown) xmlWriter.WriteElementString("SigType", LineElm.SigBoxType.ToString());
                    xmlWriter.WriteElementString("XminOfst", (xMin - xMinPage).ToString());
                    xmlWriter.WriteElementString("YminOfst", (yMin - yMinPage).ToString());
                    xmlWriter.WriteElementString("XmaxOfst", (xMax - xMinPage).ToString());
                    xmlWriter.WriteElementString("YmaxOfst", (yMax - yMinPage).ToString());
                    xmlWriter.WriteEndElement();

                }
                else    // absloute coards
                {
                    xmlWriter.WriteStartElement("SignLine");
                    xmlWriter.WriteAttributeString("Type", "OfstDoc");
                    if (LineElm.SigBoxType != SigBoxType.Unknown) xmlWriter.WriteElementString("SigType", LineElm.SigBoxType.ToString());
                    xmlWriter.WriteElementString("Xmin", xMin.ToString());
                    xmlWriter.WriteElementString("Ymin", yMin.ToString());
                    xmlWriter.WriteElementString("Xmax", xMax.ToString());
                    xmlWriter.WriteElementString("Ymax", yMax.ToString());
                    xmlWriter.WriteEndElement();
                }


            }
            xmlWriter.WriteEndElement();
        }
        /// <summary>
        /// For each line on a document-wide trigger, writes a GlplTrig element straight into the
        /// writer, using the same offset math as ExportPageSigLinesToXML. The container then adds
        /// its own entries. No wrapping element is opened, and the container's current area ends on
        /// the last line.
        /// </summary>
        public void ExportPageGlplTrigToXML(ref XmlTextWriter xmlWriter, TextFileHandle InTextFile)
        {
            int xMin = 0;
            int yMin = 0;
            int xMax = 0;
            int yMax = 0;


            foreach (HLineMark LineElm in sigLines)
            {

                LineElm.GetOverLapRectCoards(ref xMin, ref yMin, ref xMax, ref yMax, 100);

                Point pt = LineElm.getLineCoardsLeft(100);
                Point pt2 = LineElm.getLineCoardsRight(100);

                if (!MetaDatCont.SetCurrArea(pt.X, pt.Y, pt2.X, pt2.Y, MetaDataType.SigLine))
                    throw new Exception("Should not fail check problem");




                if (MetaDatCont.IsCurrIdAttachedToTrigGlpl())
                {
                    int xStrT = 0;
                    int yStrT = 0;
                    int xEndT = 0;
                    int yEndT = 0;

                    int xMinPage = 0;   //minX of text block in the page
                    int yMinPage = 0;  //minY of text block in the page
                    MetaDatCont.GetCurrIdAttachedTrigCoards(ref xStrT, ref yStrT, ref xEndT, ref yEndT);
                    InTextFile.searchTextCoards(PageNum, xStrT, yStrT, xEndT, yEndT, ref xMinPage, ref yMinPage);

                    xmlWriter.WriteStartElement("GlplTrig");
                    xmlWriter.WriteAttributeString("LineOfst", "20");
                    // The Type attribute holds the enum name of MetaDataType.SigLine.
                    xmlWriter.WriteAttributeString("Type", MetaDataType.SigLine.ToString());

                    xmlWriter.WriteElementString("TrigWord", MetaDatCont.GetCurrIdAttachedTrigText());
                    if (LineElm.SigBoxType != SigBoxType.Unknown) xmlWriter.WriteElementString("SigType", LineElm.SigBoxType.ToString());
                    xmlWriter.WriteElementString("XminOfst", (xMin - xMinPage).ToString());
                    xmlWriter.WriteElementString("YminOfst", (yMin - yMinPage).ToString());
                    xmlWriter.WriteElementString("XmaxOfst", (xMax - xMinPage).ToString());
                    xmlWriter.WriteElementString("YmaxOfst", (yMax - yMinPage).ToString());
                    xmlWriter.WriteEndElement();

                }

            }
            MetaDatCont.ExportPageGlplTrigToXML(pageNum, ref xmlWriter, InTextFile);
        }
        public void ExportPageDataFieldsToXML(ref XmlTextWriter xmlWriter, TextFileHandle InTextFile)
        {
            MetaDatCont.ExportDataFieldsToXML(pageNum, ref xmlWriter, InTextFile);
        }
        public void ExportImgFieldsToXML(ref XmlTextWriter xmlWriter, TextFileHandle InTextFile)
        {
            MetaDatCont.ExportImgFieldsToXML(pageNum, ref xmlWriter, InTextFile);
        }
        /// <summary>
        /// Writes the container's workspace areas in an Areas element, then every line in
        /// SIG_WIZ_DATA with absolute coordinates. A linked line also gets the trigger's raw
        /// rectangle and the IsGlplTrig flag. Unlike ExportPageSigLinesToXML, no line is skipped,
        /// SigType is written even when Unknown, and no text search is done.
        /// </summary>
        public void ExportPageWrkSpcDataToXML(ref XmlTextWriter xmlWriter, TextFileHandle InTextFile)
        {
            xmlWriter.WriteStartElement("Areas");
            MetaDatCont.ExportWrkSpcdata(pageNum, ref xmlWriter, InTextFile);
            xmlWriter.WriteEndElement();
            xmlWriter.WriteStartElement("SIG_WIZ_DATA");
            xmlWriter.WriteAttributeString("LineOfst", "20");
            int xMin = 0;
            int yMin = 0;
            int xMax = 0;
            int yMax = 0;


            foreach (HLineMark LineElm in sigLines)
            {

                LineElm.GetOverLapRectCoards(ref xMin, ref yMin, ref xMax, ref yMax, 100);

                Point pt = LineElm.getLineCoardsLeft(100);
                Point pt2 = LineElm.getLineCoardsRight(100);

                if (!MetaDatCont.SetCurrArea(pt.X, pt.Y, pt2.X, pt2.Y, MetaDataType.SigLine))
                    throw new Exception("Should not fail check problem");



                xmlWriter.WriteStartElement("SignLine");

                xmlWriter.WriteElementString("SigType", LineElm.SigBoxType.ToString());
                xmlWriter.WriteElementString("Xmin", xMin.ToString());
                xmlWriter.WriteElementString("Ymin", yMin.ToString());
                xmlWriter.WriteElementString("Xmax", xMax.ToString());
                xmlWriter.WriteElementString("Ymax", yMax.ToString());
                if (MetaDatCont.IsCurrIdAttachedToTrig())
                {
                    int xMinT = 0;
                    int yMinT = 0;
                    int xMaxT = 0;
                    int yMaxT = 0;
                    MetaDatCont.GetCurrIdAttachedTrigCoards(ref xMinT, ref yMinT, ref xMaxT, ref yMaxT);
                    xmlWriter.WriteElementString("TrigWord", MetaDatCont.GetCurrIdAttachedTrigText());
                    xmlWriter.WriteElementString("XminTrig", xMinT.ToString());
                    xmlWriter.WriteElementString("YminTrig", yMinT.ToString());
                    xmlWriter.WriteElementString("XmaxTrig", xMaxT.ToString());
                    xmlWriter.WriteElementString("YmaxTrig", yMaxT.ToString());
                    // bool.ToString writes True or False.
                    xmlWriter.WriteElementString("IsGlplTrig", MetaDatCont.IsCurrIdAttachedToTrigGlpl().ToString());
                }
                xmlWriter.WriteEndElement();
            }
            xmlWriter.WriteEndElement();
        }
        #endregion

        /// <summary>
        /// True when any mark has the DocId type.
        /// </summary>
        public bool HaveDocId()
        {
            return !(rectMarks.FindIndex(
                delegate(AreaMark areaMark)
                {
                    if (areaMark.AreaType == MetaDataType.DocId)
                        return true;
                    return false;
                }) == -1);
        }

        /// <summary>
        /// Replaces the lines with those of AuxLinesList, in its order. sigLineIndex is not
        /// changed, so a selected index now refers to whichever line sits at that position.
        /// </summary>
        public void UpDateLineOrder(ref List<HLineMark> AuxLinesList)
        {
            sigLines.Clear();
            sigLines.AddRange(AuxLinesList);
        }

        public bool IsLineDefined()
        {
            return sigLines.Count > 0;
        }

        /// <summary>
        /// Checks rectMarkIndex rather than the selection kind, so it still works after
        /// ResetCurrntObjType. The flag goes to both the list entry and the container's current
        /// area.
        /// </summary>
        public bool SetCurrMarkNumericField(bool OIsNumeric)
        {
            if (rectMarkIndex == -1)
                return (false);
            rectMarks[rectMarkIndex].IsNumeric = OIsNumeric;
            MetaDatCont.SetCurrIdIsNumeric(OIsNumeric);

            return (true);
        }

        public bool GetCurrAreaIsNumeric()
        {
            if (rectMarkIndex == -1)
                return (false);
            return (rectMarks[rectMarkIndex].IsNumeric);
        }

        /// <summary>
        /// Looks the text up by type and rectangle, independent of the selection.
        /// </summary>
        public string GetMarkText(MetaDataType metaDataType, int xMin, int yMin, int xMax, int yMax)
        {
            return (MetaDatCont.GetAreaText(metaDataType, xMin, yMin, xMax, yMax));
        }

        public bool SetMarkText(MetaDataType metaDataType, int xMin, int yMin, int xMax, int yMax, string inText)
        {
            return (MetaDatCont.SetAreaText(metaDataType, xMin, yMin, xMax, yMax, inText));
        }
    }
}
