/*
 * Buys through the store screen of the running application. Coins are added first so a stone is
 * affordable. A stone is then bought from tab 1 and a coin pack from tab 2. The pack is not paid,
 * so after a wait the screen shows a message box with ABilling.unpaid and the coin total is
 * unchanged.
 */
using System.Linq;
using Obbelia.GUI;
using Obbelia.SystemProgram.Devices;
using TelteRen.Applications.Menu;
using TelteRen.Applications.Store;
using TelteRen.Balance;
using TelteRen.UI;
using Xunit;

namespace TelteRen.Tests
{
    [Collection( "window" )]
    public class AStoreScreenTests
    {
        private readonly AUser mUser;

        public AStoreScreenTests( AWindow window )
        {
            mUser = new AUser( window );
            AUser.call( mUser.application, "slot_menu" );
            mUser.wait();
        }

        /// <summary>
        /// Opens the store's tab by its header and clicks the tile of the product of type T.
        /// </summary>
        private void buy<T>( AScreenStore store, int tab ) where T : AProduct
        {
            // The tab header is clicked at its on-screen centre first, so that tab's tiles are the
            // ones shown. The tile is then picked by its product's type; Single fails on zero or
            // several matches.
            var panel = AUser.get<ADockwidget>( store, "mPanel" );
            mUser.click( panel.getScreenBoundTab( tab ).Center );
            var tile = panel.tab( tab ).childs.OfType<AWidgetPurchase>().Single( w => AUser.get<AProduct>( w, "mProduct" ) is T );
            mUser.click( tile );
        }

        [Fact]
        public void lootIsBoughtForCoinsAndACoinPackShowsTheUnpaidMessage()
        {
            var data = AUser.get<ADataState>( mUser.application, "mDataState" );
            // Adds exactly one stone's price, so the purchase cannot fail for lack of coins
            // whatever the balance was.
            data.appendCoins( ABalance.rateStone );
            mUser.click( mUser.screen<AScreenMenu>( "mScreenMenu" ), "mButStore" );
            var store = mUser.screen<AScreenStore>( "mScreenStore" );
            Assert.Same( store, mUser.top );

            int coins = data.totalCoins, stones = data.totalStone;
            buy<AProduct_stone>( store, 1 );
            // Example: with 250 coins and a rateStone of 100, the balance must drop to 150 and
            // stones must rise by one.
            Assert.Equal( coins - ABalance.rateStone, data.totalCoins );
            Assert.Equal( stones + 1, data.totalStone );

            // the billing stand-in answers unpaid at the store's next poll
            coins = data.totalCoins;
            buy<AProduct_coinsPack1>( store, 2 );
            // The pack's result arrives only on a later poll, so the test waits before looking at
            // the top screen.
            mUser.wait();
            var message = Assert.IsType<AMessageBox>( mUser.top );
            Assert.Equal( ABilling.unpaid, AUser.get<ALabel>( message, "mLabel" ).text );
            Assert.Equal( coins, data.totalCoins );
        }
    }
}
