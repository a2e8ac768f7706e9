/*
 * Produces the visual effects for a single game piece (appear, destroy, freeze, select and change
 * type) by combining sprite effects and star particles from emitters passed in once at
 * construction. Star timings are randomised through the AHelper singleton, and each method is a
 * stand-alone recipe with no shared mutable state.
 */
using Microsoft.Xna.Framework;
using Obbelia.Helper;
using Obbelia.SystemProgram;

namespace TelteRen.Particles
{
    public class AEffect_character {
        readonly AEmitterSFX mEmitterSFX;
        readonly AEmitterLabel mEmitterLabel;
        readonly AEmitterPoint mEmitterPoint;
        public AEffect_character(AEmitterSFX emitterSFX,AEmitterLabel emitterLabel,AEmitterPoint emitterPoint)
        {
            mEmitterSFX = emitterSFX;
            mEmitterLabel = emitterLabel;
            mEmitterPoint = emitterPoint;
        }
        public void terminated(Vector2 position,Color color)
        {
            AHelper sm = ASingleton<AHelper>.instance;
            // Both shape effects are switched to sprite ID 1 via chained setters, and only the
            // coloured one gets layer depth 0.1. The white shape is drawn over it at the same
            // spot.
            mEmitterSFX.fx_shapes_15(position, color, 1.5f, 800).setLayerDepth(0.1f).setSpriteID(1);
            mEmitterSFX.fx_shapes_14(position, Color.White, 1.5f, 800).setSpriteID(1);
            // Two passes of one random and one fixed boom star: four stars in the piece's colour.
            for (int i = 0; i < 2; i++)
            {
                mEmitterPoint.creationBoomStar(position, color, sm.random.Next(700, 1000),
                    sm.random.Next(500, 800));
                mEmitterPoint.creationBoomStar(position, color, 1000, 900);
            }
        }
        public void show(Vector2 position, Color color)
        {
            AHelper sm=ASingleton<AHelper>.instance;
            mEmitterSFX.fx_shapes_3(position, color, 1.2f, 700);
            // Each pass adds a random-timed and a fixed additive star, four in total.
            for (int i = 0; i < 2; i++)
            {
                mEmitterPoint.creationStarAddiv(position, color, sm.random.Next(700, 1000),
                    sm.random.Next(600, 700));
                mEmitterPoint.creationStarAddiv(position, color, 900, 700);
            }
        }
        public void iceFreeze(Vector2 position, Color color)
        {
            // Always white, whatever color is passed.
            mEmitterSFX.fx_shapes_7(position, Color.White, 1.5f, 900);
        }
        public void candyShow(Vector2 position, Color color) {
            AHelper sm = ASingleton<AHelper>.instance;
            mEmitterSFX.fx_blobs_8(position, color, 1.2f, 700);
            // Each pass adds two additive stars and one plain star with lifetime and third
            // argument in 500..599, six stars overall.
            for (int i = 0; i < 2; i++)
            {
                mEmitterPoint.creationStarAddiv(position, color, sm.random.Next(700, 1000),
                    sm.random.Next(600, 700));
                mEmitterPoint.creationStarAddiv(position, color, 900, 700);
                mEmitterPoint.creationStar(position, color, sm.random.Next(500, 600),
                    sm.random.Next(500, 600));
            }
        }
        public void candyTerminated(Vector2 position,Color color) {
            AHelper sm = ASingleton<AHelper>.instance;
            // A short white blob on layer depth 0.1 under a larger coloured blob lasting only 200.
            mEmitterSFX.fx_blobs_4(position,Color.White,1.2f,500).setLayerDepth(0.1f);
            mEmitterSFX.fx_blobs_18(position, color, 2.0f, 200);
            // Four boom stars. Their lifetimes (400..599 and 500) are shorter than in terminated.
            for (int i = 0; i < 2; i++)
            {
                mEmitterPoint.creationBoomStar(position, color, sm.random.Next(400, 600),
                    sm.random.Next(500, 800));
                mEmitterPoint.creationBoomStar(position, color, 500, 900);
            }
        }
        public void candySelect(Vector2 position, Color color) {
            mEmitterSFX.fx_blobs_5(position, color, 1.5f, 500);
        }
        public void candyChangeType(Vector2 position, Color color)
        {
            mEmitterSFX.fx_blobs_8(position, color, 1.5f, 700);
        }
    }
}
