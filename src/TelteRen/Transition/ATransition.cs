using System;
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace TelteRen.Transition
{
    /// <summary>
    /// Frame screen that covers the switch to another screen: shown with addScreenFrame, it starts
    /// at the last touch point (or the screen centre), adds its screen under itself through
    /// addScreen once it covers the view, and closes when done. It takes the input while shown.
    /// </summary>
    public class ATransition : AScreen
    {
        public ATransition( AScreen screen )
        {
            mScreen = screen;
            // The subclass runs its own show and hide, so the screen states pass at once.
            timeShowing = TimeSpan.Zero;
            timeHiding = TimeSpan.Zero;
        }

        protected override void onAdd()
        {
            mAddScreen = false;
        }

        protected override void onTransitionShow()
        {
            onStart( touchPoint() );
        }

        /// <summary>
        /// Called when the transition starts showing, with the point it starts from.
        /// </summary>
        protected virtual void onStart( Vector2 touch )
        {
        }

        /// <summary>
        /// Called when sprites are unloaded; a transition keeps what it draws.
        /// </summary>
        public virtual void spriteUnload( int hContent )
        {
        }

        /// <summary>
        /// Adds the target screen to the manager; later calls in the same run do nothing.
        /// </summary>
        protected void addScreen()
        {
            if( mAddScreen || screenManager == null )
                return;

            mAddScreen = true;
            screenManager.addScreen( mScreen );
        }

        /// <summary>
        /// True once the target screen is added and has begun to show.
        /// </summary>
        protected bool isLoadContent()
        {
            return mAddScreen && mScreen.isVisible();
        }

        /// <summary>
        /// Ends the transition; the manager then removes the frame.
        /// </summary>
        protected void close()
        {
            exitScreen();
        }

        protected void spriteLoadForced( uint id )
        {
            if( screenManager != null )
                screenManager.spriteLoadForced( id );
        }

        /// <summary>
        /// Touches during the transition go nowhere.
        /// </summary>
        public override void onHandleInput( AInputDevice input )
        {
        }

        public override void onDraw( ASpriteBatch spriteBatch )
        {
            draw( spriteBatch );
        }

        public virtual void draw( ASpriteBatch spriteBatch )
        {
        }

        private Vector2 touchPoint()
        {
            Point view = ASpriteBatch.viewPort;
            if( screenManager != null )
            {
                Point pt = screenManager.input.touch( 0 );
                if( new Rectangle( 0, 0, view.X, view.Y ).Contains( pt ) )
                    return new Vector2( pt.X, pt.Y );
            }

            return new Vector2( view.X / 2f, view.Y / 2f );
        }

        private readonly AScreen mScreen;
        private bool mAddScreen;
    }
}
