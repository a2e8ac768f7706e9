/*
 * Plays the first main level through APlay and checks the game rules. It covers the board built
 * from the level string, growth from a tap beside the root, and winning on a filled board or
 * failing on a stuck one. It also checks how each booster spends its stock or falls back to the
 * store. Each test builds its own APlay on the shared window, so no board carries over between
 * tests.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using TelteRen.Applications.Store;
using TelteRen.GameTree.Action;
using TelteRen.GameTree.GameObject;
using TelteRen.GameTree.Maps;
using TelteRen.Level;
using TelteRen.Level.MainLevels;
using Xunit;

namespace TelteRen.Tests
{
    /// <summary>
    /// Tests in this xUnit collection run one at a time and receive the collection's shared AWindow
    /// through the constructor.
    /// </summary>
    [Collection( "window" )]
    public class AGameRulesTests
    {
        private readonly AWindow mWindow;

        public AGameRulesTests( AWindow window )
        {
            mWindow = window;
        }

        private APlay playMain( int index )
        {
            // The index is zero-based: 0 gives level 1.
            return new APlay( mWindow, new AMainContainer().level( index ).creationScenario() );
        }

        /// <summary>
        /// Level 1's string: '#' a disabled cell, '$' a root, '.' a free cell, one per board cell.
        /// </summary>
        [Fact]
        public void mainLevelIsBuiltFromItsString()
        {
            const string source = "#######.####..##.####.#.######$.######.#.###..##.###.########";
            var play = playMain( 0 );

            // The expected counts are taken from the string itself, so they stay right as long as
            // the string matches level 1.
            Assert.Equal( source.Count( c => c != '#' ), play.map.countEnabled() );
            var objects = play.map.getObjectsAll();
            Assert.Single( objects );
            Assert.IsAssignableFrom<ARootNode>( objects[0] );
            Assert.Equal( source.Count( c => c == '.' ), play.map.freeCels().Count );
        }

        private static Point freeNeighbour( AWorldMap map, Point cell )
        {
            // Tries the directions in ABoard.ray order and returns the first cell that is on the
            // board, enabled and empty. Point.Zero means none was found.
            foreach( var ray in ABoard.ray )
            {
                var next = new Point( cell.X + ray.X, cell.Y + ray.Y );
                if( map.isCorrectPos( next ) && map.isEnabled( next ) && !map.isObject( next ) )
                    return next;
            }
            return Point.Zero;
        }

        [Fact]
        public void aTapBesideARootGrowsIt()
        {
            var play = playMain( 0 );
            var root = play.map.getObjectsAll()[0];
            var cell = freeNeighbour( play.map, play.map.positionObject( root ) );
            // Guards that the level gives the root at least one free neighbour.
            Assert.NotEqual( Point.Zero, cell );

            play.tap( cell );

            Assert.IsAssignableFrom<ANode>( play.map.getObject( cell ) );

            // a short swipe from an empty cell grows nothing, and a second on it is no long press
            // that marks the cell for a booster
            var empty = play.map.freeCels()[0];
            play.swipe( empty, play.map.positionObject( root ) );
            play.run( 12 );
            Assert.Null( play.map.getObject( empty ) );
            Assert.False( play.map.action.isAction( typeof( AAction_bonusPosition ) ) );
        }

        [Fact]
        public void aFilledBoardWinsAndAStuckBoardFails()
        {
            var wins = playMain( 0 );
            // Stones fill every free cell, leaving the board with none.
            foreach( var cell in wins.map.freeCels() )
                wins.map.addObject( new AStone(), cell );
            wins.run( 100 );
            Assert.True( wins.controller.score.isWins() );
            // Winning also ends the scenario, as failing does below.
            Assert.False( wins.scenario.isActive() );

            var fails = playMain( 0 );
            var root = fails.map.positionObject( fails.map.getObjectsAll()[0] );
            // Walls in the root with stones, re-querying after each one, until it has no free
            // neighbour while other free cells stay open.
            for( var cell = freeNeighbour( fails.map, root ); cell != Point.Zero; cell = freeNeighbour( fails.map, root ) )
                fails.map.addObject( new AStone(), cell );
            Assert.NotEmpty( fails.map.freeCels() );
            // a board stuck for 10 s is a fail
            fails.run( 90 );
            // The fail comes after more than 90 steps of being stuck and within the next 50.
            Assert.False( fails.controller.score.isFails() );
            Assert.False( fails.scenario.isActive() );
            fails.run( 50 );
            Assert.True( fails.controller.score.isFails() );
            Assert.False( fails.controller.score.isWins() );
        }

        /// <summary>
        /// Outside premium each booster takes one from its stock; with none left it asks the store
        /// with the booster's own buyer and changes nothing.
        /// </summary>
        [Theory]
        [InlineData( "stepUndo" )]
        [InlineData( "stone" )]
        [InlineData( "seeds" )]
        [InlineData( "findMove" )]
        public void aBoosterSpendsItsStockElseAsksTheStore( string booster )
        {
            AScenario_base scenario = null;
            // start makes a fresh scenario and play. The lambdas below read scenario and data from
            // these enclosing variables, so after the reassignment they act on the second game.
            System.Func<APlay> start = () =>
            {
                scenario = new AScenario_base( false );
                scenario.init( new AMainContainer().level( 0 ) );
                return new APlay( mWindow, scenario );
            };
            var play = start();
            var data = play.controller.dataState;
            // Reads the chosen booster's count; any name other than the first three is treated as
            // findMove.
            System.Func<int> stock = () => booster == "stepUndo" ? data.totalStepUndo : booster == "stone" ? data.totalStone : booster == "seeds" ? data.totalSeeds : data.totalFindMove;
            System.Action use = () =>
            {
                if( booster == "stepUndo" ) scenario.onUseStepUndo();
                else if( booster == "stone" ) scenario.onUseStone();
                else if( booster == "seeds" ) scenario.onUseSeeds();
                else scenario.onUseFindMove();
            };

            int before = stock();
            int objects = play.map.getObjectsAll().Count;
            use();
            Assert.Equal( before - 1, stock() );
            Assert.Null( play.storeAsked );
            // Stone and seeds each add one object, findMove starts its board action, and stepUndo
            // switches the scenario into undo.
            if( booster == "stone" || booster == "seeds" ) Assert.Equal( objects + 1, play.map.getObjectsAll().Count );
            if( booster == "findMove" ) Assert.True( play.map.action.isAction( typeof( AAction_findMove ) ) );
            if( booster == "stepUndo" ) Assert.True( scenario.isStepUndo() );

            // none left
            play = start();
            data = play.controller.dataState;
            // Drains the stock one at a time until it is zero.
            while( stock() > 0 )
            {
                if( booster == "stepUndo" ) data.removeStepUndo( 1 );
                else if( booster == "stone" ) data.removeStone( 1 );
                else if( booster == "seeds" ) data.removeSeeds( 1 );
                else data.removeFindMove( 1 );
            }
            objects = play.map.getObjectsAll().Count;
            use();
            Assert.NotNull( play.storeAsked );
            // The buyer's class name minus the ABuyer_ prefix must equal the booster name, e.g.
            // ABuyer_seeds for seeds.
            Assert.Equal( booster, play.storeAsked.GetType().Name.Substring( "ABuyer_".Length ) );
            // Asking the store leaves the board unchanged.
            Assert.Equal( objects, play.map.getObjectsAll().Count );
        }
    }
}
