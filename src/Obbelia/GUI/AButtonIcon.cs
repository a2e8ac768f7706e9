using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia.SystemProgram;

namespace Obbelia.GUI
{
    /// <summary>
    /// Round button: a button sprite with an icon on it. Sprite 0 draws nothing, so a button
    /// without background or without icon is possible; a checked button shows its check icon, or
    /// a tinted background when it has none.
    /// </summary>
    public class AButtonIcon : AControlButton
    {
        private const int cSize = 128;
        private const int cSizeIcon = 64;

        public AButtonIcon( uint spriteIcon ) :
            this( null, spriteIcon, 0, sprite.gui_button_icon, 0, 0 )
        {
        }

        public AButtonIcon( AWidget parent, uint spriteIcon ) :
            this( parent, spriteIcon, 0, sprite.gui_button_icon, 0, 0 )
        {
        }

        public AButtonIcon( AWidget parent, uint spriteIcon, uint spriteButton ) :
            this( parent, spriteIcon, 0, spriteButton, 0, 0 )
        {
        }

        public AButtonIcon( AWidget parent, uint spriteIcon, int left, int top ) :
            this( parent, spriteIcon, 0, sprite.gui_button_icon, left, top )
        {
        }

        public AButtonIcon( AWidget parent, uint spriteIcon, uint spriteButton, int left, int top ) :
            this( parent, spriteIcon, 0, spriteButton, left, top )
        {
        }

        public AButtonIcon( AWidget parent, uint spriteIcon, uint spriteIconCheck, uint spriteButton, int left, int top ) :
            base( parent, left, top, cSize, cSize )
        {
            mSpriteIcon = spriteIcon;
            mSpriteIconCheck = spriteIconCheck;
            mSpriteButton = spriteButton;
        }

        public void setSpriteIconID( uint spriteIcon )
        {
            mSpriteIcon = spriteIcon;
        }

        public void setSpriteIconCheckID( uint spriteIconCheck )
        {
            mSpriteIconCheck = spriteIconCheck;
        }

        /// <summary>
        /// Icon size relative to the button, on top of the button's scale.
        /// </summary>
        public float scaleIcon
        {
            get { return mScaleIcon; }
            set { mScaleIcon = value; }
        }

        /// <summary>
        /// Turn of the icon about its centre, in radians.
        /// </summary>
        public float rotationIcon
        {
            get { return mRotationIcon; }
            set { mRotationIcon = value; }
        }

        protected override void onRender( ASpriteBatch spriteBatch )
        {
            float a = alpha;
            float push = m_pushDown ? 1.1f : 1f;
            Color color = m_enabled ? Color.White : new Color( 128, 128, 128 );
            Vector2 center = screenCenter;

            uint icon = mSpriteIcon;
            bool tint = false;
            if( checkbox )
            {
                if( mSpriteIconCheck != 0 )
                    icon = mSpriteIconCheck;
                else
                    tint = true;
            }

            if( mSpriteButton != 0 )
            {
                Color colorButton = tint ? new Color( 255, 220, 120 ) : color;
                drawFit( spriteBatch, mSpriteButton, center, new Vector2( width, height ) * push, 0f, colorButton * a, 0.6f );
            }

            if( icon != 0 )
            {
                float s = cSizeIcon * scale * mScaleIcon * push;
                drawFit( spriteBatch, icon, center, new Vector2( s ), mRotationIcon, color * a, 0.5f );
            }
        }

        /// <summary>
        /// Draws the sprite centred at the point and stretched to the size, whatever its texture
        /// size.
        /// </summary>
        protected static void drawFit( ASpriteBatch spriteBatch, uint spriteID, Vector2 center, Vector2 size, float rotation, Color color, float depth )
        {
            Texture2D texture = spriteBatch.getSprite( spriteID );
            Vector2 textureSize = new Vector2( texture.Width, texture.Height );
            spriteBatch.Draw( texture, center, null, color, rotation, textureSize / 2f, size / textureSize, SpriteEffects.None, depth );
        }

        private uint mSpriteIcon;
        private uint mSpriteIconCheck;
        private readonly uint mSpriteButton;
        private float mScaleIcon = 1f;
        private float mRotationIcon;
    }
} // namespace GUI
