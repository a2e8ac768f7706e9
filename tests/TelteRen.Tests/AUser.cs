using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Obbelia.GUI;
using Obbelia.SystemProgram;
using TelteRen.Applications;
using TelteRen.GameTree.Maps;

namespace TelteRen.Tests
{
    /// <summary>
    /// A player at the program's window: the mouse and the Escape key go in through the screen
    /// manager's input, frames of 16 ms update and draw the screens, and the screens' own widgets (read from
    /// their fields) tell where to click.
    /// </summary>
    public class AUser
    {
        public readonly AWindow window;

        public AUser( AWindow window )
        {
            this.window = window;
            // the logo runs until the program has made its application
            while( application == null )
                frames( 1, Point.Zero );
        }

        public AScreenManager manager
        {
            get { return window.manager; }
        }

        public AApplication application
        {
            get { return get<AApplication>( window.program, "mApplication" ); }
        }

        public static T get<T>( object owner, string field )
        {
            for( var type = owner.GetType(); type != null; type = type.BaseType )
            {
                var info = type.GetField( field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public );
                if( info != null ) return (T)info.GetValue( owner );
            }
            throw new ArgumentException( field );
        }

        public static void call( object owner, string method, params object[] args )
        {
            owner.GetType().GetMethod( method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public ).Invoke( owner, args );
        }

        /// <summary>
        /// The screen of the application's field name.
        /// </summary>
        public T screen<T>( string field ) where T : AScreen
        {
            return get<T>( application, field );
        }

        /// <summary>
        /// The screens the manager holds, bottom first, then the frames over them.
        /// </summary>
        public List<AScreen> screens
        {
            get
            {
                var all = new List<AScreen>( get<List<AScreen>>( manager, "mScreens" ) );
                all.AddRange( get<List<AScreen>>( manager, "mFrames" ) );
                return all;
            }
        }

        public AScreen top
        {
            get { var all = screens; return all[all.Count - 1]; }
        }

        private void frames( int count, Point mouse, bool pressed = false, bool escape = false )
        {
            for( int i = 0; i < count; i++ )
            {
                manager.input.update( new MouseState( mouse.X, mouse.Y, 0, pressed ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released ),
                                      escape ? new KeyboardState( Keys.Escape ) : new KeyboardState() );
                manager.update( TimeSpan.FromMilliseconds( 16 ) );
                // some screens move their animations as they draw
                manager.Draw( new GameTime( TimeSpan.Zero, TimeSpan.FromMilliseconds( 16 ) ) );
            }
        }

        /// <summary>
        /// Lets the screens run for about ms milliseconds with no input, and on until no transition
        /// is left over them.
        /// </summary>
        public void wait( int ms = 1000 )
        {
            frames( ms / 16, Point.Zero );
            for( int i = 0; i < 1000 && get<List<AScreen>>( manager, "mFrames" ).Count > 0; i++ )
                frames( 1, Point.Zero );
        }

        /// <summary>
        /// A tap as a finger makes it: held about 160 ms, then lifted.
        /// </summary>
        public void click( Point point )
        {
            frames( 10, point, true );
            frames( 1, point );
            wait();
        }

        public void click( AWidget widget )
        {
            click( widget.screenBound.Center );
        }

        /// <summary>
        /// Clicks the widget held in the owner's field.
        /// </summary>
        public void click( object owner, string field )
        {
            click( get<AWidget>( owner, field ) );
        }

        /// <summary>
        /// A tap on the board's cell, where its camera shows it on the screen.
        /// </summary>
        public void tap( AWorldMap board, Point cell )
        {
            var screen = board.camera.positionToScreen( board.camera.cellToPosition( cell ) );
            click( new Point( (int)screen.X, (int)screen.Y ) );
        }

        public void back()
        {
            frames( 1, Point.Zero, false, true );
            wait();
        }
    }
}
