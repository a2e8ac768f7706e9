using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Obbelia.SystemProgram.Devices;
using TelteRen.Applications.Store;
using TelteRen.GameTree.Goal;
using TelteRen.GameTree.ManualControl;
using TelteRen.GameTree.Maps;
using TelteRen.GameTree.Score;
using TelteRen.Level;
using TelteRen.Particles;

namespace TelteRen.Tests
{
    /// <summary>
    /// A level in play, joined the way ASessionGame joins it: the controller with the map, score,
    /// goal and data, the manual control, and the slow and frame updates of one session tick.
    /// </summary>
    public class APlay
    {
        public readonly AScenario scenario;
        public readonly AScenario.IController controller = new AScenario.IController();
        public readonly AManualControl control;
        public readonly AInputDevice input = new AInputDevice();
        public ABuyer storeAsked;

        public APlay( AWindow window, AScenario scenario )
        {
            this.scenario = scenario;
            controller.screenManager = window.manager;
            controller.map = new AWorldMap( new AParticleFactory() );
            controller.score = new AScore();
            controller.goal = new AGoal();
            controller.dataState = new ADataState();
            controller.signal_store += delegate( ABuyer buyer ) { storeAsked = buyer; };
            control = new AManualControl( controller.map );

            scenario.makeLevel( controller );
            control.playLevel();
            controller.map.camera.resize();
        }

        public AWorldMap map
        {
            get { return controller.map; }
        }

        /// <summary>
        /// count session ticks of 100 ms, each drawn once as ASessionGame draws it (the objects'
        /// animations advance as they are drawn).
        /// </summary>
        public void run( int count )
        {
            var tick = TimeSpan.FromMilliseconds( 100 );
            for( int i = 0; i < count; i++ )
            {
                map.updateSlow( tick );
                controller.goal.updateSlow( tick, map );
                scenario.updateSlow( tick );
                map.update( tick );
                controller.goal.update( tick );
                control.update( tick );

                var batch = controller.screenManager.spriteBatch;
                batch.gameTime = tick;
                batch.tickFrame++;
                map.draw( batch );
                control.draw( batch );
                map.drawAfter( batch );
            }
        }

        /// <summary>
        /// A tap with the mouse on the cell: pressed in one frame, released in the next.
        /// </summary>
        public void tap( Point cell )
        {
            touch( cell, ButtonState.Pressed );
            touch( cell, ButtonState.Released );
        }

        /// <summary>
        /// A swipe: pressed on one cell, moved onto the other in the next frame, released there.
        /// </summary>
        public void swipe( Point from, Point to )
        {
            touch( from, ButtonState.Pressed );
            touch( to, ButtonState.Pressed );
            touch( to, ButtonState.Released );
        }

        private void touch( Point cell, ButtonState button )
        {
            Vector2 screen = map.camera.positionToScreen( map.camera.cellToPosition( cell ) );
            input.update( new MouseState( (int)screen.X, (int)screen.Y, 0, button, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released ), new KeyboardState() );
            control.handleInput( input );
        }
    }
}
