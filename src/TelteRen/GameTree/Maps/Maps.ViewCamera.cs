/*
 * Maps between hex cells, board positions and screen pixels. cellToPosition and positionToCell
 * convert between cells and flat board coordinates. positionToScreen then shrinks each point
 * toward the board's horizontal centre by a factor that grows from 0.95 at the top to 1.0 at the
 * board's full height, and adds the pan offset that setHome centres and setRegion overrides. reset
 * caches the viewport and sprite size, so it has to run again whenever either changes.
 */
#define USE_DEBUG

#region Using Directives

using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Obbelia;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;
#endregion

namespace TelteRen.GameTree.Maps
{
    public class AViewCamera : ICamera
    {
        readonly ABoard mMap;

        Point mSizeScreen;

        float mBoardWidth, mBoardHeight;

        float mHeightFactor;
        Vector2 mPosition;

        const float cAspect = 0.05f;
        Vector2 mCentralPosition;

        #region Depth
        /// <summary>
        /// Base draw depth; depthFront and depthBack give values 0.35 either side, e.g. 0.05 and
        /// 0.75 around 0.4.
        /// </summary>
        public static float depth()
        {
            return 0.4f;
        }

        public static float depthFront(float depth)
        {
            return depth - 0.35f;
        }
        public static float depthBack(float depth)
        {
            return depth + 0.35f;
        }
        #endregion
        public AViewCamera(ABoard map)
        {
            mMap = map;

            reset();
        }

        public void reset()
        {
            mSizeScreen = ASpriteBatch.viewPort;

            mBoardWidth = mMap.width * ASpriteBatch.size;
            mBoardHeight = mMap.height * ASpriteBatch.size;

            // Stored as a reciprocal so scaling needs only a multiply; coef is then 0 at the top
            // and 1 at the board's height.
            mHeightFactor = 1.0f / mBoardHeight;

            mPosition = Vector2.Zero;
            mCentralPosition = Vector2.Zero;

            setHome();
        }

        public void resize()
        {
            reset();
        }

        public void setHome()
        {
            // The first width and height are replaced below by the span of a 10 by 10 hex block.
            // With size 64, width is 64 * 10 * sin60 = 554 and height is 64 * (10 + 5) = 960, so a
            // 1080 pixel wide screen gives x = (1080 - 554) / 2 = 263 in integer division.
            // Vertical centring uses the screen height plus 150 scaled pixels, or plus 50 in
            // landscape.
            int width = mMap.width * ASpriteBatch.size;
            int height = mMap.height * ASpriteBatch.size;

            double bl = ASpriteBatch.size;
            int n = 10;
            int m = 10;
            double a = bl * (n + m * cos60);
            width = (int)(bl * m * sin60);
            height = (int)a;

            int maxDown = mSizeScreen.X;
            int maxUp = mSizeScreen.Y + (int)(150 * ASpriteBatch.scale);
            if (ASpriteBatch.landscape)
            {
                maxUp = mSizeScreen.Y + (int)(50 * ASpriteBatch.scale);
            }

            mPosition = new Vector2((maxDown - width) / 2, (maxUp - height) / 2);
        }

        public void setRegion(Vector2 ptRegion)
        {
            mPosition = ptRegion;
        }
        public Vector2 screenRegion
        {
            get { return mPosition; }
        }

        /// <summary>
        /// Undoes positionToScreen step by step, taking the scale factor from the screen y after
        /// the pan is removed.
        /// </summary>
        public Vector2 screenToPosition(Point pixelScreen)
        {
            Vector2 xy = pixelScreen.toVector2() - mPosition;

            float coef = xy.Y * mHeightFactor;
            float kHeightScale = 0.95f + cAspect * coef;

            float z = 1.0f - kHeightScale;

            float w = xy.X - z * mBoardWidth / 2.0f;
            float wp = kHeightScale * mBoardWidth;
            float xPosition = ((1.0f / wp) * w) * mBoardWidth;

            float hp = kHeightScale * mBoardHeight;
            float yPosition = ((1.0f / hp) * xy.Y) * mBoardHeight;

            return new Vector2(xPosition, yPosition);
        }

        public Vector2 positionToMap(Vector2 pos)
        {
            return positionToScreen(pos) - mPosition;
        }

        public float positionToScale(Vector2 position)
        {
            float coef = mHeightFactor * position.Y;
            return 0.95f + cAspect * coef;
        }

        /// <summary>
        /// Worked example with size 64, so a board height of 704: y = 352 gives coef 0.5 and factor
        /// 0.975, and x is multiplied by that factor and shifted right by 0.0125 of the board
        /// width.
        /// </summary>
        public Vector2 positionToScreen(Vector2 position)
        {
            float coef = mHeightFactor * position.Y;
            float kHeightScale = 0.95f + cAspect * coef;

            float xz = position.X * kHeightScale;
            float xf = (1.0f - kHeightScale) * mBoardWidth / 2.0f;
            float x = xz + xf;
            float y = position.Y * kHeightScale;

            return new Vector2(x, y) + mPosition;
        }

        /// <summary>
        /// Converts pos and scale in place and reports whether the result lies inside the viewport.
        /// </summary>
        public bool getParticleScreen(ref Vector2 pos, ref float scale)
        {
            scale = positionToScale(pos);
            pos = positionToScreen(pos);
            return pos.X >= 0 && pos.Y >= 0 && pos.X < mSizeScreen.X && pos.Y < mSizeScreen.Y;
        }

        static readonly double sin60 = Math.Sqrt(3) * 0.5;
        static readonly double cos60 = 0.5;

        static readonly double sin30 = cos60;
        static readonly double cos30 = sin60;

        /// <summary>
        /// Axial hex layout: X steps along a 60 degree axis and Y runs straight down, so cell (2,3)
        /// with size 64 lands at about (110.9, 256).
        /// </summary>
        public Vector2 cellToPosition(Point ptCell)
        {
            double bl = ASpriteBatch.size;
            int i = ptCell.Y;
            int j = ptCell.X;
            double a = bl * (i + j * cos60);
            double b = bl * j * sin60;
            return new Vector2((float)b, (float)a);
        }
        /// <summary>
        /// Floors three projections scaled by 2 / size, one onto y and two onto the 60 degree axes,
        /// and combines them into a cell. Position (110.9, 256) gives r 8, a1 7 and a2 about 1,
        /// then q 3 and p 2, which is cell (2,3) again.
        /// </summary>
        public Point positionToCell(Vector2 position)
        {
            double bl = ASpriteBatch.size;
            double tY = position.Y, tX = position.X;
            int r = (int)Math.Floor(2 * tY / bl);
            int a1 = (int)Math.Floor(2 * (cos60 * tY + sin60 * tX) / bl);
            int a2 = (int)Math.Floor(2 * (cos60 * tY - sin60 * tX) / bl);
            int q = (int)Math.Floor((r + a2 + 2) / 3.0);
            int p = (int)Math.Floor((a1 - a2 + 1) / 3.0);
            return new Point(p, q);
        }

        public bool getPositionToScreen(ref Vector2 pos, ref float scale)
        {
            scale = positionToScale(pos);
            pos = positionToScreen(pos);
            return pos.X >= 0 && pos.Y >= 0 && pos.X < mSizeScreen.X && pos.Y < mSizeScreen.Y;
        }
    }
}
