using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;

namespace Obbelia.GUI
{
    /// <summary>
    /// Popup menu of action buttons. Closed, it is one button; a tap on it opens the column of the
    /// actions whose visiblePopup is set under it, in the order added, and choosing an action or
    /// the button again closes it. The menu's size follows what shows.
    /// </summary>
    public class ADockMenu : AFrame
    {
        private const int cSpace = 5;
        private const int cSizeButton = 96;

        public delegate void eventClick( AActionMenu action );

        public ADockMenu( AFrame parent ) :
            base( parent, 0, 0, 0, 0 )
        {
            mButton = new AButtonIcon( this, sprite.gui_icon_popup_menu, sprite.gui_lootpanel );
            mButton.size = new Point( cSizeButton, cSizeButton );
            mButton.signal_click += slot_button;
            addWidget( mButton );
            layout();
        }

        public void addAction( AActionMenu action )
        {
            addWidget( action );
            action.signal_actionClick += slot_action;
            layout();
        }

        public AActionMenu addAction( string text, uint spriteIcon, eventClick onClick )
        {
            AActionMenu action = new AActionMenu( this, spriteIcon, 0 );
            action.text = text;
            if( onClick != null )
                action.signal_actionClick += onClick;

            addAction( action );
            return action;
        }

        public override void onUpdate( TimeSpan gameTime )
        {
            layout();
            base.onUpdate( gameTime );
        }

        private void slot_button()
        {
            mOpen = !mOpen;
            layout();
        }

        private void slot_action( AActionMenu action )
        {
            mOpen = false;
            layout();
        }

        /// <summary>
        /// The button on top; while open, the shown actions stacked under it, the others hidden.
        /// </summary>
        private void layout()
        {
            int y = mButton.height + cSpace;
            int w = mButton.width;
            foreach( AWidget widget in childs )
            {
                AActionMenu action = widget as AActionMenu;
                if( action == null )
                    continue;

                action.visible = mOpen && action.visiblePopup;
                if( !action.visible )
                    continue;

                action.setPosition( 0, y );
                y += action.height + cSpace;
                w = Math.Max( w, action.width );
            }

            size = new Point( w, y - cSpace );
        }

        private readonly AButtonIcon mButton;
        private bool mOpen;
    }
} // namespace GUI
