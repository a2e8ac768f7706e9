/*
 * Checks the main-level selection screen against level state set up in code. After a reset and a
 * three-star win on level 1, the paginator must show a locked second page and an open first page.
 * Clicking an open level must then start it on the main screen. The test moves between pages with
 * the screen's next and previous buttons and finds each tile by the level it shows.
 */
using System.Linq;
using Obbelia.GUI;
using TelteRen.Applications.Menu;
using TelteRen.Applications.SelectLevel;
using TelteRen.GameTree;
using TelteRen.GameTree.Score;
using TelteRen.Level;
using Xunit;

namespace TelteRen.Tests
{
    [Collection( "window" )]
    public class ASelectLevelTests
    {
        private readonly AUser mUser;

        public ASelectLevelTests( AWindow window )
        {
            mUser = new AUser( window );
            AUser.call( mUser.application, "slot_menu" );
            mUser.wait();
        }

        /// <summary>
        /// Looks only at the paginator's current children. Single fails if the level is not on the
        /// page shown, which also checks which page is displayed.
        /// </summary>
        private static AViewLevel view( APaginator page, ILevel level )
        {
            return page.childs.OfType<AViewLevel>().Single( v => v.level == level );
        }

        [Fact]
        public void levelsArePagedLockedOrOpenWithTheirStarsAndPlay()
        {
            // level 1 won with three stars opens level 2, the rest stay locked
            var levels = AUser.get<AManagerLevels>( mUser.application, "mLevels" ).mainLevels;
            // resetGame clears progress left by earlier tests in the shared application, so only
            // level 1's win decides what is open.
            levels.resetGame();
            var score = new AScore();
            score.appendStars( 3 );
            score.wins();
            levels.level( 0 ).levelCompleted( score );

            mUser.click( mUser.screen<AScreenMenu>( "mScreenMenu" ), "mButPlayMain" );
            var select = mUser.screen<AScreenSelectLevel>( "mScreenSelectMainLevel" );
            Assert.Same( select, mUser.top );
            var page = AUser.get<APaginator>( select, "mListLevel" );

            // the next page holds levels 10 to 18, locked
            mUser.click( select, "mBtnNext" );
            // Index 9 is level 10, the first level of the second page.
            var locked = view( page, levels.level( 9 ) );
            Assert.False( locked.enabled );
            // Clicking the disabled tile must not leave the selection screen.
            mUser.click( locked );
            Assert.Same( select, mUser.top );

            // back on the first: level 1 shows its stars, level 2 plays
            mUser.click( select, "mBtnPrev" );
            var completed = view( page, levels.level( 0 ) );
            Assert.True( completed.enabled );
            Assert.Equal( 3, completed.level.totalStars() );
            // Level 2 is playable because level 1 was won. Clicking it opens AScreenMain and makes
            // it the application's current level.
            mUser.click( view( page, levels.level( 1 ) ) );
            Assert.IsType<AScreenMain>( mUser.top );
            Assert.Same( levels.level( 1 ), AUser.get<ILevel>( mUser.application, "mCurrentLevel" ) );
        }
    }
}
