/*
 * Draws the board floor: one ground tile for each playable hex cell, placed through the camera.
 * Each tile's image depends on the cell's enabled flag, and its opacity fades out under an object
 * and back in on an empty cell. The per-cell arrays share the board's row-major layout, so one
 * index reads land type, shift and opacity for the same cell. jitter and match both restart one
 * shared animation, whose value scales how far each tile is pushed by its shift.
 */
#define USE_DEBUG

#region Using Directives

using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Obbelia;
using Obbelia.SystemProgram;
using Obbelia.GraphicsElement;
using Obbelia.Helper;
#endregion

namespace TelteRen.GameTree.Maps
{
    public class AGround
    {
        readonly ABoard mMap;

        public enum ELand
        {
            none,
            grass,
            brown,
            dirt,
            stone,
            wall,
            wood,
            cloud,
        };
        readonly ELand[] mLandType;

        readonly Vector2[] mLandShift;
        readonly float[] mAlpha;

        readonly AAnimationLoopSin2 mAnim = new AAnimationLoopSin2(200);

        public AGround(ABoard map)
        {
            mMap = map;
            // The board's size is read once here, so these arrays stay sized for the board as it
            // was at construction.
            mLandType = createLandType(mMap.width, mMap.height);
            mLandShift = createLand(mMap.width, mMap.height);
            mAlpha = createAlpha(mMap.width, mMap.height);
        }

        private ELand[] createLandType(int width, int height)
        {
            ELand[] pool = new ELand[width * height];
            for (int j = 0; j < height; j++)
                for (int i = 0; i < width; i++)
                    pool[j * width + i] = ELand.grass;
            return pool;
        }

        private Vector2[] createLand(int width, int height)
        {
            AHelper helper = ASingleton<AHelper>.instance;
            int len = width * height;
            Vector2[] pool = new Vector2[len];
            for (int i = 0; i < len; i++)
            {
                float x = (helper.random.Next(0, 5) - 2) * 1.5f;
                pool[i] = new Vector2(x, helper.random.Next(0, 5) * -3f);

                pool[i] = Vector2.Zero;
            }
            return pool;
        }

        /// <summary>
        /// Opacity starts at 0, so every tile fades in from invisible over its first draws.
        /// </summary>
        private float[] createAlpha(int width, int height)
        {
            int len = width * height;
            float[] pool = new float[len];
            for (int i = 0; i < len; i++)
                pool[i] = 0;
            return pool;
        }

        public void setLandType(ELand type, Point pos)
        {
            setLandType(type, pos.X, pos.Y);
        }
        public void setLandType(ELand type, int x, int y)
        {
            mLandType[x + y * mMap.width] = type;
        }

        public void jitter()
        {
            mAnim.startOnce();
        }

        public void match()
        {
            mAnim.startOnce();
        }

        public void update(TimeSpan gameTime)
        {
        }
        public void draw(ASpriteBatch spriteBatch, AViewCamera camera)
        {
            spriteBatch.begin();

            renderBoard(spriteBatch, camera, 0.5f);

            spriteBatch.end();
        }

        public void renderBoard(ASpriteBatch spriteBatch, AViewCamera camera, float depth)
        {
            // The fade step per draw is gameTime's milliseconds divided by 600: a 16 ms value
            // moves opacity by about 0.027.
            float time = (float)(1.0f / 600.0f * spriteBatch.gameTime.TotalMilliseconds);
            mAnim.update(spriteBatch.gameTime);
            // Reads the animation's current value through its explicit conversion to float.
            float alpha = (float)mAnim;

            Vector2 v = new Vector2(64, 64);
            int width = mMap.width;
            int height = mMap.height;

            // Each row is drawn 0.0002 lower in depth than the one above it. min (0.0022 for 11
            // rows) raises the start so that the value is still not below zero after all rows:
            // depth 0.5 runs from 0.5022 down to 0.5002 on the last row, and depth 0 ends at 0.
            float grad = 0.0001f * 2;
            float min = height * grad;
            float dep = Math.Max(min, depth + min);

            int index = 0;
            for (int j = 0; j < height; j++)
            {
                for (int i = 0; i < width; i++)
                {
                    // index counts every grid cell, skipped ones included, so idx stays equal to j
                    // * width + i and lines up with the per-cell arrays.
                    int idx = index;
                    index++;

                    Point ptCell = new Point(i, j);
                    if (mMap.isCorrectPos(ptCell))
                    {
                        Vector2 pos = camera.cellToPosition(new Point(i, j));
                        Vector2 scr = camera.positionToScreen(pos);
                        float scale = camera.positionToScale(pos);

                        Vector2 shf = mLandShift[idx] * ASpriteBatch.scale;
                        // The offset is scaled by (1 - alpha): at alpha 1 the tile sits on its
                        // cell, and at 0 it is moved by the full shift.
                        scr += shf * (1 - alpha);

                        UInt32 idImage = sprite.ground_white;

                        if (!mMap.isEnabled(ptCell))
                            idImage = sprite.ground_space;

                        float mul = mAlpha[idx];
                        // Occupied cells fade toward 0 and empty ones toward 1, each clamped, and
                        // the array is written only while a fade is in progress.
                        if (mMap.isObject(ptCell))
                        {
                            if (mul > 0)
                            {
                                mul -= time;
                                if (mul < 0)
                                    mul = 0;
                                mAlpha[idx] = mul;
                            }
                        }
                        else
                        {
                            if (mul < 1)
                            {
                                mul += time;
                                if (mul > 1)
                                    mul = 1;
                                mAlpha[idx] = mul;
                            }
                        }

                        spriteBatch.drawSprite(idImage, scr, Color.White * mul, 0, v, ASpriteBatch.scale * scale, dep);
                    }
                }
                dep -= grad;
            }
        }
    }
}
