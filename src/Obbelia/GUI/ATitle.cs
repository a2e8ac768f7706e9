/*
 * Draws a window caption in one of two fixed sizes chosen by style. The ribbon sprite is stretched
 * over the bound, with the text centred on it over a dark shadow and shrunk to fit the content
 * box. Style none hides the widget and draws nothing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia.SystemProgram;

namespace Obbelia.GUI
{
    /// <summary>
    /// Window caption: a ribbon sprite with the text centred on it, shrunk to fit.
    /// </summary>
    public class ATitle : AWidget
    {
        public enum EStyleTytle
        {
            none,
            tytle_A,
            tytle_B
        }

        public ATitle( AWidget parent, EStyleTytle style ) :
            base( parent, 0, 0, 0, 0 )
        {
            mStyle = style;

            // The style fixes size and margins; tytle_B is the larger one and also uses the big
            // font.
            switch( style )
            {
                case EStyleTytle.tytle_A:
                    size = new Point( 320, 64 );
                    setMargin( 30, 30, 8, 8 );
                    break;

                case EStyleTytle.tytle_B:
                    size = new Point( 384, 80 );
                    setMargin( 36, 36, 10, 10 );
                    break;

                default:
                    // Hidden from construction, and onRender also returns early for this style.
                    visible = false;
                    break;
            }
        }

        public string text
        {
            get { return mText; }
            set { mText = value ?? string.Empty; }
        }

        /// <summary>
        /// True draws the title over the window's children, false under them.
        /// </summary>
        public bool frontLocation
        {
            get { return mFrontLocation; }
            set { mFrontLocation = value; }
        }

        protected override void onRender( ASpriteBatch spriteBatch )
        {
            if( mStyle == EStyleTytle.none )
                return;

            float a = alpha;
            // Both styles stretch the same ribbon sprite over the whole screen bound.
            spriteBatch.drawSprite( sprite.gui_window_panel_title_a, screenBound, Color.White * a, 0f, Vector2.Zero, 0.2f );

            SpriteFont font = mStyle == EStyleTytle.tytle_B ? AFonts.big : AFonts.normal;
            if( mText.Length == 0 || font == null )
                return;

            // The text is centred and shrunk until it fits the content box, never enlarged.
            Vector2 measure = font.MeasureString( mText );
            float s = 1f;
            // Example: a text 400 wide in a content box 260 wide and tall enough scales by 0.65.
            // The shadow uses the same scale and sits 2 pixels right and down.
            if( measure.X > 0 && measure.Y > 0 )
                s = MathHelper.Min( 1f, MathHelper.Min( contentWidth / measure.X, contentHeight / measure.Y ) );

            Vector2 center = screenCenter;
            spriteBatch.DrawString( font, mText, center + new Vector2( 2f ), Color.Black * ( 0.5f * a ), 0f, measure / 2f, s, SpriteEffects.None, 0.1f );
            spriteBatch.DrawString( font, mText, center, Color.White * a, 0f, measure / 2f, s, SpriteEffects.None, 0f );
        }

        private readonly EStyleTytle mStyle;
        private string mText = string.Empty;
        private bool mFrontLocation = true;
    }
} // namespace GUI
