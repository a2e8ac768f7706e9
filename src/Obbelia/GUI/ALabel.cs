/*
 * Draws a string inside the label's content box, placed by separate horizontal and vertical
 * alignments and optionally shrunk to fit. When a shadow is set, a shadow copy is drawn first at a
 * fixed offset. The label is built at zero position and size, so the alignment works from whatever
 * box it is given later.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia.SystemProgram;

namespace Obbelia.GUI
{
    /// <summary>
    /// Text placed in the label's box by a horizontal and a vertical alignment, with an optional
    /// shadow; scaleTextAuto shrinks it to fit the box.
    /// </summary>
    public class ALabel : AWidget
    {
        /// <summary>
        /// Horizontal alignment only tests center and right, and vertical only center and bottom.
        /// Any other value, including one meant for the other axis, leaves the text at the left or
        /// top edge.
        /// </summary>
        public enum enAlign
        {
            left,
            center,
            right,
            top,
            bottom
        }

        public ALabel( AFrame parent, string text, SpriteFont font, Color color, enAlign alignHorizontal, enAlign alignVertical ) :
            base( parent, 0, 0, 0, 0 )
        {
            mText = text ?? string.Empty;
            mFont = font;
            mColor = color;
            mAlignHorizontal = alignHorizontal;
            mAlignVertical = alignVertical;
        }

        public string text
        {
            get { return mText; }
            set { mText = value ?? string.Empty; }
        }

        /// <summary>
        /// Shrinks the text, never enlarges it, until it fits the label's box.
        /// </summary>
        public bool scaleTextAuto
        {
            get { return mScaleTextAuto; }
            set { mScaleTextAuto = value; }
        }

        public void setColor( Color color )
        {
            mColor = color;
        }

        /// <summary>
        /// Shadow drawn offset pixels right and down of the text.
        /// </summary>
        public void setShadow( Color color, int offset )
        {
            mShadow = true;
            mShadowColor = color;
            mShadowOffset = offset;
        }

        protected override void onRender( ASpriteBatch spriteBatch )
        {
            // A null font given to the constructor falls back to AFonts.normal at every draw. With
            // neither font, or with an empty text, nothing is drawn.
            SpriteFont font = mFont ?? AFonts.normal;
            if( font == null || mText.Length == 0 )
                return;

            float a = alpha;
            Vector2 measure = font.MeasureString( mText );
            float s = 1f;
            // Zero measurements skip the fit, so it never divides by zero.
            if( mScaleTextAuto && measure.X > 0 && measure.Y > 0 )
                s = MathHelper.Min( 1f, MathHelper.Min( contentWidth / measure.X, contentHeight / measure.Y ) );

            Vector2 textSize = measure * s;
            float x = screenLeft + contentLeft;
            float y = screenTop + contentTop;
            // Example: a 200-wide content box and a text 120 wide at scale 1 moves x by 40 for
            // center and by 80 for right. With scaleTextAuto off, a text wider than the box gets a
            // negative shift and reaches past the left edge.
            if( mAlignHorizontal == enAlign.center )
                x += ( contentWidth - textSize.X ) / 2f;
            else if( mAlignHorizontal == enAlign.right )
                x += contentWidth - textSize.X;

            if( mAlignVertical == enAlign.center )
                y += ( contentHeight - textSize.Y ) / 2f;
            else if( mAlignVertical == enAlign.bottom )
                y += contentHeight - textSize.Y;

            Vector2 pos = new Vector2( x, y );
            // The shadow uses the same scale and alpha as the text, with layer depth 0.1 against
            // the text's 0.
            if( mShadow )
                spriteBatch.DrawString( font, mText, pos + new Vector2( mShadowOffset ), mShadowColor * a, 0f, Vector2.Zero, s, SpriteEffects.None, 0.1f );

            spriteBatch.DrawString( font, mText, pos, mColor * a, 0f, Vector2.Zero, s, SpriteEffects.None, 0f );
        }

        private string mText;
        private readonly SpriteFont mFont;
        private Color mColor;
        private readonly enAlign mAlignHorizontal;
        private readonly enAlign mAlignVertical;
        private bool mScaleTextAuto;
        private bool mShadow;
        private Color mShadowColor;
        private int mShadowOffset;
    }
} // namespace GUI
