/*
 * Exercises AStore and the save format without the window. Each test builds its own ADataState and
 * store, so nothing is shared between tests. openStore hands the store a marketplace and advances
 * it by one update, so its products have polled once before use. The tests cover a stone bought
 * for coins, including a refusal when one coin short. They also cover a coin pack that is credited
 * only after billing.pay, and a save to disk read back through a new storage over the same folder.
 */
using System;
using System.IO;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using TelteRen.Applications.Store;
using TelteRen.Balance;
using TelteRen.GameTree.Score;
using TelteRen.Level.MainLevels;
using Xunit;

namespace TelteRen.Tests
{
    public class AStoreTests
    {
        private static AStore openStore( ADataState data, AMarketplace marketplace )
        {
            var store = new AStore( data );
            // The marketplace is supplied before the first update. That update advances time by
            // 1100 ms, just past the roughly one-second poll.
            store.init( marketplace );
            // the products poll the marketplace about once a second
            store.update( TimeSpan.FromMilliseconds( 1100 ) );
            return store;
        }

        [Fact]
        public void lootIsSoldForCoinsAndRefusedWithoutEnough()
        {
            var data = new ADataState();
            var store = openStore( data, new AMarketplace( new ABilling() ) );
            var stone = store.products().Find( p => p is AProduct_stone );
            int coins = data.totalCoins, stones = data.totalStone;
            bool completed = false, canceled = false;

            // A coin purchase completes at once: the completed callback has run by the time
            // buyProduct returns, rateStone has been taken from the coins and one stone has been
            // added.
            store.buyProduct( stone, new ABuyer( () => completed = true, () => canceled = true ) );
            Assert.True( completed );
            Assert.Equal( coins - ABalance.rateStone, data.totalCoins );
            Assert.Equal( stones + 1, data.totalStone );

            // Leaves rateStone - 1 coins. Example: 250 coins with a rateStone of 100 removes 151,
            // leaving 99, one short of the price.
            data.removeCoins( data.totalCoins - ABalance.rateStone + 1 );
            // Only the cancel callback is given, and the test expects the refused purchase to call
            // it.
            store.buyProduct( stone, new ABuyer( null, () => canceled = true ) );
            Assert.True( canceled );
            Assert.Equal( ABalance.rateStone - 1, data.totalCoins );
            // A refusal takes no coins and gives no stone, so the totals stay as the first
            // purchase left them.
            Assert.Equal( stones + 1, data.totalStone );
        }

        /// <summary>
        /// The billing stand-in answers unpaid: the buyer gets its message and no coins. Only when
        /// the test itself marks the pack paid are its coins credited.
        /// </summary>
        [Fact]
        public void aCoinPackStaysUnpaidUnlessPaid()
        {
            var data = new ADataState();
            var billing = new ABilling();
            var store = openStore( data, new AMarketplace( billing ) );
            var pack = store.productCoins()[0];
            int coins = data.totalCoins;

            var buyer = new ABuyer();
            store.buyProduct( pack, buyer );
            // The pack is answered only on the store's next poll, so another 1100 ms update is
            // needed before the buyer shows its result.
            store.update( TimeSpan.FromMilliseconds( 1100 ) );
            Assert.True( buyer.isError() );
            Assert.Equal( ABilling.unpaid, buyer.error );
            Assert.Equal( coins, data.totalCoins );

            // After billing.pay for this pack the next purchase of it succeeds. A new buyer is
            // used so the earlier error does not carry over.
            billing.pay( ABalance.coinsPack1 );
            buyer = new ABuyer();
            store.buyProduct( pack, buyer );
            store.update( TimeSpan.FromMilliseconds( 1100 ) );
            Assert.False( buyer.isError() );
            Assert.Equal( coins + ABalance.rateCoinsPack1, data.totalCoins );
        }

        /// <summary>
        /// Progress saved as AApplication saves it ("levels" and "data" under one root stream in
        /// the storage) reads back the same from a new storage over the same folder.
        /// </summary>
        [Fact]
        public void progressComesBackAfterARestart()
        {
            // A unique folder under the temp path keeps runs apart, and the finally block deletes
            // it whatever the outcome.
            string folder = Path.Combine( Path.GetTempPath(), "telteren-progress-" + Guid.NewGuid().ToString( "N" ) );
            try
            {
                var levels = new AMainContainer();
                var data = new ADataState();
                var score = new AScore();
                score.numberLevel = 1;
                score.appendStars( 3 );
                score.wins();
                levels.level( 0 ).levelCompleted( score );
                data.appendCoins( 7 );
                data.removeStone( 1 );
                data.appendFindMove( 2 );

                // The root stream gets one child per part, "levels" and "data". These are the
                // names findChild looks up when restoring.
                var stream = new AStreamMemory();
                stream.setTypeName( "root" );
                levels.saveData( AStreamHelper.createChild( stream, "levels" ) );
                data.saveData( AStreamHelper.createChild( stream, "data" ) );
                var storage = new AStorage( folder );
                storage.writeStream( "state", stream );
                // flush writes the stream to the folder. A second AStorage over the same folder
                // then reads it as a later start would.
                storage.flush();

                var restored = new AStorage( folder ).readStream( "state" );
                var levels2 = new AMainContainer();
                var data2 = new ADataState();
                levels2.restoreData( AStreamHelper.findChild( restored, "levels" ) );
                data2.restoreData( AStreamHelper.findChild( restored, "data" ) );

                // Compares every level, not only the changed one, so a restore that opens or
                // completes extra levels also fails.
                for( int i = 0; i < levels.count(); i++ )
                {
                    Assert.Equal( levels.level( i ).isOpenLevel(), levels2.level( i ).isOpenLevel() );
                    Assert.Equal( levels.level( i ).isCompleted(), levels2.level( i ).isCompleted() );
                    Assert.Equal( levels.level( i ).totalStars(), levels2.level( i ).totalStars() );
                }
                // Winning level 1 opened level 2, and both that and its three stars must survive
                // the round trip.
                Assert.True( levels2.level( 1 ).isOpenLevel() );
                Assert.Equal( 3, levels2.level( 0 ).totalStars() );
                Assert.Equal( data.totalCoins, data2.totalCoins );
                Assert.Equal( data.totalStone, data2.totalStone );
                Assert.Equal( data.totalFindMove, data2.totalFindMove );
                Assert.Equal( data.totalStepUndo, data2.totalStepUndo );
                Assert.Equal( data.totalSeeds, data2.totalSeeds );
            }
            finally
            {
                if( Directory.Exists( folder ) ) Directory.Delete( folder, true );
            }
        }
    }
}
