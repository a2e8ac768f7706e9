/*
 * Draws a button as one sprite stretched over the button's size and centred on it. While pressed
 * it is drawn 5% larger, when disabled it is tinted grey, and the control's alpha fades it.
 */
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;

namespace Obbelia.GUI
{
    /// <summary>
    /// Button drawn as one image stretched to its size.
    /// </summary>
    public class AButtonImage : AControlButton
    {
        public AButtonImage( AFrame parent, uint spriteID, Point size ) :
            base( parent, 0, 0, size.X, size.Y )
        {
            mSpriteID = spriteID;
        }

        protected override void onRender( ASpriteBatch spriteBatch )
        {
            float push = m_pushDown ? 1.05f : 1f;
            Color color = m_enabled ? Color.White : new Color( 128, 128, 128 );
            Vector2 center = screenCenter;
            // Example: a pressed 200 by 80 button draws at 210 by 84, still centred on the same
            // point.
            int w = (int)( width * push );
            int h = (int)( height * push );

            spriteBatch.drawSprite( mSpriteID, new Rectangle( (int)center.X - w / 2, (int)center.Y - h / 2, w, h ), color * alpha, 0f, Vector2.Zero, 0.6f );
        }

        private readonly uint mSpriteID;
    }
} // namespace GUI
