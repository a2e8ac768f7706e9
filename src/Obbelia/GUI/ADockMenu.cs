using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;

namespace Obbelia.GUI
{
    /// <summary>
    /// Column of action buttons: the actions whose visiblePopup is set stand one under another
    /// in the order added; the menu's size follows them.
    /// </summary>
    public class ADockMenu : AFrame
    {
        private const int cSpace = 5;

        public delegate void eventClick( AActionMenu action );

        public ADockMenu( AFrame parent ) :
            base( parent, 0, 0, 0, 0 )
        {
        }

        public void addAction( AActionMenu action )
        {
            addWidget( action );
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

        /// <summary>
        /// Stacks the shown actions from the top and hides the others.
        /// </summary>
        private void layout()
        {
            int y = 0;
            int w = 0;
            foreach( AWidget widget in childs )
            {
                AActionMenu action = widget as AActionMenu;
                if( action == null )
                    continue;

                action.visible = action.visiblePopup;
                if( !action.visible )
                    continue;

                action.setPosition( 0, y );
                y += action.height + cSpace;
                w = Math.Max( w, action.width );
            }

            size = new Point( w, Math.Max( 0, y - cSpace ) );
        }
    }
} // namespace GUI
