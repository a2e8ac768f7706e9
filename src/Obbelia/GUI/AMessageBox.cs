using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace Obbelia.GUI
{
    /// <summary>
    /// Message shown over the other screens: a text and a row of buttons. YES and NO close the box
    /// and raise signal_yes or signal_no; CUSTOM shows the buttons given to append, whose owner
    /// closes the box. Back answers NO when there is a NO button, YES when YES is the only one,
    /// and otherwise just closes.
    /// </summary>
    public class AMessageBox : AScreen
    {
        [Flags]
        public enum EType
        {
            YES = 1,
            NO = 2,
            CUSTOM = 4
        }

        private const float cScaleButton = 0.75f;
        private const int cSpaceButton = 40;

        public event eventVoid signal_yes;
        public event eventVoid signal_no;

        public AMessageBox( string text, EType type )
        {
            setPopup( true );
            timeShowing = TimeSpan.FromMilliseconds( 200 );
            timeHiding = TimeSpan.FromMilliseconds( 200 );

            mType = type;
            mGUI = new APanel( 0, 0, APanel.EStylePanel.panel_D );

            mLabel = new ALabel( mGUI, text, null, Color.White, ALabel.enAlign.center, ALabel.enAlign.center );
            mLabel.scaleTextAuto = true;
            mGUI.addWidget( mLabel );

            if( ( type & EType.YES ) != 0 )
            {
                AButtonIcon button = new AButtonIcon( sprite.gui_icon_ok );
                button.signal_click += slot_yes;
                append( button );
            }

            if( ( type & EType.NO ) != 0 )
            {
                AButtonIcon button = new AButtonIcon( sprite.gui_icon_cancel );
                button.signal_click += slot_no;
                append( button );
            }
        }

        /// <summary>
        /// Adds a button to the row; the row stays centred.
        /// </summary>
        public void append( AControlButton button )
        {
            button.scale = cScaleButton;
            mButtons.Add( button );
            mGUI.addWidget( button );
            resize();
        }

        /// <summary>
        /// Shows the box over the screens of the program's screen manager.
        /// </summary>
        public void show()
        {
            show( AApp.instance.screenManager );
        }

        public void show( AScreenManager manager )
        {
            if( manager == null )
                return;

            mClosed = false;
            resize();
            manager.addScreen( this );
        }

        /// <summary>
        /// Centres the box on the screen: the text above, the buttons along the bottom.
        /// </summary>
        public void resize()
        {
            mGUI.left = ( ASpriteBatch.viewPort.X - mGUI.width ) / 2;
            mGUI.top = ( ASpriteBatch.viewPort.Y - mGUI.height ) / 2;

            int heightButtons = 0;
            int total = 0;
            foreach( AControlButton b in mButtons )
            {
                heightButtons = Math.Max( heightButtons, b.height );
                total += b.width;
            }
            total += Math.Max( 0, mButtons.Count - 1 ) * cSpaceButton;

            int x = ( mGUI.contentWidth - total ) / 2;
            int y = mGUI.contentHeight - heightButtons;
            foreach( AControlButton b in mButtons )
            {
                b.setPosition( x, y + ( heightButtons - b.height ) / 2 );
                x += b.width + cSpaceButton;
            }

            mLabel.setPosition( 0, 0, mGUI.contentWidth, y - 10 );
        }

        private void slot_yes()
        {
            if( close() && signal_yes != null )
                signal_yes();
        }

        private void slot_no()
        {
            if( close() && signal_no != null )
                signal_no();
        }

        /// <summary>
        /// Closes the box once; false when it is already closing.
        /// </summary>
        private bool close()
        {
            if( mClosed )
                return false;

            mClosed = true;
            exitScreen();
            return true;
        }

        public override void onResetGraphics()
        {
            resize();
        }

        protected override void onTransitionShow()
        {
            resize();
        }

        public override void onHandleInput( AInputDevice input )
        {
            if( mClosed )
                return;

            if( mGUI.onHandleInput( input ) )
                return;

            if( input.isMenuCancel() )
            {
                if( ( mType & EType.NO ) != 0 )
                    slot_no();
                else if( ( mType & EType.YES ) != 0 )
                    slot_yes();
                else
                    close();
            }
        }

        protected override void onUpdate( TimeSpan gameTime )
        {
            mGUI.onUpdate( gameTime );
        }

        public override void onDraw( ASpriteBatch spriteBatch )
        {
            float t = transition;

            // The screens under the box are darkened while it shows.
            spriteBatch.begin();
            spriteBatch.primitives.drawFadeScreen( 0.5f * t );
            spriteBatch.end();

            mGUI.alpha = t;
            mGUI.draw( spriteBatch );
        }

        private readonly EType mType;
        private readonly APanel mGUI;
        private readonly ALabel mLabel;
        private readonly List<AControlButton> mButtons = new List<AControlButton>();
        private bool mClosed;
    }
} // namespace GUI
