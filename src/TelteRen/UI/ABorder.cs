/*
 * Draws a strip tiled from one atlas sprite that scrolls sideways along the top and/or bottom edge
 * of the screen. The scroll offset is kept between frames in mPosition and moves forward by the
 * frame time on each render call. resize must run first, because until then mSpeed is zero and the
 * strip does not move.
 */
using Obbelia.SystemProgram;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TelteRen.UI
{
	/// <summary>
	/// Отображение сверху экрана полоски.
	/// </summary>
	public class ABorder
	{
		public ABorder(bool visibleTop, bool visibleBottom)
		{
			mVisibleTop = visibleTop;
			mVisibleBottom = visibleBottom;
		}
		/// <summary>
		/// Базовые члены доступа.
		/// </summary>
		public Color color		{ get { return mColor; } set { mColor = value; } }

		public void resize()
		{
			// Speed is in pixels per millisecond, so the strip travels one viewport width (times
			// scale) every cSpeed = 5000 ms.
			mSpeed = (ASpriteBatch.viewPort.X * ASpriteBatch.scale) / cSpeed; //Высчитываем скорость, с которой двигается полоска.
		}
		public void render(ASpriteBatch spriteBatch, float depth)
		{
			//Расчитываем габариты.
			float scale = 2 * ASpriteBatch.scale;
			float width = cWidth * scale;
			//Расчитываем векторное положение.
			mPosition += mSpeed * (float)spriteBatch.gameTime.TotalMilliseconds;
			// Stepping back one tile width keeps the first tile starting at or left of x = 0. With
			// scale 1 a tile is 1024 wide, so an offset of 10 becomes -1014.
			if (mPosition > 0) mPosition -= width;

			int w = ASpriteBatch.viewPort.X;
			int h = ASpriteBatch.viewPort.Y;

			for (float i = mPosition; i < w; i += width)
			{
				if (mVisibleTop == true)
				{
					spriteBatch.Draw(spriteBatch.getSprite((uint)AAtlasID.logo_scaleup), new Vector2(i, 0), cRectTop, mColor,
						0, Vector2.Zero, scale, SpriteEffects.None, depth);
				}
				if (mVisibleBottom == true)
				{
					// Mirroring x makes the bottom row scroll in the opposite direction to the top
					// row.
					float _x = w - i - width;
					float _y = h - (cHeight * scale);
					spriteBatch.Draw(spriteBatch.getSprite((uint)AAtlasID.logo_scaleup), new Vector2(_x, _y), cRectBottom, mColor,
						0, Vector2.Zero, scale, SpriteEffects.None, depth);
				}
			}
		}

        /// <summary>
        /// Члены класса.
        /// </summary>
        private Color mColor = Color.White;
		private bool mVisibleTop;
		private bool mVisibleBottom;
		private float mPosition;
		private float mSpeed;
		private const int cWidth = 512;
		private const int cHeight = 32;
		private const int cSpeed = 5000;
		/// <summary>
		/// Члены класса.
		/// </summary>
		private static readonly Rectangle cRectTop = new Rectangle(0, 0, cWidth, cHeight);
		/// <summary>
		/// The top and bottom rows come from two stacked 512x32 bands of the same sprite.
		/// </summary>
		private static readonly Rectangle cRectBottom = new Rectangle(0, cHeight, cWidth, cHeight);
	}
}
