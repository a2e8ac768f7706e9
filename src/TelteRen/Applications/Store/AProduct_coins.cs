/*
 * Sells a coin pack through the marketplace and adds its coins to the store's data state once the
 * marketplace reports the purchase. The name and price are fetched lazily in onUpdateSlow, which
 * AStore calls about once a second; until both arrive the product reports itself busy and
 * disabled. onBuy only starts a marketplace purchase and sets mBuy. Later slow updates poll
 * buyProcess until the purchase settles, the marketplace reports an error, or the accumulated time
 * passes cTimeout. Each outcome reports to the store and clears the pending state.
 */
using System;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using Microsoft.Xna.Framework;

namespace TelteRen.Applications.Store
{
    public class AProduct_coins : AProduct
    {
        /// <summary>
        /// 600000 ms is ten minutes of accumulated slow-update time before a pending purchase is
        /// abandoned.
        /// </summary>
        private const int cTimeout = 600000;// ms
        private readonly AMarketplace mMarketplace;
        private readonly int mCoins;
        private readonly uint mSpriteID;
        private readonly string mProductID;
        private string mDescription = null;
        private string mRate = null;
        /// <summary>
        /// Buyer handed to onBuy and kept until the purchase settles; it may be null, so every use
        /// is guarded.
        /// </summary>
        private ABuyer mCurrentBuyer;
        private bool mBuy = false;
        private bool mMarketplaceEnabled = false;
        /// <summary>
        /// Stays true until the first buyProcess call made after both name and price are known.
        /// </summary>
        private bool mBuyFirst = true;
        /// <summary>
        /// Sum of the time spans passed to onUpdateSlow since the current purchase started.
        /// </summary>
        private TimeSpan mTimeout = TimeSpan.Zero;

        public AProduct_coins(AStore store, AMarketplace marketplace, uint spriteID, int rateCoins, string productID)
            : base(store)
        {
            mMarketplace = marketplace;
            mSpriteID = spriteID;
            mCoins = rateCoins;
            mProductID = productID;
        }

        public override void onRender(ASpriteBatch spriteBatch, Vector2 ptScreenCenter, Color color, float rotation, float scale, float depth)
        {
            spriteBatch.drawSprite(mSpriteID, ptScreenCenter, color, rotation, new Vector2(64), scale * 0.5f, depth + 0.001f);
        }

        public override string onDescription()
        {
            // While a purchase is pending the buying text replaces the product name; before the
            // name loads the refresh text is shown.
            if (mBuy) return Resources.strings.GUI_store_coins_buy;
            if (mDescription != null) return mDescription;
            return Resources.strings.GUI_store_coins_refresh;
        }

        public override string onRate()
        {
            if (mRate != null) return mRate;
            return string.Empty;
        }

        public override bool onIsEnabled()
        {
            if (mDescription == null || mRate == null || !mMarketplaceEnabled) return false;
            return true;
        }

        public override bool onIsBusy()
        {
            // Busy covers both "not loaded yet" and "purchase in flight", so AStore.buyProduct
            // cancels a second purchase instead of starting another.
            if (mDescription == null || mRate == null || mBuy) return true;
            return false;
        }

        public override void onBuy(ABuyer buyer)
        {
            if (onIsBusy() || mBuy)
            {
                if (buyer != null) buyer.setError(Resources.strings.GUI_store_coins_error);
                mStore.buyCanceled(this, buyer);
                return;
            }

            // A false result means the marketplace did not start the purchase, so it is cancelled
            // at once with the error text.
            if (mMarketplace.productBuy(mProductID))
            {
                mBuy = true;
                mTimeout = TimeSpan.Zero;
                mCurrentBuyer = buyer;
            }
            else
            {
                if (buyer != null) buyer.setError(Resources.strings.GUI_store_coins_error);
                mStore.buyCanceled(this, buyer);
            }
        }

        /// <summary>
        /// Does nothing until the marketplace reports a purchase for this product; productCompleted
        /// then picks success or failure. Either way the pending state is cleared so a new purchase
        /// can start.
        /// </summary>
        private void buyProcess()
        {
            if (mMarketplace.isProductBuy(mProductID))
            {
                if (mMarketplace.productCompleted(mProductID))
                {
                    // Coins are added before buyCompleted so the listeners already see the new
                    // total.
                    mStore.dataState.appendCoins(mCoins);
                    if (mCurrentBuyer != null) mCurrentBuyer.setMessage(Resources.strings.GUI_store_coins_completed);
                    mStore.buyCompleted(this, mCurrentBuyer);
                }
                else
                {
                    if (mCurrentBuyer != null) mCurrentBuyer.setError(Resources.strings.GUI_store_coins_error);
                    mStore.buyCanceled(this, mCurrentBuyer);
                }
                mBuy = false;
                mCurrentBuyer = null;
                mTimeout = TimeSpan.Zero;
            }
        }

        public override void onUpdateSlow(TimeSpan gameTime)
        {
            if (mDescription == null)
            {
                // A null result is retried on every slow update until the marketplace returns a
                // value.
                mDescription = mMarketplace.getName(mProductID);
            }
            if (mRate == null)
            {
                mRate = mMarketplace.getFormattedPrice(mProductID);
            }
            mMarketplaceEnabled = mMarketplace.isEnabled();

            // Runs once even when onBuy was never called, so a purchase the marketplace already
            // reports for this product is settled (credited or cancelled) with a null buyer.
            if (mDescription != null && mRate != null && mBuyFirst)
            {
                buyProcess();
                mBuyFirst = false;
            }

            if (mBuy)
            {
                // A marketplace error is checked before the timeout, and the marketplace's own
                // text is handed to the buyer.
                if (mMarketplace.isLastError(mProductID))
                {
                    if (mCurrentBuyer != null) mCurrentBuyer.setError(mMarketplace.getLastError(mProductID));
                    mStore.buyCanceled(this, mCurrentBuyer);
                    mBuy = false;
                    mCurrentBuyer = null;
                    mTimeout = TimeSpan.Zero;
                }
                else
                {
                    mTimeout += gameTime;
                    // Each slow update adds a little over 1000 ms, so after roughly 600 updates
                    // the total passes 600000 and the purchase is cancelled.
                    if (mTimeout.TotalMilliseconds > cTimeout)
                    {
                        if (mCurrentBuyer != null) mCurrentBuyer.setError(Resources.strings.GUI_store_coins_error);
                        mStore.buyCanceled(this, mCurrentBuyer);
                        mBuy = false;
                        mCurrentBuyer = null;
                        mTimeout = TimeSpan.Zero;
                    }
                    else
                    {
                        buyProcess();
                    }
                }
            }
        }
    }
}
