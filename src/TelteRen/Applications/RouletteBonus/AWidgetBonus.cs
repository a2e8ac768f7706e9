/*
 * Displays the roulette spin. Setting winningBonus puts it in a waiting state with no icon on the
 * panel. start begins a five-second cycle in which onRender flashes a random drawable bonus every
 * 150 ms; onUpdate then ends it, raises signal_completed and switches to showing the winner. The
 * visible cycle never affects which bonus is granted.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

using tweener;
using Obbelia;
using Obbelia.Helper;
using Obbelia.GUI;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

using TelteRen.Level;
using TelteRen.UI;
using TelteRen.Applications.Store;

namespace TelteRen.Applications.RouletteBonus
{
    public class AWidgetBonus : AWidget
    {
        public delegate void eventCompleted();


        enum EState
        {
            wait, randomShow, completed
        }

        const int cTimeRandomShow = 5000;
        const int cTimeNext = 150;
        const int cWidth = 320, cHeight = 192;
        const int cImgWidth = 320,
                  cImgHeight = 192;
        const int cImgIcon = 64;

        private readonly ARoulette mRoulette;

        private ABonus mWinningBonus;
        private EState mState;

        private ABonus mBonusRender;
        private TimeSpan mTimeRandomShow = TimeSpan.Zero;
        private TimeSpan mTimeNext = TimeSpan.Zero;
        public AWidgetBonus(AFrame parent, ARoulette roulette) : base(parent, 0, 0, cWidth, cHeight)
        {
            mRoulette = roulette;
        }
        public ABonus winningBonus
        {
            get{return mWinningBonus;}
            set
            {
                mWinningBonus = value;
                mState = EState.wait;
                mBonusRender = null;
            }
        }
        #region signal
        public event eventCompleted signal_completed;
        #endregion
        public void start()
        {
            mState = EState.randomShow;
            mTimeRandomShow = TimeSpan.Zero;
            // Starting above cTimeNext makes the first render frame pick an icon at once.
            mTimeNext = TimeSpan.FromMilliseconds(cTimeNext);
        }
        public override void onUpdate(TimeSpan gameTime)
        {
            base.onUpdate(gameTime);
            if(mState != EState.randomShow) return;

            mTimeRandomShow += gameTime;
            if(mTimeRandomShow.TotalMilliseconds < cTimeRandomShow) return;

            mState = EState.completed;
            if(signal_completed != null) signal_completed();

            // Clears the cycling icon; the next render shows the winning bonus instead.
            mBonusRender = null;
        }
        protected override void onRender(ASpriteBatch spriteBatch)
        {
            float xAlpha = alpha;
            float thisScale = 1;
            
            Color tColor = Color.White * xAlpha;
            Color tColorShadow = AGameColor.purchaseShadow * xAlpha;
            
            Vector2 worldPos = screenCenter;

            // Origin (160, 96) is half the 320x192 panel size, which centers the panel on the
            // widget.
            spriteBatch.Draw(spriteBatch.getSprite(sprite.gui_roulette_panel), worldPos, null, tColor, 
                             0, new Vector2(160, 96), thisScale, SpriteEffects.None, 0.6f);

            switch(mState)
            {
                case EState.randomShow:
                {
                    // The cycle timer advances in render by the sprite batch's frame time, while
                    // the five-second limit runs in onUpdate.
                    mTimeNext += spriteBatch.gameTime;
                    if(mTimeNext.TotalMilliseconds> cTimeNext ||
                       mBonusRender == null || !mBonusRender.isRender())
                    {
                        // Draws again until the pick has a sprite, so the sprite-less no-bonus
                        // entry never flashes; the loop ends only if the roulette holds at least
                        // one drawable entry.
                        do
                            mBonusRender = mRoulette.getRandom();
                        while(!mBonusRender.isRender());

                        mTimeNext = TimeSpan.Zero;
                    }
                }
                break;
                case EState.completed: 
                {
                    // The completed state always shows the preset winner, whatever was flashing
                    // last.
                    mBonusRender = mWinningBonus;
                }
                break;
            }

            if(mBonusRender != null) mBonusRender.render(spriteBatch, worldPos, tColor, 0.5f);
        }
    }
}
