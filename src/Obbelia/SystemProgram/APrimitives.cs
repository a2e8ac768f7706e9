using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Obbelia.SystemProgram
{
	/// <summary>
	/// Rectangles and lines drawn through the sprite batch with a one-pixel white texture.
	/// </summary>
	public class APrimitives
	{
		private readonly ASpriteBatch mBatch;
		private readonly Texture2D mPixel;

		public APrimitives(ASpriteBatch batch)
		{
			mBatch = batch;
			mPixel = new Texture2D(batch.GraphicsDevice, 1, 1);
			mPixel.SetData(new[] { Color.White });
		}

		public void drawRectangle(Rectangle rect, Color color)
		{
			mBatch.Draw(mPixel, rect, null, color, 0, Vector2.Zero, SpriteEffects.None, 1.0f);
		}

		/// <summary>
		/// Darkens the whole screen; 1 is fully black.
		/// </summary>
		public void drawFadeScreen(float alpha)
		{
			drawRectangle(new Rectangle(0, 0, ASpriteBatch.viewPort.X, ASpriteBatch.viewPort.Y), Color.Black * alpha);
		}

		/// <summary>
		/// A line of the given thickness with a half-transparent edge on each side.
		/// </summary>
		public void drawLineBlurred(Vector2 a, Vector2 b, float thickness, Color color)
		{
			drawLine(a, b, thickness * 2, color * 0.5f);
			drawLine(a, b, thickness, color);
		}

		private void drawLine(Vector2 a, Vector2 b, float thickness, Color color)
		{
			Vector2 d = b - a;
			float angle = (float)Math.Atan2(d.Y, d.X);
			mBatch.Draw(mPixel, a, null, color, angle, new Vector2(0, 0.5f), new Vector2(d.Length(), thickness), SpriteEffects.None, 0);
		}
	}
}
