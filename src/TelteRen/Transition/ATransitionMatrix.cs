/*
 * Screen transition that covers the screen with scrolling columns of cells cut from the gui_matrix
 * sprite, then clears them. State runs show, then wait, then hide, then close. Show ends once
 * every column has wrapped at least once. Wait lasts at least 500 ms and until isLoadContent
 * reports true, calling addScreen on each update. Hide stops the columns wrapping so they slide
 * off, and close follows when none is visible. Column positions advance inside ALine.render, so
 * the state checks in onUpdate progress only while draw is being called.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia.Helper;
using Obbelia.SystemProgram;

namespace TelteRen.Transition
{
    public class ATransitionMatrix : ATransition
    {
        #region state
        private EState mState;
        #endregion
        #region fading
        private readonly List<ALine> mLines = new List<ALine>();
        #endregion
        #region wait
        private const int cTimeWait = 500;
        private TimeSpan mTimeWait = TimeSpan.Zero;
        #endregion
        public ATransitionMatrix(AScreen screen)
            : base(screen)
        {
        }
        protected override void onStart(Vector2 touch)
        {
            // The texture is loaded before toShow builds columns that render from it.
            spriteLoadForced(sprite.gui_matrix);
            toShow();
        }
        public override void spriteUnload(int hContent)
        {
            // An unload request reloads the sprite, so the transition keeps its texture while
            // other content changes.
            spriteLoadForced(sprite.gui_matrix);
        }
        protected override void onUpdate(TimeSpan gameTime)
        {
            switch (mState)
            {
            case EState.show:
                // An early return keeps the show state until every column reports full.
                foreach (ALine element in mLines)
                {
                    if (element.isFull() == false)
                        return;
                }
                toWait();
                break;
            case EState.wait:
                // Called on every wait update, not once.
                addScreen();
                mTimeWait -= gameTime;
                // Both conditions must hold. If loading takes two seconds, the columns keep
                // scrolling well past the 500 ms minimum.
                if (mTimeWait.TotalMilliseconds < 0 && isLoadContent())
                    toHide();
                break;
            case EState.hide:
                // Closing waits until every column has left the screen.
                foreach (ALine element in mLines)
                {
                    if (element.isVisible())
                        return;
                }
                close();
                break;
            }
        }
        public override void draw(ASpriteBatch spriteBatch)
        {
            spriteBatch.begin();
            foreach (ALine element in mLines)
            {
                element.render(spriteBatch);
            }
            spriteBatch.end();
        }
        protected void toShow()
        {
            AHelper sm = ASingleton<AHelper>.instance;
            mState = EState.show;
            mLines.Clear();
            // Columns are ALine.width apart, plus one to cover the remainder. At scale 1, width is
            // 14 (128/9 in integer division), so an 800-pixel viewport gives 57 + 1 = 58 columns.
            int countLines = (int)(ASpriteBatch.viewPort.X / ALine.width) + 1;
            for (int i = 0; i < countLines; i++)
                mLines.Add(new ALine(i));
            // Indices are drawn with repetition, so up to half the columns switch to scrolling
            // upward. Picking one twice just restarts it.
            for (int i = 0; i < countLines / 2; i++)
            {
                int id = sm.random.Next(countLines);
                mLines[id].moveUp();
            }
        }
        protected void toWait()
        {
            mState = EState.wait;
            mTimeWait = TimeSpan.FromMilliseconds(cTimeWait);
        }
        protected void toHide()
        {
            mState = EState.hide;
            foreach (ALine element in mLines)
            {
                element.hide();
            }
        }
        #region ALine
        class ALine
        {
            private const int cTextureWidth = 128;
            private const int cTextureHeight = 256;
            /// <summary>
            /// Number of cells across the texture.
            /// </summary>
            private const int cCols = 9;
            /// <summary>
            /// Bounds of the random divisor for column speed. Next excludes the max, so 100..199.
            /// </summary>
            private const int cSpeedMin = 100;
            private const int cSpeedMax = 200;
            private readonly int mCol;
            /// <summary>
            /// One texture cell index (0..8) per row, drawn top to bottom.
            /// </summary>
            private readonly int[] mRows;
            /// <summary>
            /// Screen Y of the column's top edge.
            /// </summary>
            private float mPos;
            private float mSpeed;
            private bool mStoping;
            private bool mVisible;
            private bool mFull;
            public static float width {
                // Integer division makes cells 14 texture pixels wide before scaling.
                get { return ASpriteBatch.scale * (cTextureWidth / cCols); }
            }
            public ALine(int col)
            {
                AHelper sm = ASingleton<AHelper>.instance;
                mCol = col;
                // Rows that fit the viewport height, plus two extras so the column still covers
                // the screen while it scrolls by a row. For example, 480 / 256 at scale 1 gives 1,
                // so 3 rows.
                int countRows = (int)(ASpriteBatch.viewPort.Y / (cTextureHeight * ASpriteBatch.scale));
                countRows += 2;
                mRows = new int[countRows];
                for (int i = 0; i < countRows; i++)
                {
                    mRows[i] = sm.random.Next(cCols);
                }
                // Every column starts scrolling down, and toShow flips some of them to moveUp.
                moveDown();
            }
            public bool isFull()
            {
                return mFull;
            }
            public bool isVisible()
            {
                return mVisible;
            }
            public void hide()
            {
                mStoping = true;
            }
            public void moveDown()
            {
                AHelper sm = ASingleton<AHelper>.instance;
                float speed = sm.random.Next(cSpeedMin, cSpeedMax);
                // mSpeed is in unscaled units per millisecond: 256/100 = 2.56 down to 256/199 ≈
                // 1.29.
                mSpeed = cTextureHeight / speed;
                // Starts fully above the screen, with the bottom edge at Y = 0.
                mPos = - cTextureHeight * ASpriteBatch.scale * mRows.Length;
                mStoping = false;
                mVisible = true;
                mFull = false;
            }
            private void updateMoveDown()
            {
                // Nothing happens until the top edge reaches the screen top.
                if (mPos < 0)
                    return;
                // When stopping, the column no longer wraps and just slides down. It goes
                // invisible once its top passes the viewport bottom.
                if (mStoping)
                {
                    if (mPos > ASpriteBatch.viewPort.Y)
                        mVisible = false;
                    return;
                }
                int countRows = mRows.Length;
                // Moving back one row and shifting the cells down keeps the visible pattern
                // continuous while it scrolls forever. A new random cell enters at the top.
                mPos -= cTextureHeight * ASpriteBatch.scale;
                for (int i = countRows - 1; i > 0; i--)
                {
                    mRows[i] = mRows[i - 1];
                }
                AHelper sm = ASingleton<AHelper>.instance;
                mRows[0] = sm.random.Next(cCols);
                // Set after the first wrap, when the column has reached the top of the screen.
                mFull = true;
            }
            public void moveUp()
            {
                AHelper sm = ASingleton<AHelper>.instance;
                float speed = sm.random.Next(cSpeedMin, cSpeedMax);
                mSpeed = -cTextureHeight / speed;
                // Starts with its top edge at the viewport bottom and moves upward (negative
                // speed).
                mPos = ASpriteBatch.viewPort.Y;
                mStoping = false;
                mVisible = true;
                mFull = false;
            }
            private void updateMoveUp()
            {
                // Wrapping is due only once the top edge has risen a full row above the screen.
                if (mPos > - cTextureHeight * ASpriteBatch.scale)
                    return;
                int countRows = mRows.Length;
                if (mStoping)
                {
                    float height = cTextureHeight * ASpriteBatch.scale * countRows;
                    // When stopping, the column is hidden once it lies entirely above the screen.
                    if (mPos < -height)
                        mVisible = false;
                    return;
                }
                // Moving down one row and shifting cells up mirrors updateMoveDown. A new random
                // cell appears at the bottom.
                mPos += cTextureHeight * ASpriteBatch.scale;
                for (int i = 0; i < countRows - 1; i++)
                {
                    mRows[i] = mRows[i + 1];
                }
                AHelper sm = ASingleton<AHelper>.instance;
                mRows[countRows - 1] = sm.random.Next(cCols);
                mFull = true;
            }
            public void render(ASpriteBatch spriteBatch)
            {
                if (mVisible == false)
                    return;
                // Movement uses this frame's elapsed time, so columns move only while being drawn.
                mPos += (float)(mSpeed * spriteBatch.gameTime.TotalMilliseconds);
                if (mSpeed > 0)
                    updateMoveDown();
                else
                    updateMoveUp();
                Texture2D tex = spriteBatch.getSprite(sprite.gui_matrix);
                float scale = ASpriteBatch.scale;
                Vector2 pos = new Vector2(mCol * width, mPos);
                float rectSize = cTextureWidth / cCols;
                float shift = cTextureHeight * ASpriteBatch.scale;
                foreach (int element in mRows)
                {
                    // Selects the cell's horizontal slice across the full texture height.
                    Rectangle sourceRect = new Rectangle((int)(element * rectSize), 0, (int)rectSize, cTextureHeight);
                    spriteBatch.Draw(tex, pos, sourceRect, Color.White, 0f,
                        Vector2.Zero, scale, SpriteEffects.None, 0f);
                    // Rows are stacked downward from mPos, one scaled texture height apart.
                    pos.Y += shift;
                }
            }

        }
        #endregion
        private enum EState
        {
            show,
            wait,
            hide,
        }

    }

}
