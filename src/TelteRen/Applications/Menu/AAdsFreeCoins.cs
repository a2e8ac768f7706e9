/*
 * Offers the player a coin reward for watching an ad. Availability is re-checked every 2.1 seconds
 * of accumulated update time by updateSlow, which sets mActive and refreshes the label. A click
 * shows an ad only while active. The ad callback restarts the cooldown and, when the ad was
 * watched to the end, pays out the current reward and lowers the next one.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

using TelteRen.Balance;
using Obbelia;
using Obbelia.GUI;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

using TelteRen.UI;
using TelteRen.Applications.Store;
using TelteRen.Resources;

namespace TelteRen.Applications.Menu
{
    public class AAdsFreeCoins : AButtonRibbon
    {
        /// <summary>
        /// Milliseconds of accumulated update time between availability checks.
        /// </summary>
        private const int cTimeUpdate = 2100;

        private readonly IADS mAds;
        private readonly ADataState mDataState;
        private int mCoins;
        private int mCoinsActive;
        private int mCountAds;
        
        private bool mActive = true;
        private TimeSpan mTimeUpdate = TimeSpan.Zero;
        /// <summary>
        /// Start of the current cooldown; the constructor sets it to now, so even the first ad
        /// waits ads_timeWaitNext milliseconds.
        /// </summary>
        private DateTimeOffset mTimeWaitNext;
        public AAdsFreeCoins(AFrame parent, IADS ads, ADataState dataState) : base(parent)
        {
            mAds = ads;
            mDataState = dataState;
            mCoins = ABalance.ads_coins;
            mCoinsActive = ABalance.ads_activeCoins;
            mTimeWaitNext = ADateTime.current;
            updateSlow();
        }
        public bool isActive() {return mActive;}

        public override void onUpdate(TimeSpan gameTime)
        {
            base.onUpdate(gameTime);
            
            mTimeUpdate += gameTime;
            if(mTimeUpdate.TotalMilliseconds > cTimeUpdate)
            {
                updateSlow();
                mTimeUpdate = TimeSpan.Zero;
            }
        }
        private void updateSlow()
        {
            // Uses the full date and time, so the cooldown also ends across midnight.
            if((ADateTime.current - mTimeWaitNext).TotalMilliseconds < ABalance.ads_timeWaitNext)
            {
                mActive = false;
                return;
            }

            // Once the cooldown is over, the ad provider decides first; the later checks can only
            // switch the button off, yet the label below is still refreshed.
            mActive = mAds.isAdAvailable();
            if(!mActive) return;

            if(mCoins <= 0)
            {
                mActive = false;
            }
            // Players whose coin total already exceeds ads_activeCoins are not offered more.
            if(mDataState.totalCoins > mCoinsActive)
            {
               mActive = false;
            }
            if(mCountAds >= ABalance.ads_count)
            {
                mActive = false;
            }

            text = string.Format(strings.GUI_ads_free_coins, mCoins);
        }
        protected override void onRender(ASpriteBatch spriteBatch)
        {	
            base.onRender(spriteBatch);
            
            float scale = 1;
            if(m_pushDown) scale = 1.05f;

            Vector2 ptCenter = screenCenter + new Vector2(100, -80) * scale ;
            spriteBatch.drawSprite(sprite.coins_c, ptCenter,
                                   Color.White * alpha,
                                   0, new Vector2(64, 64), 
                                   scale*0.7f, 0.55f);
        }
        protected override void onClick()
        {
            if(isActive())
            {
                mAds.show(slot_advertis);
            }
        }
        private void slot_advertis(bool completed)
        {
            // The cooldown restarts even for an ad that was skipped or failed.
            mTimeWaitNext = ADateTime.current;
            if(!completed) return;
            mCountAds++;

            mDataState.appendCoins(mCoins);
            // The reward drops by ads_coins_decrement per ad but never below max(1, decrement):
            // with 100 and 30 the payouts run 100, 70, 40, then 30 from there on.
            mCoins -= ABalance.ads_coins_decrement;
            
            int minCoins = Math.Max(1, ABalance.ads_coins_decrement);
            
            if(mCoins < minCoins)
                mCoins = minCoins;
        }
    }
}
