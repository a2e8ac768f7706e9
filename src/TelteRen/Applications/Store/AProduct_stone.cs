/*
 * Sells one stone item for a fixed number of in-game coins, paid from the store's data state.
 * onIsEnabled requires the balance to be at least the price. onBuy reports a busy product or a
 * short balance as cancelled; otherwise it subtracts the coins, adds one stone and reports
 * completion.
 */
using Obbelia.SystemProgram;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TelteRen.Applications.Store
{
    public class AProduct_stone : AProduct
    {
        private readonly int mRateCoins;

        public AProduct_stone(AStore store, int rateCoins) : base(store)
        {
            mRateCoins = rateCoins;
        }

        public override void onRender(ASpriteBatch spriteBatch, Vector2 ptScreenCenter, Color color, float rotation, float scale, float depth)
        {
            spriteBatch.Draw(spriteBatch.getSprite(sprite.gui_icon_stone), ptScreenCenter, null, color, rotation, new Vector2(32, 32), scale * 0.8f, SpriteEffects.None, depth + 0.001f);
        }
        
        public override string onDescription()
        {
            return Resources.strings.GUI_store_loot_stone;
        }
        
        public override string onRate()
        {
            return string.Format(Resources.strings.GUI_store_loot_stone_rate, mRateCoins);
        }
        
        /// <summary>
        /// Reads the balance on each call; with a price of 40, a balance of 40 enables the item and
        /// 39 disables it.
        /// </summary>
        public override bool onIsEnabled()
        {
            return mStore.dataState.totalCoins < mRateCoins ? false : true;
        }
        
        public override void onBuy(ABuyer buyer)
        {
            if (onIsBusy())
            {
                mStore.buyCanceled(this, buyer);
                return;
            }

            ADataState ds = mStore.dataState;
            // Guards the debit independently of onIsEnabled so the balance is never reduced below
            // the price; the cancel carries no error text.
            if (ds.totalCoins < mRateCoins)
            {
                mStore.buyCanceled(this, buyer);
                return;
            }

            // Both data-state changes happen before buyCompleted, so the store's listeners see the
            // updated totals.
            ds.removeCoins(mRateCoins);
            ds.appendStone(1);
            mStore.buyCompleted(this, buyer);
        }
    }
}
