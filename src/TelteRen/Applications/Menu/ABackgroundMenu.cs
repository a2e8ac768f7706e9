/*
 * Draws the animated menu backdrop and lets touches pop the floating candies. The constructor
 * sizes everything through resize and builds two sets of seven clouds plus twenty candies. Each
 * draw call advances the rotation of a strip behind the logo. It then renders the background,
 * strip, first cloud set, candies and border in one normal batch, and the second cloud set in an
 * additive batch. resize caches the viewport size and the derived scale, so it must be called
 * again when the viewport changes.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;

using Obbelia;
using Obbelia.Helper;
using Obbelia.GUI;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

using TelteRen.Level;
using TelteRen.UI;
using TelteRen.Applications.Store;
using TelteRen.Particles;

namespace TelteRen.Applications.Menu
{
public class ABackgroundMenu
    {
        #region private
        private Vector2 mViewport;
        private float mScaleSprite;
        /// <summary>
        /// Radians added per millisecond of frame time; at PI / 20000 one full turn takes 40000 ms.
        /// </summary>
        private double mRotationDirect;
        private double mRotationAngle;
        private readonly AEffect_base mEffect;

        readonly List<ASkyCloud> mClouds = new List<ASkyCloud>();
        /// <summary>
        /// Clouds drawn in the additive batch, so they brighten whatever lies beneath them.
        /// </summary>
        readonly List<ASkyCloud> mCloudsAddive = new List<ASkyCloud>();
        readonly List<ASkyCandy> mCandy = new List<ASkyCandy>();

        readonly float cSpeed = 20000;
        readonly ABorder mBorder = new ABorder(true, true);
        #endregion
        #region public
        public ABackgroundMenu(AEffect_base effect)
        {
            mEffect = effect;
            resize();
            appendClouds(mClouds);
            appendClouds(mCloudsAddive);

            for(int i = 0; i < 20; ++i)
                mCandy.Add(new ASkyCandy(sprite.sky_candy));
        }
        private void appendClouds(List<ASkyCloud> list)
        {
                                          list.Add(new ASkyCloud(sprite.menu_cloud_1));
                                          list.Add(new ASkyCloud(sprite.menu_cloud_2));
                                          list.Add(new ASkyCloud(sprite.menu_cloud_3));
                                          list.Add(new ASkyCloud(sprite.menu_cloud_4));
                                          list.Add(new ASkyCloud(sprite.menu_cloud_5));
                                          list.Add(new ASkyCloud(sprite.menu_cloud_6));
                                          list.Add(new ASkyCloud(sprite.menu_cloud_7));
        }

        public void resize()
        {
            mViewport = ASpriteBatch.viewPort.toVector2();
            mRotationDirect = Math.PI / cSpeed;
            // Scales the strip to the viewport diagonal: a 1200x900 viewport has a 1500-pixel
            // diagonal and gives scale 1.
            mScaleSprite = mViewport.Length() / 1500f * 1f;
            mBorder.resize();
        }
        public void draw(ASpriteBatch spriteBatch, Vector2 positionLogo)
        {
            mRotationAngle += mRotationDirect * spriteBatch.gameTime.Milliseconds;
            // Wrapping keeps the angle within about one turn without changing the drawn rotation.
            if(mRotationAngle > MathHelper.TwoPi)
            {
                mRotationAngle -= MathHelper.TwoPi;
            }

            //drawing
            spriteBatch.begin();
            
			// The background is stretched 10 pixels past every edge of the viewport.
			int offset = 10;
            spriteBatch.drawSprite(sprite.background_screen, 
                                         new Rectangle(-offset, -offset, (int)mViewport.X+offset*2, (int)mViewport.Y+offset*2), 
                                         Color.White, 0, Vector2.Zero, 1);

            // The strip rotates about its texture point (333, 640), which is placed at the logo
            // position.
            spriteBatch.Draw(spriteBatch.getSprite(sprite.gui_background_strip), positionLogo, null, Color.White, 
                            (float)mRotationAngle, new Vector2(333, 640), mScaleSprite, SpriteEffects.None, 0.9f);

            foreach (var cloud in mClouds)
            {
                cloud.render(spriteBatch, 0.8f);
            }
            foreach (var item in mCandy)
            {
                item.render(spriteBatch, 0.7f);
            }
            mBorder.render(spriteBatch, 0.2f);

            spriteBatch.end();

            
            spriteBatch.beginAdditive();
            foreach (var cloud in mCloudsAddive) 
                {
                    cloud.render(spriteBatch, 0.8f);
                }
            spriteBatch.end();
        }
        public bool handleInput(AInputDevice input)
        {
            // Only touch input can hit a candy. The first candy under the touch gets a burst
            // effect and make, and returning true tells the caller the input was used, so one
            // touch pops at most one candy.
            if (input.touchIndex() < 0) return false;
            foreach (var item in mCandy)
            {
                if (input.containsRectangle(item.boundRect) >= 0)
                {
                    mEffect.boomCandy(item.position);
                    
                    item.make();
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
