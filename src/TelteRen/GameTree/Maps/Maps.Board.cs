/*
 * Holds an 11 by 11 grid of object references and a matching per-cell enabled flag, both stored
 * row-major at index x + y * width. Only a hexagon of 61 of these cells counts as playable.
 * Objects go in and out through addObject and removeObject, which let a subclass veto a change
 * through the onAddObject and onRemoveObject hooks and bump a change counter when it succeeds.
 * Lookups scan the whole array in row order, so where an instance or type appears more than once,
 * the first one found is what they report.
 */
#define USE_DEBUG

#region Using Directives

using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Obbelia;
using Obbelia.SystemProgram;
using Obbelia.GraphicsElement;
using Obbelia.Helper;

using TelteRen.GameTree.Score;
using TelteRen.GameTree.GameObject;
#endregion

namespace TelteRen.GameTree.Maps
{
    public class ABoard
    {
        /// <summary>
        /// Dimensions come from the field initializers (cWidth and cHeight), which run before this
        /// body, so len is 121 and every cell starts empty and disabled.
        /// </summary>
        public ABoard()
        {
            int len = mWidth * mHeight;
            mCell = new ABaseObject[len];
            mCellEnabled = new bool[len];
            for (int i = 0; i < len; i++)
            {
                mCell[i] = null;
                mCellEnabled[i] = false;
            }
        }

        /// <summary>
        /// Copies references only: both boards then share the same object instances, but the cell
        /// and flag arrays are new, so a later add or remove on one board does not show on the
        /// other.
        /// </summary>
        public ABoard(ABoard board)
        {
            mWidth = board.width;
            mHeight = board.height;
            mChangeID = board.mChangeID;
            int len = mWidth * mHeight;
            mCell = new ABaseObject[len];
            mCellEnabled = new bool[len];
            for (int i = 0; i < len; i++)
            {
                mCell[i] = board.mCell[i];
                mCellEnabled[i] = board.mCellEnabled[i];
            }
        }

        /// <summary>
        /// Overwrites the target's cells, flags and change counter with this board's; returns false
        /// without touching the target when it is null or its size differs.
        /// </summary>
        public bool cloneTo(ABoard board)
        {
            if (board == null)
                return false;
            int len = mWidth * mHeight;
            if (mWidth != board.mWidth || mHeight != board.mHeight)
                return false;
            board.mChangeID = mChangeID;
            for (int i = 0; i < len; i++)
            {
                board.mCell[i] = mCell[i];
                board.mCellEnabled[i] = mCellEnabled[i];
            }
            return true;
        }

        public int width
        {
            get { return mWidth; }
        }
        public int height
        {
            get { return mHeight; }
        }
        public Point size
        {
            get { return new Point(mWidth, mHeight); }
        }

        /// <summary>
        /// Grows by one on each successful add or remove and on each setEnabled call, so a caller
        /// can compare it with an earlier reading to learn whether the board changed.
        /// </summary>
        public int changeID
        {
            get { return mChangeID; }
        }
        public void changeUp()
        {
            mChangeID++;
        }

        /// <summary>
        /// Empties and disables every cell directly, without calling the remove hook, then lets a
        /// subclass reset its own state.
        /// </summary>
        public void clear()
        {
            for (int i = 0, len = mWidth * mHeight; i < len; i++)
            {
                mCell[i] = null;
                mCellEnabled[i] = false;
            }
            onClear();
        }
        protected virtual void onClear()
        {
        }

        /// <summary>
        /// The cell must lie inside the grid, since the index is not checked. The hook runs only
        /// when the cell is empty and obj is not null, because &amp;&amp; stops at the first false
        /// test; a hook returning false leaves both the board and the counter unchanged.
        /// </summary>
        public bool addObject(ABaseObject obj, Point ptCell)
        {
            if (mCell[ptCell.X + ptCell.Y * mWidth] == null && obj != null && onAddObject(obj, ptCell))
            {
                mCell[ptCell.X + ptCell.Y * mWidth] = obj;
                mChangeID++;
                return true;
            }
            return false;
        }
        protected virtual bool onAddObject(ABaseObject obj, Point ptCell)
        {
            return true;
        }

        /// <summary>
        /// Succeeds only when obj is the very instance stored at ptCell. After the hook agrees, the
        /// counter goes up and then the cell is cleared.
        /// </summary>
        public bool removeObject(ABaseObject obj, Point ptCell)
        {
            if (mCell[ptCell.X + ptCell.Y * mWidth] == obj && obj != null && onRemoveObject(obj, ptCell))
            {
                mChangeID++;
                mCell[ptCell.X + ptCell.Y * mWidth] = null;
                return true;
            }
            return false;
        }
        protected virtual bool onRemoveObject(ABaseObject obj, Point ptCell)
        {
            return true;
        }

        /// <summary>
        /// A subclass hook that refuses a removal leaves that object in place, so the board may
        /// still hold objects afterwards.
        /// </summary>
        public void removeObjectAll()
        {
            for (int i = 0, len = mWidth * mHeight; i < len; i++)
            {
                ABaseObject obj = mCell[i];
                if (obj != null)
                    removeObject(obj, positionObject(obj));
            }
        }
        /// <summary>
        /// Objects that are not on the board come back from positionObject as the empty point and
        /// are skipped.
        /// </summary>
        public void removeObjects(List<ABaseObject> list)
        {
            foreach (var value in list)
            {
                if (value != null)
                {
                    Point pt = positionObject(value);
                    if (!pt.isEmpty())
                        removeObject(value, pt);
                }
            }
        }

        /// <summary>
        /// Scans rows top to bottom, each one left to right, and returns the first cell holding
        /// this exact instance, or pointExt.empty() when no cell does.
        /// </summary>
        public Point positionObject(ABaseObject obj)
        {
            for (int y = 0; y < mHeight; y++)
            {
                for (int x = 0; x < mWidth; x++)
                {
                    if (mCell[x + y * mWidth] == obj)
                        return new Point(x, y);
                }
            }
            return pointExt.empty();
        }

        public ABaseObject getObject(Point ptCell)
        {
            return mCell[ptCell.X + ptCell.Y * mWidth];
        }
        public ABaseObject getObject(int x, int y)
        {
            return mCell[x + y * mWidth];
        }

        public bool isObject(Point ptCell)
        {
            return mCell[ptCell.X + ptCell.Y * mWidth] != null;
        }
        public bool isObject(int x, int y)
        {
            return mCell[x + y * mWidth] != null;
        }
        public bool isObject(ABaseObject objCheck)
        {
            for (int i = 0, len = mWidth * mHeight; i < len; i++)
                if (mCell[i] == objCheck)
                    return true;
            return false;
        }

        public List<ABaseObject> getObjectsAll()
        {
            List<ABaseObject> pool = new List<ABaseObject>();
            foreach (var value in mCell)
                if (value != null)
                    pool.Add(value);
            return pool;
        }
        /// <summary>
        /// Matches the exact runtime type only, so subclasses of fromType are left out, unlike in
        /// countObjectsFromType.
        /// </summary>
        public List<ABaseObject> getObjectsFromType(Type fromType)
        {
            List<ABaseObject> pool = new List<ABaseObject>();
            foreach (var value in mCell)
                if (value != null && value.GetType() == fromType)
                    pool.Add(value);
            return pool;
        }

        public int countObjectsFromType(Type fromType)
        {
            int count = 0;
            foreach (var value in mCell)
                if (value != null)
                {
                    Type t = value.GetType();
                    // Counts subclasses too, so for the same type this count can exceed the length
                    // of the list from getObjectsFromType.
                    if (t == fromType || t.IsSubclassOf(fromType))
                        count++;
                }
            return count;
        }

        public ABaseObject getObjectFromType(Type fromType)
        {
            foreach (var value in mCell)
                if (value != null && value.GetType() == fromType)
                    return value;
            return null;
        }

        public bool isObjectFromType(Type fromType)
        {
            foreach (var value in mCell)
                if (value != null && value.GetType() == fromType)
                    return true;
            return false;
        }

        public bool isBusy()
        {
            foreach (var value in mCell)
                if (value != null && value.onIsBusy())
                    return true;
            return false;
        }

        /// <summary>
        /// Calls onSelected(false) on every object, whether or not it reported itself selected.
        /// </summary>
        public void clearSelected()
        {
            bool select = false;
            foreach (var value in mCell)
                if (value != null)
                {
                    if (value.onIsSelected())
                        select = true;
                    value.onSelected(false);
                }
        }

        public bool isSelected()
        {
            foreach (var value in mCell)
                if (value != null && value.onIsSelected())
                    return true;
            return false;
        }

        /// <summary>
        /// Only enabled cells need filling: an empty disabled cell does not stop the board being
        /// full, and a board with no enabled cell counts as full.
        /// </summary>
        public bool isFull()
        {
            for (int i = 0, len = mCell.Length; i < len; i++)
                if (mCell[i] == null && mCellEnabled[i])
                    return false;
            return true;
        }

        public bool isAvailableGrowrh()
        {
            foreach (var value in mCell)
                if (value != null && value.onIsAvailableGrowrh())
                    return true;
            return false;
        }

        /// <summary>
        /// Walks the grid row by row, so the list is ordered by y, then x.
        /// </summary>
        public List<Point> freeCels()
        {
            List<Point> pool = new List<Point>();
            int width = this.width;
            int height = this.height;
            for (int j = 0; j < height; j++)
                for (int i = 0; i < width; i++)
                    if (!isObject(i, j) && isEnabled(i, j) && isCorrectPos(new Point(i, j)))
                        pool.Add(new Point(i, j));
            return pool;
        }

        public bool isEnabled(Point ptCell)
        {
            if (!isCorrectPos(ptCell))
                return false;
            return mCellEnabled[ptCell.X + ptCell.Y * mWidth];
        }
        /// <summary>
        /// Applies the same hexagon test as isCorrectPos inline before reading the flag, so cells
        /// outside the hexagon always report disabled.
        /// </summary>
        public bool isEnabled(int x, int y)
        {
            if (x + y < 6 || x + y > 14 || x < 1 || y < 1 || x > 9 || y > 9)
                return false;
            return mCellEnabled[x + y * mWidth];
        }

        /// <summary>
        /// Writes the flag without a shape or bounds check, and bumps the change counter even when
        /// the value is unchanged.
        /// </summary>
        public void setEnabled(int x, int y, bool value)
        {
            mCellEnabled[x + y * mWidth] = value;
            mChangeID++;
        }
        public void setEnabled(Point ptCell, bool value)
        {
            mCellEnabled[ptCell.X + ptCell.Y * mWidth] = value;
            mChangeID++;
        }
        public int countEnabled()
        {
            int count = 0;
            foreach (bool value in mCellEnabled)
                if (value)
                    count++;
            return count;
        }

        /// <summary>
        /// The six offsets to a cell's neighbours on this hex grid, in turn around the cell;
        /// entries three apart are opposites, e.g. (0,-1) and (0,1).
        /// </summary>
        public static Point[] ray = new Point[]
        {
                new Point(0,-1), new Point(1,-1), new Point(1,0), new Point(0,1), new Point(-1,1), new Point(-1,0)
        };

        public bool isCorrectPos(Point ptCell)
        {
            int x = ptCell.X, y = ptCell.Y;
            // Keeps 1 <= x <= 9, 1 <= y <= 9 and 6 <= x + y <= 14, a hexagon of radius 4 around
            // (5,5) with 61 cells. For example, (1,4) fails because x + y is 5, while (1,5) and
            // (9,5) pass.
            if (x + y < 6 || x + y > 14 || x < 1 || y < 1 || x > 9 || y > 9)
                return false;
            // Also keeps the point inside the grid array.
            if (ptCell.X < 0 || ptCell.X >= mWidth || ptCell.Y < 0 || ptCell.Y >= mHeight)
                return false;
            return true;
        }

        #region Private
        const int cWidth = 11;
        const int cHeight = 11;

        /// <summary>
        /// Both arrays hold width * height entries in row-major order; readonly fixes the arrays,
        /// not their contents.
        /// </summary>
        readonly ABaseObject[] mCell;
        readonly bool[] mCellEnabled;
        int mChangeID = 0;
        readonly int mWidth = cWidth;
        readonly int mHeight = cHeight;
        #endregion
    }
}
