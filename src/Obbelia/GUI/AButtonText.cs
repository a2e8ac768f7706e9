/*
 * Draws a fixed 320 by 96 text button. The button sprite is centred and grown 5% while pressed,
 * then the text is centred over it with a dark offset shadow. The text is scaled down to fit the
 * content box left inside the margins.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia.SystemProgram;

namespace Obbelia.GUI
{
    /// <summary>
    /// Wide button with a text on it, shrunk to fit the button.
    /// </summary>
    public class AButtonText : AControlButton
    {
        private const int cWidth = 320;
        private const int cHeight = 96;

        public AButtonText( AFrame parent, string text, int left, int top ) :
            base( parent, left, top, cWidth, cHeight )
        {
            mText = text ?? string.Empty;
            // The margins shrink contentWidth and contentHeight, which form the box the text is
            // fitted into in onRender.
            setMargin( 24, 24, 12, 12 );
        }

        public string text
        {
            get { return mText; }
            set { mText = value ?? string.Empty; }
        }

        protected override void onRender( ASpriteBatch spriteBatch )
        {
            float a = alpha;
            float push = m_pushDown ? 1.05f : 1f;
            Color color = m_enabled ? Color.White : new Color( 128, 128, 128 );
            Vector2 center = screenCenter;

            Vector2 sizeButton = new Vector2( width, height ) * push;
            // A button whose inherited checkbox flag is set is tinted gold instead of white or
            // grey, so a checked state shows on this button too.
            spriteBatch.drawSprite( sprite.gui_button_text,
                                    new Rectangle( (int)( center.X - sizeButton.X / 2 ), (int)( center.Y - sizeButton.Y / 2 ), (int)sizeButton.X, (int)sizeButton.Y ),
                                    ( checkbox ? new Color( 255, 220, 120 ) : color ) * a, 0f, Vector2.Zero, 0.6f );

            SpriteFont font = AFonts.normal;
            if( font == null || mText.Length == 0 )
                return;

            Vector2 measure = font.MeasureString( mText );
            // Example: a text measuring 544 by 40 in a 272 by 72 content box gives min(1, 0.5,
            // 1.8) = 0.5, or 0.525 while pressed. Short texts keep scale 1 and are never enlarged.
            float s = MathHelper.Min( 1f, MathHelper.Min( contentWidth / measure.X, contentHeight / measure.Y ) ) * push;
            spriteBatch.DrawString( font, mText, center + new Vector2( 2f ), Color.Black * ( 0.5f * a ), 0f, measure / 2f, s, SpriteEffects.None, 0.1f );
            spriteBatch.DrawString( font, mText, center, color * a, 0f, measure / 2f, s, SpriteEffects.None, 0f );
        }

        private string mText;
    }
} // namespace GUI
