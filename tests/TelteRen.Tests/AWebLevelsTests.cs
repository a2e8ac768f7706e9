/*
 * Tests the web level lists that AManagerLevels builds, talking to the AGameServer class fixture,
 * which xUnit creates once for the class. Each test gets its own storage folder, device set and
 * manager, with network authorization set as the application sets it. Dispose removes the folder
 * afterwards. Requests are asynchronous, so the helpers pass a completion callback, poll with
 * AGameServer.waitFor until it runs, and assert that it did. The last test points the
 * authorization at an unused port to check that errors still end in the callbacks.
 */
using System;
using System.IO;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using Obbelia.SystemProgram.Devices.WEB;
using TelteRen.GameTree.Score;
using TelteRen.Level;
using TelteRen.Level.MainLevels;
using TelteRen.Level.WebLevels;
using Xunit;

namespace TelteRen.Tests
{
    /// <summary>
    /// The web lists as AManagerLevels makes them, against the game server's stand-in, with the
    /// authorization AApplication sets up.
    /// </summary>
    [Collection( "window" )]
    public class AWebLevelsTests : IClassFixture<AGameServer>, IDisposable
    {
        /// <summary>
        /// Each test instance gets a new GUID-named folder, so tests never read each other's saved
        /// state.
        /// </summary>
        private readonly string mFolder = Path.Combine( Path.GetTempPath(), "telteren-web-" + Guid.NewGuid().ToString( "N" ) );
        private readonly ADevices mDevices;
        private readonly AManagerLevels mLevels;

        public AWebLevelsTests( AGameServer server )
        {
            mDevices = new ADevices( null, new AStorage( mFolder ) );
            // The authorization is replaced after the devices are built, and the requests mLevels
            // makes go through it.
            mDevices.network.authorization = new AAuthorization( "http://game-server.example/api/", mDevices.getDeviceGuid() );
            mLevels = new AManagerLevels( mDevices );
        }

        public void Dispose()
        {
            if( Directory.Exists( mFolder ) ) Directory.Delete( mFolder, true );
        }

        private void reload( IContainerLevels levels )
        {
            bool done = false;
            // done flips in the completion callback, which is what waitFor watches.
            levels.reload( null, () => done = true );
            AGameServer.waitFor( mDevices, () => done );
            // waitFor can return without done being set, so this assert turns a timeout into a
            // failure.
            Assert.True( done );
        }

        /// <summary>
        /// Same pattern as reload, for any request that takes an eventVoid completion callback.
        /// </summary>
        private void call( Action<eventVoid> request )
        {
            bool done = false;
            request( () => done = true );
            AGameServer.waitFor( mDevices, () => done );
            Assert.True( done );
        }

        /// <summary>
        /// Searches by level number, not by index. It returns null when no level has that number,
        /// which the delete check relies on.
        /// </summary>
        private static ILevel find( IContainerLevels levels, int number )
        {
            for( int i = 0; i < levels.count(); i++ )
                if( levels.level( i ).numberLevel() == number ) return levels.level( i );
            return null;
        }

        [Fact]
        public void reloadFillsTheGlobalAndSandboxLists()
        {
            reload( mLevels.webGlobal );
            Assert.True( mLevels.webGlobal.count() > 0 );
            // 61 characters is also the length of the map the editor test builds: 30 + 1 + 30.
            Assert.Equal( 61, mLevels.webGlobal.level( 0 ).sourceMap().Length );

            // A copy of a global map is appended under id 0 before the sandbox list is reloaded.
            call( done => mLevels.webLevelEditor.append( new ALevel_editor( 0, 0, mLevels.webGlobal.level( 0 ).sourceMap() ), done ) );
            reload( mLevels.webSandbox );
            Assert.True( mLevels.webSandbox.count() > 0 );

            // a callback that reloads again is called back once that reload is done
            call( done => mLevels.webGlobal.reload( null, () => mLevels.webGlobal.reload( null, done ) ) );
        }

        [Fact]
        public void aPlayersMapIsAddedEditedAndDeleted()
        {
            // Thirty dots, one '$' and thirty dots make a 61-character map. edited swaps its first
            // character for '#'.
            string map = new string( '.', 30 ) + "$" + new string( '.', 30 );
            string edited = "#" + map.Substring( 1 );
            var editor = mLevels.webLevelEditor;

            call( done => editor.append( new ALevel_editor( 0, 0, map ), done ) );
            reload( editor );
            Assert.Equal( 1, editor.count() );
            Assert.Equal( map, editor.level( 0 ).sourceMap() );
            // The id read back here is what the edit and the delete use to address the map.
            int id = editor.level( 0 ).numberLevel();

            call( done => editor.edit( new ALevel_editor( id, 0, edited ), done ) );
            reload( editor );
            // find is used rather than index 0, so the check depends only on the id.
            Assert.Equal( edited, find( editor, id ).sourceMap() );

            // a level with no map, such as a campaign level, is not added by an edit
            call( done => editor.edit( new AMainContainer().level( 0 ), done ) );
            Assert.Equal( 1, editor.count() );

            call( done => editor.delete( find( editor, id ), done ) );
            reload( editor );
            // After the delete and a reload no level has the id, so find returns null.
            Assert.Null( find( editor, id ) );
        }

        [Fact]
        public void aVoteAndAResultReachTheServer()
        {
            reload( mLevels.webGlobal );
            var level = mLevels.webGlobal.level( 0 );
            // The totals are read before the vote, so each later check is relative to them.
            int number = level.numberLevel(), dislikes = level.totalDislike(), plays = level.totalCountPlay();

            // dislikes count down from 0, as the game shows them negated
            level.voteRate( -1 );
            // A vote of -1 lowers totalDislike at once, before any reply from the server.
            Assert.Equal( dislikes - 1, level.totalDislike() );
            var score = new AScore();
            score.appendStars( 2 );
            score.wins();
            level.levelCompleted( score );
            // neither request has a callback: give them time to reach the server
            var watch = System.Diagnostics.Stopwatch.StartNew();
            // The condition only turns true after 500 ms, so waitFor acts here as a fixed delay.
            AGameServer.waitFor( mDevices, () => watch.ElapsedMilliseconds > 500 );

            // the list's totals leave out the player's own vote, which the level adds back
            reload( mLevels.webGlobal );
            // The level is looked up again by its number after the reload rather than reused.
            level = find( mLevels.webGlobal, number );
            Assert.Equal( dislikes - 1, level.totalDislike() );
            Assert.Equal( -1, level.rate() );
            // One completed play is counted, and the level records the two stars won.
            Assert.Equal( plays + 1, level.totalCountPlay() );
            Assert.Equal( 2, level.totalStars() );
        }

        [Fact]
        public void aServerThatIsDownEndsInErrorAndTheCallbackRuns()
        {
            // The old value is kept so finally can put it back even if building the authorization
            // throws.
            string url = Environment.GetEnvironmentVariable( "TELTEREN_SERVER_URL" );
            // freePort supplies a port for a server that is not running there, so every request
            // made through this authorization fails to connect.
            Environment.SetEnvironmentVariable( "TELTEREN_SERVER_URL", "http://127.0.0.1:" + AGameServer.freePort() + "/" );
            try
            {
                // The variable is reset right after this line, so only this authorization points
                // at the unused port.
                mDevices.network.authorization = new AAuthorization( "http://game-server.example/api/", mDevices.getDeviceGuid() );
            }
            finally
            {
                Environment.SetEnvironmentVariable( "TELTEREN_SERVER_URL", url );
            }

            // A raw "glb" command is sent directly, and its error signal stores the failure text
            // in error.
            var command = new AWebCommand( "glb" );
            string error = null;
            command.signal_error += ( text, query ) => error = text;
            mDevices.network.send( command );
            AGameServer.waitFor( mDevices, () => error != null );
            Assert.NotNull( error );

            reload( mLevels.webGlobal );
            // The failed reload still calls its callback and leaves the global list empty.
            Assert.Equal( 0, mLevels.webGlobal.count() );
        }
    }
}
