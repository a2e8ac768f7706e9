/*
 * Drives the main menu through AUser, which names screens, buttons, fields and slots by string.
 * Each menu button must open its screen, Exit must flag the game to quit, and the free-coins ad
 * button must pay out.
 */
using Obbelia.SystemProgram;
using TelteRen.Applications.Menu;
using TelteRen.Applications.Store;
using TelteRen.Applications.WebLevel;
using TelteRen.Balance;
using TelteRen.GameTree;
using Xunit;

namespace TelteRen.Tests
{
    [Collection( "window" )]
    public class AMenuTests
    {
        private readonly AUser mUser;

        public AMenuTests( AWindow window )
        {
            // xUnit builds a new instance per test, so each test starts from a reset game shown on
            // the menu.
            mUser = new AUser( window );
            // a fresh game: Play goes straight into level 1
            AUser.call( mUser.application, "slot_resetGame" );
            AUser.call( mUser.application, "slot_menu" );
            mUser.wait();
        }

        [Fact]
        public void theMenuLeadsToPlayWebLevelsStoreOptionsAndExit()
        {
            var menu = mUser.screen<AScreenMenu>( "mScreenMenu" );
            Assert.Same( menu, mUser.top );

            var screens = new (string button, System.Type screen)[] {
                ( "mButPlayMain", typeof( AScreenMain ) ), ( "mButPlayWeb", typeof( AScreenWebLevel ) ),
                ( "mButStore", typeof( AScreenStore ) ), ( "mButOptions", typeof( AScreenOptions ) ) };
            // After each screen the test returns to the menu with slot_menu and waits, so every
            // click starts from the menu.
            foreach( var (button, screen) in screens )
            {
                mUser.click( menu, button );
                Assert.IsType( screen, mUser.top );
                AUser.call( mUser.application, "slot_menu" );
                mUser.wait();
            }

            // exit asks the window to close at its next tick; the window stays for the other tests
            mUser.click( menu, "mButExit" );
            // Reads the non-public _shouldExit field of the Game base class by reflection, then
            // sets it back to false.
            var shouldExit = typeof( Microsoft.Xna.Framework.Game ).GetField( "_shouldExit", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic );
            Assert.True( (bool)shouldExit.GetValue( mUser.window.program ) );
            shouldExit.SetValue( mUser.window.program, false );
        }

        [Fact]
        public void freeCoinsPayWhenAnAdIsAvailable()
        {
            var menu = mUser.screen<AScreenMenu>( "mScreenMenu" );
            var data = AUser.get<ADataState>( mUser.application, "mDataState" );
            var ads = AUser.get<AAdsFreeCoins>( menu, "mButAds" );
            // the button comes once the coins are low, a minute after the menu was made
            data.removeCoins( data.totalCoins - ABalance.ads_activeCoins );
            int coins = data.totalCoins;
            mUser.wait( 63000 );
            Assert.True( ads.isActive() );

            mUser.click( ads );
            // Only that the coins grew is checked, not the amount paid.
            Assert.True( data.totalCoins > coins );
        }
    }
}
