/*
 * Draws a 320 by 80 checkbox. A 64-pixel mark, scaled by the control's scale, sits at the left end
 * and shows the checked or empty sprite. The text is left-aligned 16 pixels after the mark and
 * shrunk to fit the rest of the width. A click toggles the inherited checkbox flag, which is the
 * state onRender reads.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia.SystemProgram;

namespace Obbelia.GUI
{
    /// <summary>
    /// Check mark with a text beside it; a click flips the checked state.
    /// </summary>
    public class ACheckbox : AControlButton
    {
        private const int cWidth = 320;
        private const int cHeight = 80;
        private const int cSizeMark = 64;

        public ACheckbox( AFrame parent, string text, int left, int top ) :
            base( parent, left, top, cWidth, cHeight )
        {
            mText = text ?? string.Empty;
        }

        public string text
        {
            get { return mText; }
            set { mText = value ?? string.Empty; }
        }

        protected override void onClick()
        {
            // Flipping the flag is all a click does; the next frame picks the other mark sprite
            // from it.
            checkbox = !checkbox;
        }

        protected override void onRender( ASpriteBatch spriteBatch )
        {
            float a = alpha;
            // Pressing grows only the mark, by 10%, around its fixed centre; the text keeps its
            // size.
            float push = m_pushDown ? 1.1f : 1f;
            Color color = m_enabled ? Color.White : new Color( 128, 128, 128 );

            // The mark sits at the left end, the text after it.
            int mark = (int)( cSizeMark * scale * push );
            Vector2 centerMark = new Vector2( screenLeft + cSizeMark * scale / 2f, screenTop + height / 2f );
            uint spriteMark = checkbox ? sprite.gui_element_checkmark_cheked : sprite.gui_element_checkmark_empty;
            spriteBatch.drawSprite( spriteMark, new Rectangle( (int)centerMark.X - mark / 2, (int)centerMark.Y - mark / 2, mark, mark ), color * a, 0f, Vector2.Zero, 0.5f );

            SpriteFont font = AFonts.normal;
            if( font == null || mText.Length == 0 )
                return;

            Vector2 measure = font.MeasureString( mText );
            // The text gets the width left after the mark and a 16-pixel gap; at scale 1 that is
            // 320 - 64 - 16 = 240.
            float textWidth = width - cSizeMark * scale - 16;
            // Example: a text measuring 480 by 40 in that 240 wide, 80 high space scales by min(1,
            // 0.5, 2) = 0.5. The fit uses the full height, not a margin box.
            float s = MathHelper.Min( 1f, MathHelper.Min( textWidth / measure.X, height / measure.Y ) );
            Vector2 pos = new Vector2( screenLeft + cSizeMark * scale + 16, screenTop + height / 2f );
            Vector2 origin = new Vector2( 0, measure.Y / 2f );
            spriteBatch.DrawString( font, mText, pos + new Vector2( 2f ), Color.Black * ( 0.5f * a ), 0f, origin, s, SpriteEffects.None, 0.1f );
            spriteBatch.DrawString( font, mText, pos, color * a, 0f, origin, s, SpriteEffects.None, 0f );
        }

        private string mText;
    }
} // namespace GUI
