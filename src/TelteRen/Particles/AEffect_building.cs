/*
 * Creates the visual effects for building play as fixed recipes over three emitters supplied by
 * the constructor. Apart from steam, the methods repeat the recipes used for the base effects.
 * Random sizes, lifetimes and speeds come from the AHelper singleton's generator. No state is kept
 * between calls.
 */
using Microsoft.Xna.Framework;
using Obbelia.Helper;
using Obbelia.SystemProgram;

namespace TelteRen.Particles
{
    public class AEffect_building
    {
        readonly AEmitterSFX mSFX;
        readonly AEmitterLabel mLabel;
        readonly AEmitterPoint mPoint;
        public AEffect_building(AEmitterSFX emitterSFX, AEmitterLabel emitterLabel, AEmitterPoint emitterPoint)
        {
            mSFX = emitterSFX;
            mLabel = emitterLabel;
            mPoint = emitterPoint;
        }
        public void steam(Vector2 position, Vector2 direct)
        {
            AHelper sm = ASingleton<AHelper>.instance;
            for (int i = 0; i < 5; i++)
            {
                // Scale lies in [1.5, 3.5).
                float scale = (float)(sm.random.NextDouble() * 2) + 1.5f;
                // Lifetime is 400..599. The divisor is 50..299 and never zero, so the speed varies
                // roughly sixfold. For example, with size 100 and direct (1,0), velocity ranges
                // from about (0.33,0) to (2,0).
                mPoint.creationSteam(position, Color.HotPink,sm.random.Next(400,600),
                    ASpriteBatch.size* direct / sm.random.Next(50, 300),
                    scale);
            }
        }
        public void shift(Vector2 direct)
        {
            AHelper sm = ASingleton<AHelper>.instance;
            // Points are scattered over the whole viewport, not around a position.
            float width = ASpriteBatch.viewPort.X;
            float height = ASpriteBatch.viewPort.Y;
            for (int i = 0; i < 5; ++i)
            {
                Vector2 position = new Vector2(width * (float)sm.random.NextDouble(), height * (float)sm.random.NextDouble());
                // Alpha in [0.4, 0.7) and scale in [0.5, 1.0).
                float alpha = (float)(0.4 + 0.30 * sm.random.NextDouble());
                float scale = (float)(0.5 + 0.5 * sm.random.NextDouble());
                // Lifetime is 500..1999, because Next excludes 2000. All five points share one
                // velocity derived from direct.
                mPoint.creationPoint(position, Color.White * alpha, sm.random.Next(500, 2000),
                    ASpriteBatch.size * direct / 100.0f, 0, scale);
            }
        }
        public void shiftFlash(Vector2 direct)
        {
            AHelper sm = ASingleton<AHelper>.instance;
            float width = ASpriteBatch.viewPort.X;
            float height = ASpriteBatch.viewPort.Y;
            for (int i = 0; i < 5; ++i)
            {
                Vector2 position = new Vector2(width * (float)sm.random.NextDouble(), height * (float)sm.random.NextDouble());
                // The flash variant uses higher alpha [0.7, 1.0), larger scale [1, 3) and red
                // tint.
                float alpha = (float)(0.7 + 0.30 * sm.random.NextDouble());
                float scale = (float)(1 + 2 * sm.random.NextDouble());
                mPoint.creationPoint(position, Color.Red * alpha, sm.random.Next(500, 2000),
                    ASpriteBatch.size * direct / 100.0f, 0, scale);
            }
        }
        public void manualMoveBegin(Vector2 position, Color color)
        {
            mSFX.fx_blobs_2(position, color, 1.5f, 800);
        }
        public void bonusGravityUse(Vector2 position)
        {
            // setLayerDepth is applied to the returned effect. The first blob is given 0.2 and the
            // second 0.1, and the third is left at its default.
            mSFX.fx_blobs_8(position, Color.OrangeRed, 1.5f, 900).setLayerDepth(0.2f);
            mSFX.fx_blobs_2(position, Color.LightCoral, 1.2f, 700).setLayerDepth(0.1f);
            mSFX.fx_blobs_1(position, Color.Red, 1f, 800);
        }
        public void bonusGravityInc(Vector2 position)
        {
            AHelper sm = ASingleton<AHelper>.instance;
            // Yields four stars: per pass, one with random timing and one fixed at 900/700.
            for (int i = 0; i < 2; i++)
            {
                mPoint.creationStarAddiv(position, Color.Red, sm.random.Next(700, 1000),
                    sm.random.Next(600, 700));
                mPoint.creationStarAddiv(position, Color.Red, 900, 700);
            }
        }
        public void removeTerminator(Vector2 position)
        {
            AHelper sm = ASingleton<AHelper>.instance;
            // The explosion is offset randomly within a square 30% of ASpriteBatch.size wide,
            // centred on position.
            float size = ASpriteBatch.size*0.3f;
            Vector2 pos = position;
            pos += new Vector2((float) sm.random.NextDouble() * size - size / 2, (float) sm.random.NextDouble() * size - size / 2);
            mSFX.explo_fx_blue(pos, 2.5f, 700);
        }
        public void chocolateUse(Vector2 position)
        {
            // Five identical chocolate particles at the same spot.
            for (int i = 0; i < 5; i++)
            {
                mPoint.creationChocolate(position, 600, 400);
            }
        }
        public void boomCandy(Vector2 position)
        {
            AHelper sm = ASingleton<AHelper>.instance;
            // Eighteen particles in all: ten additive with random 300..499, then four pairs of red
            // and dark red.
            for (int i = 0; i < 10; i++)
            {
                mPoint.creationCandyAddiv(position, 600, sm.random.Next(300, 500));
            }
            for (int i = 0; i < 4; i++)
            {
                mPoint.creationCandy(position, 600,400,Color.Red);
                mPoint.creationCandy(position, 600, sm.random.Next(400, 500),Color.DarkRed);
            }
        }
    }
}
