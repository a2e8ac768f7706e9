using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia.SystemProgram;

namespace Obbelia.GUI
{
    /// <summary>
    /// Screen background: one sprite tiled over the whole view, drifting down and right at speed
    /// pixels a second (at the 480 px wide art scale).
    /// </summary>
    public class ABackgroundSprite
    {
        public ABackgroundSprite( uint spriteID, float speed, Color color )
        {
            mSpriteID = spriteID;
            mSpeed = speed;
            mColor = color;
        }

        public Color color
        {
            get { return mColor; }
            set { mColor = value; }
        }

        /// <summary>
        /// Draws into a sprite batch already begun.
        /// </summary>
        public void render( ASpriteBatch spriteBatch, float depth )
        {
            Texture2D texture = spriteBatch.getSprite( mSpriteID );
            float scale = ASpriteBatch.scale;
            float tileWidth = texture.Width * scale;
            float tileHeight = texture.Height * scale;
            if( tileWidth < 1 || tileHeight < 1 )
                return;

            mOffset += mSpeed * scale * (float)spriteBatch.gameTime.TotalSeconds;
            mOffset %= tileWidth * tileHeight;

            // The offset wraps within one tile, so tiling from one tile before the edge leaves no
            // gap.
            float ox = mOffset % tileWidth - tileWidth;
            float oy = mOffset % tileHeight - tileHeight;
            int w = ASpriteBatch.viewPort.X;
            int h = ASpriteBatch.viewPort.Y;
            for( float y = oy; y < h; y += tileHeight )
            {
                for( float x = ox; x < w; x += tileWidth )
                    spriteBatch.Draw( texture, new Vector2( x, y ), null, mColor, 0f, Vector2.Zero, scale, SpriteEffects.None, depth );
            }
        }

        private readonly uint mSpriteID;
        private readonly float mSpeed;
        private Color mColor;
        private float mOffset;
    }
} // namespace GUI
