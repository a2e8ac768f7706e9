/*
 * Shakes the view: jitter starts or extends a burst of camera offsets, which update applies in
 * steps of just over 30 ms, returning the camera to home after the last step. Each step also
 * notifies the background, if there is one; match only passes through to the ground animation.
 */
#define USE_DEBUG

#region Using Directives

using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Obbelia;
using Obbelia.SystemProgram;
using Obbelia.GraphicsElement;
using Obbelia.Helper;
#endregion

namespace TelteRen.GameTree.Maps
{
    public class AMapEffect
    {
        readonly AWorldMap mMap;

        const int cJitterTime = 30;
        const int cJitterCount = 10;

        bool mJitter;
        int mJitterCount;

        TimeSpan mJitterTime = TimeSpan.Zero;

        public AMapEffect(AWorldMap map)
        {
            mMap = map;
        }

        public void jitter()
        {
            // Resetting the count lengthens a burst already running, while the timer is reset only
            // when no burst is running.
            mJitterCount = 0;
            if (!mJitter)
            {
                mJitter = true;
                mJitterTime = TimeSpan.Zero;
            }
            mMap.ground.jitter();
        }

        public void match()
        {
            mMap.ground.match();
        }

        public void update(TimeSpan gameTime)
        {
            if (mJitter)
            {
                mJitterTime += gameTime;
                if (mJitterTime.TotalMilliseconds > cJitterTime)
                {
                    mJitterTime = TimeSpan.Zero;
                    AHelper helper = ASingleton<AHelper>.instance;
                    // The offset range is a tenth of the sprite size, truncated: size 64 gives 6,
                    // so each axis moves by Next(0, 6) - 3.
                    int size = (int)(ASpriteBatch.size * 0.1f);
                    // Going home first makes every offset relative to the home position, so
                    // offsets do not add up from step to step.
                    mMap.camera.setHome();
                    Vector2 vec = mMap.camera.screenRegion;
                    mMap.camera.setRegion(vec + new Vector2(helper.random.Next(0, size) - size / 2, helper.random.Next(0, size) - size / 2));
                    mJitterCount++;
                    // The count starts at 0 and is tested after each step, so a burst makes 11
                    // offsets before the camera goes home.
                    if (mJitterCount > cJitterCount)
                    {
                        mJitter = false;
                        mMap.camera.setHome();
                    }

                    if (mMap.background != null)
                        mMap.background.onEffectJitter();
                }
            }
        }
        public virtual void onDraw(ASpriteBatch spriteBatch, ABoard map, AViewCamera camera)
        {
        }
    }
}
