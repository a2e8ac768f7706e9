/*
 * Labels a grid by flood fill and walks labeled cells back toward the start. Call create first,
 * then setWall for blocked cells, then startWave from a start cell, and only then query isPath and
 * nextPath. startWave labels the start 1 and gives each free cell it reaches one more than the
 * label of the cell that reached it. nextPath steps toward the start by moving to a lower label.
 * Labeled cells are no longer 0, so each new wave needs create and the walls again.
 */
using Microsoft.Xna.Framework;
using Obbelia.Collections;

namespace Obbelia.Path
{
    public class APathWave
    {
        private int mWidth;
        private int mHeight;
        /// <summary>
        /// Row-major grid: 0 means free and unreached, -1 means wall, and a positive value is the
        /// wave label.
        /// </summary>
        private int[] mCell;
        private ACollectionConstLength<TNode> mNodes = new ACollectionConstLength<TNode>(100);

        public APathWave()
        {

        }

        public void create(int width, int height)
        {
            mWidth = width;
            mHeight = height;
            // For example, 10 by 8 gives 80 cells. A larger array left from an earlier call is
            // kept, and only its first 80 cells are cleared.
            int _count = mWidth * mHeight;
            if (mCell == null || mCell.Length < _count)
            {
                mCell = new int[_count];
            }
            for (int i = 0; i < _count; i++)
            {
                mCell[i] = 0;
            }
        }
        public void setWall(int x, int y, bool wall)
        {
            mCell[x + y * mWidth] = wall ? -1 : 0;
        }
        public void setWall(Point ptCell, bool wall)
        {
            setWall(ptCell.X, ptCell.Y, wall);
        }
        public bool isPath(int x, int y)
        {
            // Walls (-1) and unreached cells (0) are not on a path. There is no bounds check, so x
            // and y must lie inside the grid.
            if (mCell[x + y * mWidth] <= 0)
            {
                return false;
            }
            return true;
        }
        public bool isPath(Point ptCell)
        {
            return isPath(ptCell.X, ptCell.Y);
        }
        public Point nextPath(Point ptCell)
        {
            int x = ptCell.X;
            int y = ptCell.Y;

            int id = mCell[x + y * mWidth];
            // A label of 1 is the start, and 0 or -1 means unreached or wall, so the cell is
            // returned unchanged.
            if (id <= 1)
            {
                return ptCell;
            }
            // A neighbor wins only if its label is positive and lower than the best so far.
            // Outside the grid getCell returns -1, so edges are skipped. With label 5 and both
            // left and right at 4, right is taken and left is not lower.
            int value = getCell(x + 1, y);
            if (value > 0 && value < id)
            {
                id = value;
                ptCell.X = x + 1;
            }

            value = getCell(x - 1, y);
            if (value > 0 && value < id)
            {
                id = value;
                ptCell.X = x - 1;
            }

            value = getCell(x, y + 1);
            if (value > 0 && value < id)
            {
                id = value;
                ptCell.Y = y + 1;
            }

            value = getCell(x, y - 1);
            if (value > 0 && value < id)
            {
                id = value;
                ptCell.Y = y - 1;
            }

            return ptCell;
        }
        private int getCell(int x, int y)
        {
            if (x >= 0 && x < mWidth && y >= 0 && y < mHeight)
            {
                return mCell[x + y * mWidth];
            }
            return -1;
        }
        public void startWave(Point ptCell)
        {
            startWave(ptCell.X, ptCell.Y);
        }
        public void startWave(int startX, int startY)
        {
            mNodes.clear();

            TNode node = mNodes.getNew();
            node.id = 1;
            node.x = startX;
            node.y = startY;
            // The start gets label 1 so that makeNode never queues it again.
            mCell[startX + startY * mWidth] = 1;

            while (mNodes.count > 0)
            {
                TNode current = mNodes[0];
                int x = current.x;
                int y = current.y;
                int id = current.id + 1;

                mNodes.remove(current);

                makeNode(x + 1, y, id);
                makeNode(x - 1, y, id);
                makeNode(x, y + 1, id);
                makeNode(x, y - 1, id);
            }
        }

        private void makeNode(int x, int y, int id)
        {
            if (x >= 0 && x < mWidth && y >= 0 && y < mHeight)
            {
                int cellId = x + y * mWidth;
                // Only free, unlabeled cells are queued, so each cell is labeled once and walls
                // stop the wave.
                if (mCell[cellId] == 0)
                {
                    TNode node = mNodes.getNew();
                    node.x = x;
                    node.y = y;
                    node.id = id;
                    mCell[cellId] = id;
                }
            }
        }
        private class TNode : AElementConstLength
        {
            public int x;
            public int y;
            public int id;
        }
    }

}
