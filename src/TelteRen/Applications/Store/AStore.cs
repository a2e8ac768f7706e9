/*
 * Holds the player's data state and two product lists (coin-priced items and marketplace coin
 * packs) and registers the coin-pack IDs with the marketplace in init. buyProduct clears the
 * buyer, cancels busy products and otherwise hands the purchase to the product. Products report
 * back through buyCanceled or buyCompleted, which notify the buyer and then the event listeners.
 * update throttles the products' slow updates to a little over once per second.
 */
using System;
using System.Collections.Generic;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using TelteRen.Balance;

namespace TelteRen.Applications.Store
{
    public class AStore
    {
        private const int cTimeUpdate = 1000;// ms

        private readonly ADataState mDataState;

        private readonly List<AProduct> mProducts = new List<AProduct>();
        private readonly List<AProduct> mProductCoins = new List<AProduct>();

        public eventStore signal_buyCompleted;
        public eventStore signal_buyCanceled;

        private TimeSpan mTimeUpdate = TimeSpan.Zero;

        public AStore(ADataState dataState)
        {
            mDataState = dataState;
        }

        /// <summary>
        /// initProducts is called on every init, but the lists are filled only once, so the
        /// products keep the first marketplace they were given.
        /// </summary>
        public void init(AMarketplace marketplace)
        {
            List<string> productIDs = new List<string>();
            productIDs.Add(ABalance.coinsPack1);
            productIDs.Add(ABalance.coinsPack2);
            productIDs.Add(ABalance.coinsPack3);

            marketplace.initProducts(productIDs);

            if (mProducts.Count == 0)
            {
                mProducts.Add(new AProduct_stepUndo(this, ABalance.rateStepUndo));
                mProducts.Add(new AProduct_findMove(this, ABalance.rateFindMove));
                mProducts.Add(new AProduct_stone(this, ABalance.rateStone));
                mProducts.Add(new AProduct_seeds(this, ABalance.rateSeeds));
            }

            if (mProductCoins.Count == 0)
            {
                mProductCoins.Add(new AProduct_coinsPack1(this, marketplace));
                mProductCoins.Add(new AProduct_coinsPack2(this, marketplace));
                mProductCoins.Add(new AProduct_coinsPack3(this, marketplace));
            }
        }

        /// <summary>
        /// Returns the internal list itself; AScreenStore splits it by index, so its order matters.
        /// </summary>
        public List<AProduct> products()
        {
            return mProducts;
        }

        public List<AProduct> productCoins()
        {
            return mProductCoins;
        }

        public ADataState dataState
        {
            get { return mDataState; }
        }

        public void buyProduct(AProduct product, ABuyer buyer)
        {
            // Clearing first stops an old error or message on the buyer from triggering the
            // screen's message boxes again.
            if (buyer != null) buyer.clear();

            if (product.onIsBusy())
            {
                buyCanceled(product, buyer);
                return;
            }

            product.onBuy(buyer);
        }

        public void buyCanceled(AProduct product, ABuyer buyer)
        {
            // The buyer is notified before the listeners, and the signal fires even when the buyer
            // is null.
            if (buyer != null) buyer.buyCanceled();
            if (signal_buyCanceled != null) signal_buyCanceled(buyer);
        }

        public void buyCompleted(AProduct product, ABuyer buyer)
        {
            if (buyer != null) buyer.buyCompleted();
            if (signal_buyCompleted != null) signal_buyCompleted(buyer);
        }

        public void update(TimeSpan gameTime)
        {
            mTimeUpdate += gameTime;
            // Example: after frames totalling 1016 ms, each product receives 1016 ms (coin packs
            // first) and the total resets to zero. AProduct_coins adds this span to its purchase
            // timeout.
            if (mTimeUpdate.TotalMilliseconds > cTimeUpdate)
            {
                foreach (AProduct item in mProductCoins)
                {
                    item.onUpdateSlow(mTimeUpdate);
                }
                foreach (AProduct item in mProducts)
                {
                    item.onUpdateSlow(mTimeUpdate);
                }
                mTimeUpdate = TimeSpan.Zero;
            }
        }
    }
}
