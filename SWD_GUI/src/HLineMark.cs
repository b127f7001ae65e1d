/*
 * Models a horizontal line mark on an image, together with a surrounding overlap rectangle, and
 * handles hit-testing, dragging and resizing it. All coordinates are kept in unscaled image units;
 * the getters scale them by a zoom percentage, so xMinAbs 250 at imagePer 40 gives 250*40/100 =
 * 100, truncated. A drag or resize begins with setLimXY and setStartMovePoint; each pointer move
 * then passes the new position to setMovePoint or a resize method, which applies the change since
 * the stored point, clamps it to the limits and stores the new point. The dragging, resizing and
 * selected flags are kept for the caller and are not read by the move logic.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;


namespace SWD_GUI
{
    // This class could be used for line between two points inside a drawing window.
    public class HLineMark
    {
        /// <summary>
        /// The line's two x ends and its single y, in unscaled image units.
        /// </summary>
        private int xMinAbs, xMaxAbs;
        private int yAbs;
        /// <summary>
        /// Pointer position of the last applied step; -1 until setStartMovePoint or a move sets it.
        /// </summary>
        private int xMoveAbs = -1;
        private int yMoveAbs = -1;
        /// <summary>
        /// Limits of the drawing area, set by setLimXY; moves and resizes keep the rectangle's
        /// right and bottom edges from passing them.
        /// </summary>
        private int LimX;
        private int LimY;
        /// <summary>
        /// Overlap rectangle corners, -1 until SetOverLapRectCoards is called.
        /// </summary>
        private int xMinRectAbs = -1;
        private int yMinRectAbs = -1;
        private int xMaxRectAbs = -1;
        private int yMaxRectAbs = -1;
        private bool isDragging;
        private bool isResizing;
        private bool isSelected;
        private SigBoxType sigBxType;
        public SigBoxType SigBoxType { get { return sigBxType; } set { sigBxType = value; } }
        /// <summary>
        /// Copies geometry, limits, move point and box type; the dragging, resizing and selected
        /// flags start false in the copy.
        /// </summary>
        public HLineMark(HLineMark inLine)
        {
            this.xMinAbs = inLine.xMinAbs;
            this.xMaxAbs = inLine.xMaxAbs;
            this.yAbs = inLine.yAbs;
            this.xMoveAbs = inLine.xMoveAbs;
            this.yMoveAbs = inLine.yMoveAbs;
            this.LimX = inLine.LimX;
            this.LimY = inLine.LimY;
            this.xMinRectAbs = inLine.xMinRectAbs;
            this.yMinRectAbs = inLine.yMinRectAbs;
            this.xMaxRectAbs = inLine.xMaxRectAbs;
            this.yMaxRectAbs = inLine.yMaxRectAbs;
            this.sigBxType = inLine.SigBoxType;
        }

        /// <summary>
        /// Copies the same fields as the copy constructor and keeps this object's own three flags.
        /// </summary>
        public void UpDateLineData(HLineMark inLine)
        {
            this.xMinAbs = inLine.xMinAbs;
            this.xMaxAbs = inLine.xMaxAbs;
            this.yAbs = inLine.yAbs;
            this.xMoveAbs = inLine.xMoveAbs;
            this.yMoveAbs = inLine.yMoveAbs;
            this.LimX = inLine.LimX;
            this.LimY = inLine.LimY;
            this.xMinRectAbs = inLine.xMinRectAbs;
            this.yMinRectAbs = inLine.yMinRectAbs;
            this.xMaxRectAbs = inLine.xMaxRectAbs;
            this.yMaxRectAbs = inLine.yMaxRectAbs;
            this.sigBxType = inLine.sigBxType;
        }

        /// <summary>
        /// Copies everything, including the dragging, resizing and selected flags.
        /// </summary>
        public void CopyLineData(HLineMark inLine)
        {
            this.xMinAbs = inLine.xMinAbs;
            this.xMaxAbs = inLine.xMaxAbs;
            this.yAbs = inLine.yAbs;
            this.xMoveAbs = inLine.xMoveAbs;
            this.yMoveAbs = inLine.yMoveAbs;
            this.LimX = inLine.LimX;
            this.LimY = inLine.LimY;
            this.xMinRectAbs = inLine.xMinRectAbs;
            this.yMinRectAbs = inLine.yMinRectAbs;
            this.xMaxRectAbs = inLine.xMaxRectAbs;
            this.yMaxRectAbs = inLine.yMaxRectAbs;
            this.isDragging = inLine.isDragging;
            this.isResizing = inLine.isResizing;
            this.isSelected = inLine.isSelected;
            this.sigBxType = inLine.sigBxType;
        }

        public HLineMark()
        {
            xMinAbs = yAbs = xMaxAbs = 0;
        }

        /// <summary>
        /// The left end scaled by imagePer percent, with integer division truncating.
        /// </summary>
        public Point getLineCoardsLeft(int imagePer)
        {
            return (new Point(xMinAbs * imagePer / 100, yAbs * imagePer / 100));
        }

        public Point getLineCoardsRight(int imagePer)
        {
            return (new Point(xMaxAbs * imagePer / 100, yAbs * imagePer / 100));
        }

        //This constructor could be use when some alignment algorithm needed.
        public HLineMark(int xMin, int y, int xMax)
        {
            // The rectangle and move point keep their -1 start values.
            this.xMinAbs = xMin;
            this.yAbs = y;
            this.xMaxAbs = xMax;
        }

        public void setLimXY(int limX, int limY)
        {
            LimX = limX;
            LimY = limY;
        }

        public void setStartMovePoint(int xNew, int yNew)
        {
            xMoveAbs = xNew;
            yMoveAbs = yNew;
        }

        // Check whether coards with in horizontal line mark or not.
        public bool isInsideHLineMark(int x, int y)
        {
            // Uses a 6-unit vertical tolerance; x must lie in [xMinAbs, xMaxAbs), so the right end
            // point itself is excluded, unlike in isInsideHLineEdge.
            if (((xMinAbs <= x) && (x < xMaxAbs)) && (Math.Abs(yAbs - y) <= 6))
                return true;
            return false;
        }

        // Check whether coards with in horizontal line mark or
        // edge of horizontal line mark or not.
        public bool isInsideHLineEdge(int x, int y)
        {
            // The same test as isInsideHLineMark, except that x == xMaxAbs also counts.
            if (((xMinAbs <= x) && (x <= xMaxAbs)) && (Math.Abs(yAbs - y) <= 6))
                return true;
            return false;
        }

        // Check whether coards with in right edge of horizontal line
        // mark or not.
        public bool isOnRightEdgeHLineMark(int x, int y)
        {
            // True near the line's right end (within 6 in both x and y), or near the rectangle's
            // right side at any y within its vertical span.
            if (((Math.Abs(yAbs - y) <= 6) && (Math.Abs(xMaxAbs - x) <= 6))
                || (((y >= yMinRectAbs) && (y <= yMaxRectAbs)) && (Math.Abs(xMaxRectAbs - x) <= 6)))
                return true;
            return false;
        }

        // Horizontal line move. The move is clamped to the
        // limits of the drawing area.
        public void setMovePoint(int xNew, int yNew)
        {
            int xDiff = xNew - xMoveAbs;
            int yDiff = yNew - yMoveAbs;
            // If the rectangle would leave the area, only the offending deltas are clamped: past
            // the right or bottom limit the edge lands one unit inside it, and below zero the left
            // or top edge lands on 0. Example: LimX 500, xMaxRectAbs 480, pointer +30 gives 510 >
            // 500, so xDiff = 500 − 480 − 1 = 19 and the edge ends at 499. The line and the
            // rectangle always shift by the same deltas.
            if ((xMaxRectAbs + xDiff > LimX) ||
               (yMaxRectAbs + yDiff > LimY) ||
               (xMinRectAbs + xDiff < 0) ||
               (yMinRectAbs + yDiff < 0))
            {
                xDiff = (xMaxRectAbs + xDiff > LimX) ? (LimX - xMaxRectAbs - 1) : xDiff;
                yDiff = (yMaxRectAbs + yDiff > LimY) ? (LimY - yMaxRectAbs - 1) : yDiff;
                xDiff = (xMinRectAbs + xDiff < 0) ? -1 * (xMinRectAbs) : xDiff;
                yDiff = (yMinRectAbs + yDiff < 0) ? -1 * (yMinRectAbs) : yDiff;
            }
            xMinAbs = xMinAbs + xDiff;
            yAbs = yAbs + yDiff;
            xMaxAbs = xMaxAbs + xDiff;
            xMinRectAbs = xMinRectAbs + xDiff;
            yMinRectAbs = yMinRectAbs + yDiff;
            xMaxRectAbs = xMaxRectAbs + xDiff;
            yMaxRectAbs = yMaxRectAbs + yDiff;
            // The raw pointer position is stored, not the clamped one, so the clamped part of a
            // move is not carried into the next step.
            xMoveAbs = xNew;
            yMoveAbs = yNew;
        }

        // Overlap rectangle resize with up/down curser.
        public void setVerticalResizeMove(int xNew, int yNew)
        {
            // Only the bottom edge moves; the top edge stays.
            int yDiff = yNew - yMoveAbs;
            // The bottom is clamped to one unit inside LimY and kept at least one unit below the
            // top. Example: yMin 100, yMax 140, pointer up 50 gives 90 ≤ 100, so yDiff = 100 − 140
            // + 1 = −39 and yMax becomes 101.
            if ((yMaxRectAbs + yDiff > LimY))
            {
                yDiff = LimY - yMaxRectAbs - 1;
            }
            else if (yMaxRectAbs + yDiff <= yMinRectAbs)
            {
                yDiff = yMinRectAbs - yMaxRectAbs + 1;
            }
            yMaxRectAbs = yMaxRectAbs + yDiff;
            // Recentres the line in the rectangle; with 100 and 101 this gives 100 by integer
            // division.
            yAbs = (yMaxRectAbs + yMinRectAbs) / 2;
            xMoveAbs = xNew;
            yMoveAbs = yNew;
        }

        // Overlap rectangle resize with left/right curser.
        public void setHorizontalResizeMove(int xNew, int yNew)
        {
            // Moves the line's right end and the rectangle's right side together; the left sides
            // stay.
            int xDiff = xNew - xMoveAbs;
            // The right side is clamped to one unit inside LimX, and if it would reach or pass
            // xMinAbs it is pulled to end at xMinAbs − 1.
            if (xMaxRectAbs + xDiff > LimX)
            {
                xDiff = LimX - xMaxRectAbs - 1;
            }
            else if (xMaxRectAbs + xDiff <= xMinAbs)
            {
                xDiff = xMinAbs - xMaxRectAbs - 1;
            }
            // A refused step returns before the move point is updated, so the next delta is
            // measured from the older point. Example: xMinAbs 100, xMaxAbs 130, pointer −15 gives
            // length 15 < 20, so nothing changes.
            if (xMaxAbs + xDiff - xMinAbs < 20) // To keep minimum length as 20
                return;
            xMaxAbs = xMaxAbs + xDiff;
            xMaxRectAbs = xMaxRectAbs + xDiff;
            xMoveAbs = xNew;
            yMoveAbs = yNew;
        }

        /// <summary>
        /// Coordinates are in unscaled units; the move clamps and the rectangle hit tests read
        /// these values.
        /// </summary>
        public void SetOverLapRectCoards(int xMin, int yMin, int xMax, int yMax)
        {
            xMinRectAbs = xMin;
            yMinRectAbs = yMin;
            xMaxRectAbs = xMax;
            yMaxRectAbs = yMax;
        }

        /// <summary>
        /// Writes the corners scaled by imagePer percent into the ref parameters.
        /// </summary>
        public void GetOverLapRectCoards(ref int xMin, ref int yMin, ref int xMax, ref int yMax, int imagePer)
        {
            xMin = xMinRectAbs * imagePer / 100;
            yMin = yMinRectAbs * imagePer / 100;
            xMax = xMaxRectAbs * imagePer / 100;
            yMax = yMaxRectAbs * imagePer / 100;
        }

        /// <summary>
        /// Width and height come from the scaled corners, so truncation can differ from scaling the
        /// width itself: x from 1 to 2 at 50% gives 0 to 1, width 1, where 1*50/100 would give 0.
        /// </summary>
        public Rectangle GetRect(int imagePer)
        {
            int xMin = xMinRectAbs * imagePer / 100;
            int yMin = yMinRectAbs * imagePer / 100;
            int xMax = xMaxRectAbs * imagePer / 100;
            int yMax = yMaxRectAbs * imagePer / 100;
            return (new Rectangle(xMin, yMin, xMax - xMin, yMax - yMin));
        }

        public void setDragging()
        {
            isDragging = true;
        }

        public bool IsDragging()
        {
            return (isDragging);
        }

        public void resetDragging()
        {
            isDragging = false;
        }

        public void setResizing()
        {
            isResizing = true;
        }

        public bool IsResizing()
        {
            return (isResizing);
        }

        public void resetResizing()
        {
            isResizing = false;
        }

        public void setSelected()
        {
            isSelected = true;
        }

        public bool IsSelected()
        {
            return (isSelected);
        }

        public void resetSelected()
        {
            isSelected = false;
        }

        //Reset previous modification
        public void setCoards(int xMin, int y, int xMax)
        {
            // Resets the line and clears the three flags; the rectangle, limits and move point
            // keep their values.
            xMinAbs = xMin;
            yAbs = y;
            xMaxAbs = xMax;
            resetSelected();
            resetResizing();
            resetDragging();
        }

        // To check line1 joint to line2
        internal bool IsLineOverlap(HLineMark LinePred)
        {
            // Lines overlap only on the same y and when their x ranges share a point, with
            // touching ends counting. Example: this line from 10 to 50 and LinePred from 50 to 80
            // give true through the first test. The third test covers this line containing
            // LinePred.
            if (yAbs == LinePred.yAbs)
            {
                if (((LinePred.xMinAbs <= xMinAbs) && (xMinAbs <= LinePred.xMaxAbs)) ||
                    ((LinePred.xMinAbs <= xMaxAbs) && (xMaxAbs <= LinePred.xMaxAbs)) ||
                    ((xMinAbs <= LinePred.xMinAbs) && (LinePred.xMaxAbs <= xMaxAbs)))
                    return (true);
            }
            return (false);
        }

        // Check whether coards with in horizontal line mark rectangle or not.
        public bool isInsideHLineRect(int xPred, int yPred)
        {
            // Inclusive on all four sides, in unscaled units.
            if ((xPred >= xMinRectAbs) && (xPred <= xMaxRectAbs) &&
                (yPred >= yMinRectAbs) && (yPred <= yMaxRectAbs))
                return true;
            return false;
        }

        // Check whether coards with bottom edge of Hlinebox icon or not.
        public bool isOnBottomEdgeHLineRect(int xAbs, int yAbs)
        {
            // The parameter yAbs hides the field of the same name, so the passed y is compared
            // with the rectangle's bottom; x must lie in [xMinRectAbs, xMaxRectAbs).
            if (((xMinRectAbs <= xAbs) && (xAbs < xMaxRectAbs)) &&
                (Math.Abs(yMaxRectAbs - yAbs) <= 6))
                return true;
            return false;
        }

        // Overlap rectangle resize with diagonal curser.
        public void setDiagonalResizeMove(int xNew, int yNew)
        {
            // Both resizes must start from the same pointer position, so the vertical step's
            // update of the move point's x is undone before the horizontal step; its y stays, as
            // the vertical change is applied even when the horizontal step is refused.
            int xTemp = xMoveAbs;
            setVerticalResizeMove(xNew, yNew);
            xMoveAbs = xTemp;
            setHorizontalResizeMove(xNew, yNew);
        }
    }
}
