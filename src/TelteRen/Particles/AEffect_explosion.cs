/*
 * Builds three explosion variants from the same layers: flame-smoke puffs, one flash, flying
 * sparks, smoke trails and two shockwaves, each through the emitter injected for it. The variants
 * differ only in colours and in how many particles each layer gets. Per-particle lifetimes and
 * sizes are drawn from the AHelper singleton's random generator.
 */
using Microsoft.Xna.Framework;
using Obbelia.Helper;

namespace TelteRen.Particles
{
    public class AEffect_explosion
    {
        readonly AEmitterFlameSmoke mFlameSmoke;
        readonly AEmitterFlash mFlash;
        readonly AEmitterFlyingSparks mFlyingSparks;
        readonly AEmitterSmokeTrails mSmokeTrails;
        readonly AEmitterPointWave mPointWave;
        readonly AEmitterSprite mSprite;
        public AEffect_explosion(AEmitterFlameSmoke flameSmoke, AEmitterFlash flash,
            AEmitterFlyingSparks flyingSparks, AEmitterSmokeTrails smokeTrails, AEmitterPointWave pointWave,AEmitterSprite spr) {
            mFlameSmoke = flameSmoke;
            mFlash = flash;
            mFlyingSparks = flyingSparks;
            mSmokeTrails = smokeTrails;
            mPointWave = pointWave;
            mSprite = spr;
        }
        public void creationBoom(Vector2 position)
        {
            AHelper sm = ASingleton<AHelper>.instance;
            // Create a bunch of flame-smoke elements
            for (int i = 0; i < 5; i++)
            {
                // Five passes of two flames give ten flames, half DeepSkyBlue and half
                // DarkSlateBlue. Lifetimes are 1000..1199.
                mFlameSmoke.creationFlame(position, Color.DeepSkyBlue, sm.random.Next(1000, 1200), 5000, 600);
                mFlameSmoke.creationFlame(position, Color.DarkSlateBlue, sm.random.Next(1000, 1200), 5000, 600);
            }
            // Create a flash
            mFlash.creationFlash(position, Color.Blue, 400, 8f);
            // Create some flying sparks
            for (int i = 0; i < 5; i++)
            {
                // Five passes of four colours give twenty sparks, with random 900..1499 and
                // 400..599 arguments.
                mFlyingSparks.creationFlyingSparksNormal(position, Color.Blue,
                    sm.random.Next(900, 1500), sm.random.Next(400, 600));
                mFlyingSparks.creationFlyingSparksNormal(position, Color.Yellow,
                    sm.random.Next(900, 1500), sm.random.Next(400, 600));
                mFlyingSparks.creationFlyingSparksNormal(position, Color.Red,
                    sm.random.Next(900, 1500), sm.random.Next(400, 600));
                mFlyingSparks.creationFlyingSparksNormal(position, Color.HotPink,
                    sm.random.Next(900, 1500), sm.random.Next(400, 600));
            }
            // Create smoke trails
            for (int i = 0; i < 30; i++)
            {
                // Thirty trails, each with lifetime 400..1999 and second random argument 500..999.
                mSmokeTrails.creationSmokeTrails(position, Color.SlateBlue, sm.random.Next(400, 2000), sm.random.Next(500, 1000));
            }
            // Create shockwaves
            mPointWave.creationShockWave(position, Color.GreenYellow, 400);
            // Two waves of different colour and size, 400 and 500.
            mPointWave.creationShockWave(position, Color.CornflowerBlue, 500);
        }

        public void creationColorBomb(Vector2 position, Color color)
        {
            AHelper sm = ASingleton<AHelper>.instance;
            // Create a bunch of flame-smoke elements
            for (int i = 0; i < 6; i++)
            {
                // Twelve flames: six DeepSkyBlue and six in the bomb's colour.
                mFlameSmoke.creationFlame(position, Color.DeepSkyBlue, sm.random.Next(1000, 1200), 5000, 600);
                mFlameSmoke.creationFlame(position, color, sm.random.Next(1000, 1200), 5000, 600);
            }
            //Create a flash
            mFlash.creationFlash(position, color, 400, 8f);
            //Create some flying sparks
            for (int i = 0; i < 20; i++)
            {
                // Twenty sparks, all in the given colour rather than four fixed ones.
                mFlyingSparks.creationFlyingSparksNormal(position, color,
                    sm.random.Next(900, 1500), sm.random.Next(400, 600));

            }
            // Create smoke trails
            for (int i = 0; i < 30; i++)
            {
                // Thirty trails in the given colour, with the same random ranges as creationBoom.
                mSmokeTrails.creationSmokeTrails(position, color, sm.random.Next(400, 2000), sm.random.Next(500, 1000));
            }
            //Create shockwaves
            mPointWave.creationShockWave(position, color, 400);
            // Both shockwaves use the given colour, sized 400 and 500.
            mPointWave.creationShockWave(position, color, 500);
        }
        public void creationFloor(Vector2 position, Color color)
        {
            AHelper sm = ASingleton<AHelper>.instance;
            // Create a bunch of flame-smoke elements
            for (int i = 0; i < 4; i++)
            {
                // A lighter recipe than the colour bomb: eight flames, four DeepSkyBlue and four
                // in color.
                mFlameSmoke.creationFlame(position, Color.DeepSkyBlue, sm.random.Next(1000, 1200), 5000, 600);
                mFlameSmoke.creationFlame(position, color, sm.random.Next(1000, 1200), 5000, 600);
            }
            //Create a flash
            mFlash.creationFlash(position, color, 400, 8f);
            //Create some flying sparks
            for (int i = 0; i < 10; i++)
            {
                // Ten sparks, half the colour-bomb count.
                mFlyingSparks.creationFlyingSparksNormal(position, color,
                    sm.random.Next(900, 1500), sm.random.Next(400, 600));

            }
            // Create smoke trails
            for (int i = 0; i < 20; i++)
            {
                // Twenty trails instead of thirty.
                mSmokeTrails.creationSmokeTrails(position, color, sm.random.Next(400, 2000), sm.random.Next(500, 1000));
            }
            //Create shockwaves
            mPointWave.creationShockWave(position, color, 400);
            // Same pair of shockwaves as the other variants.
            mPointWave.creationShockWave(position, color, 500);
        }
    }
}
