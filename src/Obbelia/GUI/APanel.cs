using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace Obbelia.GUI
{
    /// <summary>
    /// Frame with a window background; the style gives its sprite, size and margins. The
    /// background is drawn under the children, and touches on it go no further.
    /// </summary>
    public class APanel : AFrame
    {
        public enum EStylePanel
        {
            panel_A,
            panel_B,
            panel_C,
            panel_D,
            panel_E
        }

        public APanel( int left, int top, EStylePanel style ) :
            base( left, top, 0, 0 )
        {

            // Sizes are for the 480 px wide screen the art is drawn for.
            switch( style )
            {
                case EStylePanel.panel_A: // большие диалоги: опции, магазин, выбор уровня
                    init( sprite.gui_window_panel_a, 460, 660, 20, 20, 40, 40 );
                    break;

                case EStylePanel.panel_B: // меню и итог уровня
                    init( sprite.gui_window_panel_b, 400, 360, 20, 20, 20, 20 );
                    break;

                case EStylePanel.panel_C: // онлайн-уровни
                    init( sprite.gui_window_panel_c, 460, 640, 20, 20, 40, 40 );
                    break;

                case EStylePanel.panel_D: // пауза и сообщения
                    init( sprite.gui_window_panel_d, 460, 300, 20, 20, 30, 30 );
                    break;

                default: // panel_E: полоса запасов магазина
                    init( sprite.gui_window_panel_e, 440, 190, 5, 5, 5, 5 );
                    break;
            }
        }

        private void init( uint spriteID, int w, int h, int mLeft, int mRight, int mTop, int mBottom )
        {
            mSpriteID = spriteID;
            size = new Point( w, h );
            setMargin( mLeft, mRight, mTop, mBottom );
        }

        protected override void onDrawBefore( ASpriteBatch spriteBatch )
        {
            spriteBatch.begin();
            spriteBatch.drawSprite( mSpriteID, screenBound, Color.White * alpha, 0f, Vector2.Zero, 1f );
            spriteBatch.end();

            base.onDrawBefore( spriteBatch );
        }

        public override bool onHandleInput( AInputDevice input )
        {
            if( !visible )
                return false;

            if( base.onHandleInput( input ) )
                return true;

            // Touches on the window itself do not reach what lies under it.
            return input.containsRectangle( screenBound ) >= 0;
        }

        private uint mSpriteID;
    }
} // namespace GUI
