using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Microsoft.Xna.Framework;
using Obbelia.GUI;
using TelteRen.Applications.Menu;
using TelteRen.Applications.WebLevel;
using TelteRen.GameTree;
using TelteRen.GameTree.GameObject;
using TelteRen.GameTree.Maps;
using TelteRen.Level;
using TelteRen.Level.WebLevels;
using Xunit;

namespace TelteRen.Tests
{
    /// <summary>
    /// The web levels screen as the menu opens it, against the game server's stand-in that the
    /// window's collection runs (the application reads its address when it is made).
    /// </summary>
    [Collection( "window" )]
    public class AWebLevelScreenTests
    {
        // a straight row of the board on the screen: a root at its top and five free cells below it
        private static readonly Point[] cRow = { new Point( 5, 2 ), new Point( 5, 3 ), new Point( 5, 4 ), new Point( 5, 5 ), new Point( 5, 6 ), new Point( 5, 7 ) };

        private readonly AGameServer mServer;
        private readonly AUser mUser;
        private readonly AScreenWebLevel mScreen;

        public AWebLevelScreenTests( AWindow window, AGameServer server )
        {
            mServer = server;
            mUser = new AUser( window );
            AUser.call( mUser.application, "slot_menu" );
            mUser.wait();
            mUser.click( mUser.screen<AScreenMenu>( "mScreenMenu" ), "mButPlayWeb" );
            mScreen = mUser.screen<AScreenWebLevel>( "mScreenSelectWebLevel" );
            Assert.Same( mScreen, mUser.top );
        }

        /// <summary>
        /// The map string of cells, one character a board cell in the order the scenarios read it.
        /// </summary>
        private static string map( IEnumerable<Point> enabled, Point root )
        {
            var board = new ABoard();
            var text = "";
            for( int y = 0; y < board.height; y++ )
                for( int x = board.width; x >= 0; x-- )
                {
                    var cell = new Point( y, x );
                    if( board.isCorrectPos( cell ) ) text += cell == root ? '$' : enabled.Contains( cell ) ? '.' : '#';
                }
            return text;
        }

        /// <summary>
        /// A map of this player's, added on the server as another session of the game would.
        /// </summary>
        private void addMap( string map )
        {
            using( var client = new HttpClient() )
            {
                var form = new FormUrlEncodedContent( new Dictionary<string, string> { { "map", map }, { "guid", mUser.manager.devices.getDeviceGuid() } } );
                client.PostAsync( mServer.url + "add", form ).Result.EnsureSuccessStatusCode();
            }
        }

        /// <summary>
        /// The like and dislike totals that the server holds for the level, as another player's
        /// list shows them (it has no vote of that player's to leave out), once they equal shown
        /// or 5 s have passed: a vote is sent with no answer to wait for.
        /// </summary>
        private (int, int) held( ILevel level )
        {
            var shown = ( level.totalLike(), level.totalDislike() );
            var watch = System.Diagnostics.Stopwatch.StartNew();
            using( var client = new HttpClient() )
                while( true )
                {
                    var form = new FormUrlEncodedContent( new Dictionary<string, string> { { "guid", "another player" } } );
                    var answer = System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>( client.PostAsync( mServer.url + "glb", form ).Result.Content.ReadAsStringAsync().Result );
                    var fields = answer.Values.Select( v => v.Split( '|' ) ).Single( f => f.Length == 8 && f[0] == level.numberLevel().ToString() );
                    var totals = ( int.Parse( fields[1] ), int.Parse( fields[2] ) );
                    if( totals == shown || watch.Elapsed.TotalSeconds > 5 ) return totals;
                    System.Threading.Thread.Sleep( 50 );
                }
        }

        /// <summary>
        /// Clicks the tab's header, then its reload button until the list shows what shown asks
        /// for (a reload asked while another runs only waits for that one), for up to 10 s.
        /// </summary>
        private List<T> page<T>( int index, System.Func<List<T>, bool> shown = null ) where T : AWidget
        {
            var gui = AUser.get<ADockwidget>( mScreen, "mGUI" );
            mUser.click( gui.getScreenBoundTab( index ).Center );
            var page = gui.currentTab();
            var reload = AUser.get<AButtonIcon>( page, "mButReload" );
            var watch = System.Diagnostics.Stopwatch.StartNew();
            do
            {
                mUser.click( reload );
                while( !reload.enabled && watch.Elapsed.TotalSeconds < 10 )
                {
                    System.Threading.Thread.Sleep( 10 );
                    mUser.wait( 16 );
                }
            }
            while( shown != null && !shown( rows<T>( page ) ) && watch.Elapsed.TotalSeconds < 10 );
            return rows<T>( page );
        }

        private static List<T> rows<T>( AFrame page ) where T : AWidget
        {
            return AUser.get<AFrame>( page, "mItems" ).childs.OfType<T>().ToList();
        }

        private AWorldMap board
        {
            get { return AUser.get<AWorldMap>( AUser.get<ASessionGame>( mUser.top, "mSessionGame" ), "mWorldMap" ); }
        }

        /// <summary>
        /// The editor that the level opened, once its title has gone from the board.
        /// </summary>
        private AAction_levelEditor editorOf( ILevel level )
        {
            var main = Assert.IsType<AScreenMain>( mUser.top );
            Assert.Same( level, AUser.get<ASessionGame>( main, "mSessionGame" ).scenario.level() );
            mUser.wait( 3000 );
            return (AAction_levelEditor)board.action.findAction( typeof( AAction_levelEditor ) );
        }

        /// <summary>
        /// In the editor: its play, the row grown from the root until the board is full, then done;
        /// back on the web levels screen, the editor's page as the server now has it.
        /// </summary>
        private List<AView_levelEditor> playAndComplete( AAction_levelEditor editor, System.Func<List<AView_levelEditor>, bool> saved )
        {
            mUser.click( editor, "mButLevelPlay" );
            foreach( var cell in cRow.Skip( 1 ) )
                mUser.tap( board, cell );
            Assert.True( board.isFull() );
            mUser.click( editor, "mButCompleted" );

            AUser.call( mUser.application, "slot_selectWebLevel" );
            mUser.wait();
            return page( 2, saved );
        }

        [Fact]
        public void theThreePagesListTheServersLevels()
        {
            string mine = map( cRow, cRow[0] );
            addMap( mine );

            var global = page<AView_global>( 0 );
            Assert.Equal( new[] { 1001, 1002 }, global.Select( v => v.level.numberLevel() ) );
            Assert.Contains( page<AView_sandbox>( 1 ), v => v.level.sourceMap() == mine );
            Assert.Contains( page<AView_levelEditor>( 2 ), v => v.level.sourceMap() == mine );
        }

        [Fact]
        public void aGlobalLevelPlays()
        {
            var view = page<AView_global>( 0 )[1];

            mUser.click( view, "mButPlay" );
            var main = Assert.IsType<AScreenMain>( mUser.top );
            Assert.Same( view.level, AUser.get<ASessionGame>( main, "mSessionGame" ).scenario.level() );
            Assert.Equal( view.level.sourceMap().Count( c => c != '#' ), board.countEnabled() );
        }

        /// <summary>
        /// A web level not rated yet asks for a vote when it is won; the like reaches the server.
        /// After a reload the row's dislike replaces it, and the row shows the server's totals.
        /// </summary>
        [Fact]
        public void aWonWebLevelAsksForAVote()
        {
            var view = page<AView_global>( 0 ).First( v => v.level.rate() == 0 );
            int number = view.level.numberLevel();
            mUser.click( view, "mButPlay" );
            mUser.wait( 3000 );
            foreach( var cell in board.freeCels() )
                board.addObject( new AStone(), cell );
            for( int i = 0; i < 30 && !( mUser.top is AMessageBox ); i++ )
                mUser.wait();

            var vote = Assert.IsType<AMessageBox>( mUser.top );
            mUser.click( AUser.get<List<AControlButton>>( vote, "mButtons" )[0] );
            Assert.Equal( 1, view.level.rate() );
            Assert.Equal( held( view.level ), ( view.level.totalLike(), view.level.totalDislike() ) );

            AUser.call( mUser.application, "slot_selectWebLevel" );
            mUser.wait();
            view = page<AView_global>( 0, rows => rows.Any( v => v.level.numberLevel() == number && v.level.rate() == 1 ) )
                .Single( v => v.level.numberLevel() == number );
            mUser.click( view, "mButDislike" );
            Assert.Equal( -1, view.level.rate() );
            Assert.Equal( held( view.level ), ( view.level.totalLike(), view.level.totalDislike() ) );
        }

        /// <summary>
        /// A new map: its cells switched on, a root set, the map played until full, and done.
        /// </summary>
        [Fact]
        public void aNewMapIsMadeInTheEditorAndSaved()
        {
            int before = page<AView_levelEditor>( 2 ).Count;

            mUser.click( AUser.get<ADockwidget>( mScreen, "mGUI" ).currentTab(), "mButAppend" );
            var main = Assert.IsType<AScreenMain>( mUser.top );
            var editor = editorOf( Assert.IsType<ALevel_editor>( AUser.get<ASessionGame>( main, "mSessionGame" ).scenario.level() ) );
            Assert.Equal( 0, board.countEnabled() );
            foreach( var cell in cRow )
                mUser.tap( board, cell );
            mUser.click( editor, "mButSeeds" );
            mUser.tap( board, cRow[0] );
            var saved = playAndComplete( editor, list => list.Count > before );

            Assert.Equal( before + 1, saved.Count );
            Assert.Contains( saved, v => v.level.sourceMap() == map( cRow, cRow[0] ) );
        }

        /// <summary>
        /// An existing map with a cell too many: the cell switched off, the map played, and done.
        /// </summary>
        [Fact]
        public void anExistingMapIsEditedAndSaved()
        {
            var extra = new Point( 4, 4 );
            addMap( map( cRow.Concat( new[] { extra } ), cRow[0] ) );
            var view = page<AView_levelEditor>( 2 ).Last();
            int id = view.level.numberLevel();

            mUser.click( view );
            var editor = editorOf( view.level );
            Assert.Equal( cRow.Length + 1, board.countEnabled() );
            mUser.tap( board, extra );
            var saved = playAndComplete( editor, list => list.Exists( v => v.level.numberLevel() == id && v.level.sourceMap() == map( cRow, cRow[0] ) ) );

            Assert.Equal( map( cRow, cRow[0] ), saved.Single( v => v.level.numberLevel() == id ).level.sourceMap() );
        }

        /// <summary>
        /// The delete icon asks first: No keeps the map, Yes deletes it on the server.
        /// </summary>
        [Fact]
        public void aMapIsDeletedAfterItsConfirmation()
        {
            addMap( map( cRow, cRow[0] ) );
            var view = page<AView_levelEditor>( 2 ).Last();
            int id = view.level.numberLevel();
            var pageEditor = AUser.get<ADockwidget>( mScreen, "mGUI" ).currentTab();
            System.Func<AButtonIcon> delete = () => rows<AButtonIcon>( pageEditor ).Single( b => ( (ILevel)b.userData ).numberLevel() == id );

            mUser.click( delete() );
            var box = Assert.IsType<AMessageBox>( mUser.top );
            mUser.click( AUser.get<List<AControlButton>>( box, "mButtons" )[1] );
            Assert.Contains( page<AView_levelEditor>( 2 ), v => v.level.numberLevel() == id );

            mUser.click( delete() );
            box = Assert.IsType<AMessageBox>( mUser.top );
            mUser.click( AUser.get<List<AControlButton>>( box, "mButtons" )[0] );
            System.Func<List<AView_levelEditor>, bool> gone = list => !list.Exists( v => v.level.numberLevel() == id );
            Assert.True( gone( page( 2, gone ) ) );
        }
    }
}
