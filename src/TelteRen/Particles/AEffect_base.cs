/*
 * Builds gameplay visual effects from fixed recipes, each public method spawning labels, points or
 * sprite effects through the three emitters given to the constructor. Lifetimes, positions, alphas
 * and scales are drawn from the shared AHelper singleton's random generator, so repeated calls
 * differ in detail but not in particle count. The methods keep no state between calls and can be
 * used in any order.
 */
using Microsoft.Xna.Framework;
using Obbelia.Helper;
using Obbelia.SystemProgram;

namespace TelteRen.Particles
{
    public class AEffect_base
    {
        readonly AEmitterSFX mSFX;
        readonly AEmitterLabel mLabel;
        readonly AEmitterPoint mPoint;
        public AEffect_base(AEmitterSFX emitterSFX, AEmitterLabel emitterLabel, AEmitterPoint emitterPoint)
        {
            mSFX = emitterSFX;
            mLabel = emitterLabel;
            mPoint = emitterPoint;
        }
        public void scoreUp(int score, Vector2 position)
        {
            // The velocity (0,-50)/200 works out to (0,-0.25): a slow drift toward the top of the
            // screen.
            mLabel.creationLabel(score, position, Color.White, 1000,
                new Vector2(0, -50) / 200.0f, 0.5f);
        }
        public void shift(Vector2 direct)
        {
            AHelper sm = ASingleton<AHelper>.instance;
            // The viewport size is the scatter area, so the five points land uniformly anywhere on
            // screen rather than near a given position.
            float width = ASpriteBatch.viewPort.X;
            float height = ASpriteBatch.viewPort.Y;
            for (int i = 0; i < 5; ++i)
            {
                Vector2 position = new Vector2(width * (float)sm.random.NextDouble(), height * (float)sm.random.NextDouble());
                // Alpha falls in [0.4, 0.7) and scale in [0.5, 1.0), giving faint, small points.
                float alpha = (float)(0.4+0.30*sm.random.NextDouble());
                float scale = (float)(0.5 + 0.5 * sm.random.NextDouble());
                // Random.Next excludes its upper bound, so lifetimes run from 500 to 1999. Every
                // point shares the same velocity, ASpriteBatch.size * direct / 100.
                mPoint.creationPoint(position, Color.White * alpha, sm.random.Next(500, 2000),
                    ASpriteBatch.size*direct / 100.0f, 0, scale);
            }
        }
        /// <summary>
        /// Same scatter as shift, but red, brighter (alpha [0.7, 1.0)) and larger (scale [1, 3)).
        /// </summary>
        public void shiftFlash(Vector2 direct)
        {
            AHelper sm = ASingleton<AHelper>.instance;
            float width = ASpriteBatch.viewPort.X;
            float height = ASpriteBatch.viewPort.Y;
            for (int i = 0; i < 5; ++i)
            {
                Vector2 position = new Vector2(width * (float)sm.random.NextDouble(), height * (float)sm.random.NextDouble());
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
            // Three stacked blobs: setLayerDepth is chained on each returned effect, and the last
            // one keeps its default depth.
            mSFX.fx_blobs_8(position, Color.OrangeRed, 1.5f, 900).setLayerDepth(0.2f);
            mSFX.fx_blobs_2(position, Color.LightCoral, 1.2f, 700).setLayerDepth(0.1f);
            mSFX.fx_blobs_1(position, Color.Red, 1f, 800);
        }
        public void bonusGravityInc(Vector2 position)
        {
            AHelper sm = ASingleton<AHelper>.instance;
            // Two passes, each adding one randomly timed star and one fixed star, giving four
            // stars in total.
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
            // Jitter box of 30% of ASpriteBatch.size. For example, size 100 gives 30, so each axis
            // is offset by a value in [-15, 15).
            float size = ASpriteBatch.size*0.3f;
            Vector2 pos = position;
            pos += new Vector2((float) sm.random.NextDouble() * size - size / 2, (float) sm.random.NextDouble() * size - size / 2);
            mSFX.explo_fx_blue(pos, 2.5f, 700);
        }
        public void chocolateUse(Vector2 position)
        {
            // Five calls with identical arguments.
            for (int i = 0; i < 5; i++)
            {
                mPoint.creationChocolate(position, 600, 400);
            }
        }
        public void boomCandy(Vector2 position)
        {
            AHelper sm = ASingleton<AHelper>.instance;
            // Ten additive candies plus four red and four dark red ones make eighteen particles.
            // Only the third argument of some calls is randomised.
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
