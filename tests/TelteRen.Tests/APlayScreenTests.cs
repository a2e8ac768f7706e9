using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Obbelia.GUI;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using TelteRen.Applications.Menu;
using TelteRen.Applications.RouletteBonus;
using TelteRen.Applications.SelectLevel;
using TelteRen.Applications.Store;
using TelteRen.GameTree;
using TelteRen.GameTree.GameObject;
using TelteRen.GameTree.Maps;
using TelteRen.Level;
using TelteRen.UI;
using Xunit;

namespace TelteRen.Tests
{
    [Collection( "window" )]
    public class APlayScreenTests
    {
        private readonly AUser mUser;

        public APlayScreenTests( AWindow window )
        {
            mUser = new AUser( window );
            AUser.call( mUser.application, "slot_menu" );
            mUser.wait();
        }

        private ASessionGame session
        {
            get { return AUser.get<ASessionGame>( mUser.application, "mSessionGame" ); }
        }

        private AWorldMap board
        {
            get { return AUser.get<AWorldMap>( session, "mWorldMap" ); }
        }

        private ADataState data
        {
            get { return AUser.get<ADataState>( mUser.application, "mDataState" ); }
        }

        private int stones
        {
            get { return board.getObjectsAll().Count( o => o is AStone ); }
        }

        private IContainerLevels mainLevels
        {
            get { return AUser.get<AManagerLevels>( mUser.application, "mLevels" ).mainLevels; }
        }

        private AScreenMain play( ILevel level )
        {
            AUser.call( mUser.application, "slot_playMainLevel", level );
            // the play screen drops the first input after its transition, as a player's finger
            // lifts; a moment later it takes the keys
            mUser.wait();
            mUser.wait( 200 );
            return Assert.IsType<AScreenMain>( mUser.top );
        }

        /// <summary>
        /// Lets the session run until the level ends and its completed screen is up.
        /// </summary>
        private void waitCompleted()
        {
            for( int i = 0; i < 30 && !mUser.screens.Any( s => s is AScreenLevelCompleted ); i++ )
                mUser.wait();
            Assert.Contains( mUser.screens, s => s is AScreenLevelCompleted );
        }

        /// <summary>
        /// Stones on every free cell: the board is full, a win.
        /// </summary>
        private void win()
        {
            foreach( var cell in board.freeCels() )
                board.addObject( new AStone(), cell );
            waitCompleted();
        }

        /// <summary>
        /// Stones around the roots until none can grow while free cells are left: a fail.
        /// </summary>
        private void fail()
        {
            var roots = board.getObjectsAll().Select( o => board.positionObject( o ) ).ToList();
            foreach( var root in roots )
                foreach( var ray in ABoard.ray )
                {
                    var cell = new Point( root.X + ray.X, root.Y + ray.Y );
                    if( board.isCorrectPos( cell ) && board.isEnabled( cell ) && !board.isObject( cell ) )
                        board.addObject( new AStone(), cell );
                }
            Assert.NotEmpty( board.freeCels() );
            waitCompleted();
        }

        private static AButtonIcon button( AFrame frame, uint icon )
        {
            return frame.childs.OfType<AButtonIcon>().First( b => AUser.get<uint>( b, "mSpriteIcon" ) == icon );
        }

        private void answer( bool yes )
        {
            var box = Assert.IsType<AMessageBox>( mUser.top );
            mUser.click( AUser.get<List<AControlButton>>( box, "mButtons" )[yes ? 0 : 1] );
        }

        /// <summary>
        /// Time, stars, coins and the level's title show; the stone of the boosters' popup puts a
        /// stone on the board, and the coins open the store.
        /// </summary>
        [Fact]
        public void theHudShowsTheLevelAndItsBoostersWork()
        {
            var level = mainLevels.level( 0 );
            data.appendStone( 1 );
            var hud = AUser.get<AWidgetHUD>( play( level ), "mHUD" );
            mUser.wait( 2000 );

            var time = AUser.get<AWidget>( hud, "mPanelTime" );
            Assert.True( time.visible );
            Assert.Matches( "^00:0[2-4]$", AUser.get<string>( time, "mCasheTime" ) );
            Assert.True( AUser.get<AWidget>( hud, "mPanelStars" ).visible );
            var title = AUser.get<AWidget>( hud, "mPanelTitle" );
            Assert.Equal( level.nameLevel(), AUser.get<string>( title, "mTitle" ) );
            // centred on the text as it is drawn, in the normal font
            Assert.Equal( AFonts.normal.MeasureString( level.nameLevel() ) / 2, AUser.get<Vector2>( title, "mOrigin" ) );
            Assert.True( AUser.get<AWidget>( hud, "mPanelCoins" ).visible );

            // the boosters' popup opens from its button and closes once one is chosen
            var stone = AUser.get<AWidget>( hud, "mLootStone" );
            Assert.False( stone.visible );
            mUser.click( AUser.get<AWidget>( hud, "mMenu" ), "mButton" );
            Assert.True( stone.visible );
            int stock = data.totalStone, before = stones;
            mUser.click( stone );
            Assert.Equal( before + 1, stones );
            Assert.Equal( stock - 1, data.totalStone );
            Assert.False( stone.visible );

            mUser.click( hud, "mPanelCoins" );
            Assert.IsType<AScreenStore>( mUser.top );
        }

        /// <summary>
        /// Level 2's top cells lie where the closed boosters' popup would stand open: taps on the
        /// screen grow the root up to them.
        /// </summary>
        [Fact]
        public void theWholeBoardTakesTaps()
        {
            play( mainLevels.level( 1 ) );
            mUser.wait( 2000 );
            foreach( var cell in new[] { new Point( 5, 6 ), new Point( 4, 6 ), new Point( 3, 6 ), new Point( 2, 6 ), new Point( 2, 5 ) } )
            {
                mUser.tap( board, cell );
                Assert.IsAssignableFrom<ANode>( board.getObject( cell ) );
            }
        }

        /// <summary>
        /// Restart and back to selection each ask first (No stays in the pause); restart plays the
        /// level again on a fresh board; options opens over the pause and returns to it.
        /// </summary>
        [Fact]
        public void thePauseRestartsLeavesAndOpensOptions()
        {
            var level = mainLevels.level( 0 );
            var main = play( level );
            board.addObject( new AStone(), board.freeCels()[0] );

            mUser.back();
            var pause = Assert.IsType<AScreenPause>( mUser.top );
            var gui = AUser.get<ADockwidget>( pause, "mGUI" );
            mUser.click( button( gui, 50u ) );
            answer( false );
            Assert.Same( pause, mUser.top );
            Assert.Equal( 1, stones );
            mUser.click( button( gui, 50u ) );
            answer( true );
            Assert.Same( main, mUser.top );
            Assert.Same( level, session.scenario.level() );
            Assert.Equal( 0, stones );

            mUser.wait( 200 );
            mUser.click( AUser.get<AWidget>( main, "mHUD" ), "mPanelTime" );
            Assert.Same( pause, mUser.top );
            mUser.click( pause, "mBtnOptions" );
            Assert.IsType<AScreenOptions>( mUser.top );
            mUser.back();
            Assert.Same( pause, mUser.top );

            mUser.click( button( gui, 42u ) );
            answer( false );
            Assert.Same( pause, mUser.top );
            mUser.click( button( gui, 42u ) );
            answer( true );
            Assert.IsType<AScreenSelectLevel>( mUser.top );
        }

        /// <summary>
        /// A fail offers restart (a fresh board of the same level), a win offers the next level;
        /// both offer the level selection. No roulette comes over it: its pass chance is made huge.
        /// Level 2 is played so that level 1 stays as the menu's Play button expects it.
        /// </summary>
        [Fact]
        public void theCompletedScreenLeadsToRestartNextAndSelection()
        {
            var level = mainLevels.level( 1 );
            var completed = AUser.get<AScreenLevelCompleted>( session, "mScreenCompleted" );
            var gui = AUser.get<ADockwidget>( completed, "mGUI" );
            var next = AUser.get<AWidget>( completed, "mButNextLevel" );
            var restart = AUser.get<AWidget>( completed, "mButRestart" );
            data.totalBonusDay = 1000000;
            play( level );

            fail();
            Assert.Same( completed, mUser.top );
            Assert.True( restart.visible );
            Assert.False( next.visible );
            mUser.click( restart );
            Assert.IsType<AScreenMain>( mUser.top );
            Assert.Same( level, session.scenario.level() );
            Assert.Equal( 0, stones );

            win();
            Assert.Same( completed, mUser.top );
            Assert.True( next.visible );
            Assert.False( restart.visible );
            mUser.click( button( gui, 42u ) );
            Assert.IsType<AScreenSelectLevel>( mUser.top );

            play( level );
            win();
            var actual = mainLevels.actualLevel();
            Assert.NotSame( level, actual );
            mUser.click( next );
            Assert.IsType<AScreenMain>( mUser.top );
            Assert.Same( actual, session.scenario.level() );
            data.totalBonusDay = 0;
        }

        /// <summary>
        /// A main level is never rated (rate() 0, isCheckRate() false): its vote asks nothing and
        /// goes straight on to the roulette, which rolls once a win and shows only when it rolls a
        /// bonus; a spin then gives that bonus, which the program's end saves. A first win on a
        /// fresh day has about even odds, so levels from 3 on are won one after another until the
        /// roulette shows.
        /// </summary>
        [Fact]
        public void aWinSkipsTheVoteAndTheRouletteGivesItsBonus()
        {
            var roulette = AUser.get<AScreenRouletteBonus>( mUser.application, "mScreenRuletteBonus" );
            for( int i = 2; i < 14 && !mUser.screens.Contains( roulette ); i++ )
            {
                play( mainLevels.level( i ) );
                data.totalBonusDay = 0;
                win();
                Assert.Equal( 1, data.totalBonusDay );
                Assert.DoesNotContain( mUser.screens, s => s is AMessageBox );
            }
            Assert.Same( roulette, mUser.top );
            mUser.wait();

            System.Func<int> bonuses = () => data.totalStone + data.totalSeeds + data.totalFindMove;
            int before = bonuses();
            mUser.click( roulette, "mButtonStart" );
            // Back does not close the roulette while it spins
            mUser.back();
            Assert.Same( roulette, mUser.top );
            mUser.wait( 5000 );
            Assert.Equal( before + 1, bonuses() );

            // the prize is saved when the program ends, with no level finished since
            var program = mUser.window.program;
            AUser.call( program, "OnExiting", program, new ExitingEventArgs() );
            var saved = new ADataState();
            saved.restoreData( AStreamHelper.findChild( new AStorage().readStream( "state" ), "data" ) );
            Assert.Equal( bonuses(), saved.totalStone + saved.totalSeeds + saved.totalFindMove );
            mUser.click( roulette, "mButtonClose" );
            Assert.IsType<AScreenLevelCompleted>( mUser.top );
        }
    }
}
