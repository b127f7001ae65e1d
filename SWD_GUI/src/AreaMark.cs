/*
 * Keeps a rectangle in absolute image coordinates (its size at 100% zoom) and turns it into
 * display coordinates by multiplying by a zoom percent and dividing by 100. For mouse work, the
 * caller first sets the image limits with setLimXY and the start point with setStartMovePoint. It
 * then feeds each new mouse position to setMovePoint or one of the resize methods. Each of these
 * measures the change from the last stored position, clamps it to the limits and then stores the
 * new position. The hit tests let the caller choose between moving and resizing; the dragging,
 * resizing and selected flags are only stored and read here.
 */
using System;
using System.Drawing;

namespace SWD_GUI
{
    public class AreaMark
    {
        /// <summary>
        /// Corners in absolute units; the min edges count as inside, and the max edges are
        /// exclusive for isInsideMark and inclusive for isInMark.
        /// </summary>
        private int xMinAbs;
        private int yMinAbs;
        private int xMaxAbs;
        private int yMaxAbs;

        private int LimX;   // Set maximum X & Y limit for the Mark, same as image size for zoom 100%
        private int LimY;

        /// <summary>
        /// These three flags are only set, cleared and read through their methods; nothing in this
        /// class acts on them.
        /// </summary>
        private bool isDragging;
        private bool isResizing;
        private bool isSelected;
        private MetaDataType areaType;
        private bool isNumeric;

        public MetaDataType AreaType
        {
            get { return areaType; }
            set { areaType = value; }
        }
        public bool IsNumeric { get { return isNumeric; } set { isNumeric = value; } }

        // Holds last X,Y Drag Location 
        private int xMoveAbs = -1;
        /// <summary>
        /// Stays at -1 until setStartMovePoint or a move call stores a real mouse position.
        /// </summary>
        private int yMoveAbs = -1;

        /// <summary>
        /// LimX and LimY also stay 0 here until setLimXY is called.
        /// </summary>
        public AreaMark()
        {
            //default contractor
            xMinAbs = yMinAbs = xMaxAbs = yMaxAbs = 0;
        }

        /// <summary>
        /// Copies every field except the dragging, resizing and selected flags, which start false
        /// in the new mark.
        /// </summary>
        public AreaMark(AreaMark inMark)
        {
            xMinAbs = inMark.xMinAbs;
            yMinAbs = inMark.yMinAbs;
            xMaxAbs = inMark.xMaxAbs;
            yMaxAbs = inMark.yMaxAbs;
            xMoveAbs = inMark.xMoveAbs;
            yMoveAbs = inMark.yMoveAbs;
            LimX = inMark.LimX;
            LimY = inMark.LimY;
            areaType = inMark.areaType;
            isNumeric = inMark.isNumeric;
        }

        /// <summary>
        /// Limits are left at 0 and the stored mouse position at -1.
        /// </summary>
        public AreaMark(int xMin, int yMin, int xMax, int yMax)
        {
            xMinAbs = xMin;
            yMinAbs = yMin;
            xMaxAbs = xMax;
            yMaxAbs = yMax;
            areaType = MetaDataType.UnKnown;
        }
        public AreaMark(int xMin, int yMin, int xMax, int yMax, MetaDataType type)
        {
            xMinAbs = xMin;
            yMinAbs = yMin;
            xMaxAbs = xMax;
            yMaxAbs = yMax;
            areaType = type;
        }

        /// <summary>
        /// Same copy as the copy constructor, but isNumeric and the three state flags keep this
        /// mark's own values.
        /// </summary>
        public void UpDateMarkData(AreaMark inMark)
        {
            xMinAbs = inMark.xMinAbs;
            yMinAbs = inMark.yMinAbs;
            xMaxAbs = inMark.xMaxAbs;
            yMaxAbs = inMark.yMaxAbs;
            xMoveAbs = inMark.xMoveAbs;
            yMoveAbs = inMark.yMoveAbs;
            LimX = inMark.LimX;
            LimY = inMark.LimY;
            areaType = inMark.areaType;
        }

        // get coordinates of center line
        public Point getLineCoardsLeft(int imagePer)
        {
            // Left end of a horizontal line through the vertical middle, set 20 absolute units in
            // when the mark is at least 20 wide. Example: xMin 100, yMin 50, yMax 70 at 50% gives
            // x = 120*50/100 = 60 and y = (120*50/2)/100 = 30.
            if (xMaxAbs - xMinAbs < 20)
                return new Point(xMinAbs * imagePer / 100, ((yMinAbs + yMaxAbs) * imagePer / 2) / 100);
            else
                return new Point(((xMinAbs + 20) * imagePer) / 100, ((yMinAbs + yMaxAbs) * imagePer / 2) / 100);
        }

        /// <summary>
        /// Right end, set 20 units in from xMaxAbs; with xMax 300 at 50%, x = 280*50/100 = 140.
        /// Narrower marks use the raw edges, so the line spans the whole width.
        /// </summary>
        public Point getLineCoardsRight(int imagePer)
        {
            if (xMaxAbs - xMinAbs < 20)
                return new Point(xMaxAbs * imagePer / 100, ((yMinAbs + yMaxAbs) * imagePer / 2) / 100);
            else
                return new Point(((xMaxAbs - 20) * imagePer) / 100, ((yMinAbs + yMaxAbs) * imagePer / 2) / 100);
        }
        /// <summary>
        /// In absolute units, on either side of the bottom or right edge.
        /// </summary>
        private const int resizeMargin = 6;               // limit of mouse resize area

        /// <summary>
        /// Each corner is scaled and truncated before the size is taken, so the size can differ
        /// from a scaled width. Example: xMin 3, xMax 8 at 150% gives x1 4, x2 12, width 8 rather
        /// than 7.5.
        /// </summary>
        public Rectangle GetRect(int imagePer)
        {
            int x1 = (xMinAbs * imagePer) / 100;
            int y1 = (yMinAbs * imagePer) / 100;
            int x2 = (xMaxAbs * imagePer) / 100;
            int y2 = (yMaxAbs * imagePer) / 100;
            return new Rectangle(x1, y1, x2 - x1, y2 - y1);
        }
        public void GetRectCoards(int imagePer, ref int xMin, ref int yMin, ref int xMax, ref int yMax)
        {
            xMin = (xMinAbs * imagePer) / 100;
            yMin = (yMinAbs * imagePer) / 100;
            xMax = (xMaxAbs * imagePer) / 100;
            yMax = (yMaxAbs * imagePer) / 100;
        }



        /// <summary>
        /// Upper bounds for moves and resizes; a clamped max edge ends at limit - 1.
        /// </summary>
        public void setLimXY(int limX, int limY)
        {
            LimX = limX;
            LimY = limY;
        }

        /// <summary>
        /// Must be called before the first setMovePoint or resize call, or the first delta is
        /// measured from -1.
        /// </summary>
        public void setStartMovePoint(int xNew, int yNew)
        {
            xMoveAbs = xNew;
            yMoveAbs = yNew;
        }

        public bool isInsideMark(int x, int y)
        {
            if (xMinAbs <= x && x < xMaxAbs && yMinAbs <= y && y < yMaxAbs)
                return true;
            else
                return false;
        }
        public bool isInMark(int x, int y)
        {
            if (xMinAbs <= x && x <= xMaxAbs && yMinAbs <= y && y <= yMaxAbs)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Hits within resizeMargin on either side of the bottom edge, and only over the half-open x
        /// range.
        /// </summary>
        public bool isOnBottomEdgeMark(int x, int y)
        {
            if (xMinAbs <= x && x < xMaxAbs && Math.Abs(yMaxAbs - y) <= resizeMargin)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Mirrors the bottom-edge test: within resizeMargin of xMaxAbs on either side, over the
        /// half-open y range.
        /// </summary>
        public bool isOnRightEdgeMark(int x, int y)
        {
            if (yMinAbs <= y && y < yMaxAbs && Math.Abs(xMaxAbs - x) <= resizeMargin)
                return true;
            else
                return false;
        }

        //Perform Mark Movement
        public void setMovePoint(int xNew, int yNew)
        {
            // Delta from the last stored mouse position, not from the mark's own corners.
            int deltaX = xNew - xMoveAbs;
            int deltaY = yNew - yMoveAbs;

            // Check image Limits
            if ((xMaxAbs + deltaX) > LimX || (yMaxAbs + deltaY) > LimY ||
                 (xMinAbs + deltaX) < 0 || (yMinAbs + deltaY) < 0)
            {
                // With 1 point margin
                deltaX = ((xMaxAbs + deltaX) > LimX) ? (LimX - xMaxAbs - 1) : deltaX;
                // Example: LimX 500, xMax 495, delta 10 gives delta 4, so xMax ends at 499, one
                // short of the limit.
                deltaY = ((yMaxAbs + deltaY) > LimY) ? (LimY - yMaxAbs - 1) : deltaY;
                // The low-side checks run after the high-side ones and override them. Example:
                // xMin 3, delta -5 gives delta -3, so xMin lands on 0.
                deltaX = ((xMinAbs + deltaX) < 0) ? (-1 * xMinAbs) : deltaX;
                deltaY = ((yMinAbs + deltaY) < 0) ? (-1 * yMinAbs) : deltaY;
            }

            // perform Move of Marked Area
            xMinAbs += deltaX;
            // All four corners shift by the same delta, so the size never changes during a move.
            yMinAbs += deltaY;
            xMaxAbs += deltaX;
            yMaxAbs += deltaY;

            // set lastknown mouse position for futere drag
            xMoveAbs = xNew;
            // Stored even when the delta was clamped, so the next delta counts from the pointer
            // and the clamped distance is not made up later.
            yMoveAbs = yNew;
        }
        public void setVerticalResizeMove(int xNew, int yNew)
        {
            // Only the bottom edge moves; the top stays fixed.
            int deltaY = yNew - yMoveAbs;

            // Check image limits each step
            if ((yMaxAbs + deltaY) > LimY)
            {
                // Example: LimY 400, yMax 395, delta 10 gives delta 4, and yMax becomes 399.
                deltaY = LimY - yMaxAbs - 1;
            }
            else if ((yMaxAbs + deltaY) <= yMinAbs)
            {
                // Keeps the height at least 1. Example: yMin 100, yMax 110, delta -15 gives delta
                // -9, and yMax becomes 101.
                deltaY = (yMinAbs - yMaxAbs) + 1;
            }

            // Perform Drag
            yMaxAbs += deltaY;

            // set last know mouse position
            xMoveAbs = xNew;
            yMoveAbs = yNew;
        }


        /// <summary>
        /// Same rules as the vertical resize, applied to the right edge with LimX and xMinAbs.
        /// </summary>
        public void setHorizontalResizeMove(int xNew, int yNew)
        {
            int deltaX = xNew - xMoveAbs;

            // Check Image limits every step
            if ((xMaxAbs + deltaX) > LimX)
            {
                deltaX = LimX - xMaxAbs - 1;
            }
            // check if drag past limit
            else if ((xMaxAbs + deltaX) <= xMinAbs)
            {
                deltaX = (xMinAbs - xMaxAbs) + 1;
            }
            // perform draging
            xMaxAbs += deltaX;

            // stor last know position
            xMoveAbs = xNew;
            yMoveAbs = yNew;
        }
        /// <summary>
        /// The vertical call overwrites the stored position. Restoring it lets the horizontal call
        /// measure its delta from the same start, and the final stored position is the new one.
        /// </summary>
        public void setDiagonalResizeMove(int xNew, int yNew)
        {
            int xHold = xMoveAbs;
            int yHold = yMoveAbs;
            setVerticalResizeMove(xNew, yNew);
            xMoveAbs = xHold;
            yMoveAbs = yHold;
            setHorizontalResizeMove(xNew, yNew);
        }
        public void setDragging()
        {
            isDragging = true;
        }

        public bool IsDragging()
        {
            return isDragging;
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
            return isResizing;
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
            return isSelected;
        }
        public void resetSelected()
        {
            isSelected = false;
        }

        /// <summary>
        /// Endpoints of the center line at 100%, in absolute units; both ends share the same y.
        /// </summary>
        public void GetAbsLineCoards(ref int xMin, ref int y, ref int xMax)
        {
            Point lcoord = getLineCoardsLeft(100);
            Point rcoord = getLineCoardsRight(100);

            xMin = lcoord.X;
            y = lcoord.Y;
            xMax = rcoord.X;
        }
        /// <summary>
        /// Replaces the corners as given; the limits and the stored mouse position are left
        /// unchanged.
        /// </summary>
        public void setRect(int xMin, int yMin, int xMax, int yMax)
        {
            xMinAbs = xMin;
            yMinAbs = yMin;
            xMaxAbs = xMax;
            yMaxAbs = yMax;
        }

        /// <summary>
        /// Uses the same scale-then-truncate rule as GetRect, so it matches that rectangle's
        /// Location.
        /// </summary>
        public Point GetTopLeftPoint(int imagePer)
        {
            return new Point((imagePer * xMinAbs) / 100, (imagePer * yMinAbs) / 100);
        }
    }
}
