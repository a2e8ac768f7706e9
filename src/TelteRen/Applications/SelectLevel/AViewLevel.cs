/*
 * Grid button for one level. onUpdate syncs it with the level every frame, showing a lock icon
 * while the level is locked and enabling it with its number as caption once open. onRender adds
 * five stars, filled up to the level's star total, plus the caption. A click reports the view
 * through signal_selected.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

using tweener;
using Obbelia;
using Obbelia.GUI;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

using TelteRen.Level;
using TelteRen.UI;
using TelteRen.Applications.Store;

namespace TelteRen.Applications.SelectLevel
{
	public class AViewLevel: AButtonIcon
    {
		public delegate void eventSelected(AViewLevel viewScenario);


		private readonly TelteRen.Level.ILevel mLevel;
        private string mCaption;

		public AViewLevel(AWidget parent, TelteRen.Level.ILevel level) : base(parent, 0, 0, 20)
        {
            mLevel = level;
        }
        public ILevel level { get{return mLevel; } }
        public override void onUpdate(TimeSpan gameTime)
        {
            base.onUpdate(gameTime);
            
            if(!mLevel.isOpenLevel())
            {
                setSpriteIconID(sprite.gui_icon_lock);
                enabled = false;
                // Clearing the caption makes it rebuilt from the level number if the level opens
                // again.
                mCaption = null;
                return;
            }
            
            setSpriteIconID(0);
            enabled = true;

            if(mCaption == null)
            {
                // Built once per unlock, not every frame.
                mCaption = mLevel.numberLevel().ToString();
            }
        }
        protected override void onRender(ASpriteBatch spriteBatch)
        {	
            base.onRender(spriteBatch);

            float xscale = scale;
            float xalpha = alpha;
            Vector2 sPosition = screenCenter;
            
            if(enabled)
            {
                int countStar = mLevel.totalStars();

                // Stars step 20*scale apart from -40*scale, so at scale 0.8 they sit at x offsets
                // -32, -16, 0, 16 and 32 around the center, 20 pixels up.
                sPosition += new Vector2(-40, -25) * xscale;
                Vector2 addWorldPosition = new Vector2(20 * xscale, 0);
                for(int indexStar = 0; indexStar < 5; ++indexStar)
                {
                    // Even and odd stars shift down and up by 4*scale, giving a zigzag row.
                    Vector2 offset = new Vector2(0, indexStar%2 == 0 ? (4*xscale) : (-4*xscale));
                    // A star is filled when its index is below the level's total, so 3 stars fill
                    // indices 0 to 2.
                    uint idSprite = countStar > indexStar ? sprite.gui_button_level_star : sprite.gui_button_level_star_empty;
                    spriteBatch.Draw(spriteBatch.getSprite(idSprite), sPosition + offset, null, Color.White * xalpha,
                                     0, new Vector2(24, 24), xscale*0.6f, SpriteEffects.None, 0);
                    sPosition += addWorldPosition;
                }

                if(mCaption != null)
                {
                    Vector2 sizeFont = AFonts.normal.MeasureString(mCaption);
                    // Using the measured half-size as origin centers the number 20 pixels below
                    // the button center.
                    spriteBatch.DrawString(AFonts.normal, mCaption, screenCenter + new Vector2(0, 20), Color.White * xalpha, 
                                   0, sizeFont / 2, 1.5f * xscale, SpriteEffects.None, 0);
                }
            }
        }
        #region signal
        public event eventSelected signal_selected;
        protected override void onClick()
        {
            if(signal_selected != null) signal_selected(this);
        }
        #endregion
    }
}
