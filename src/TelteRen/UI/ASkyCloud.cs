/*
 * A cloud sprite that drifts left across the screen at a random speed. Once it has gone off the
 * left edge, it is moved back past the right edge. The texture size is read every frame and sets
 * both the draw origin and the respawn bounds.
 */
using Obbelia.GraphicsElement;
using Obbelia.Helper;
using Obbelia.SystemProgram;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace TelteRen.UI
{
	public class ASkyCloud
	{
		public ASkyCloud(uint spriteID)
		{
			mSpriteID = spriteID;

			//Первоначальное положение.
			AHelper helper = ASingleton<AHelper>.instance;
			mPosition = new Vector2(helper.random.Next(0, ASpriteBatch.viewPort.X), helper.random.Next(0, ASpriteBatch.viewPort.Y));
			// The x speed is negative: the cloud moves ASpriteBatch.size pixels every 2000 to 3999
			// ms.
			mDirect = new Vector2(-(float)ASpriteBatch.size / helper.random.Next(mMinSpeed, mMaxSpeed), 0);
		}
		public void render(ASpriteBatch spriteBatch, float depth)
		{
			Texture2D _tex = spriteBatch.getSprite(mSpriteID);
			mSize.X = _tex.Width;
			mSize.Y = _tex.Height;
			mPosition += mDirect * (float)spriteBatch.gameTime.TotalMilliseconds;

			//Проверяем, вышло ли облако за границы.
			if (mPosition.X < -mSize.X * ASpriteBatch.scale)
			{
				AHelper helper = ASingleton<AHelper>.instance;
				// The respawn x is the viewport width plus half the scaled width. The y is random,
				// from 0 up to the viewport height minus the unscaled texture height.
				mPosition = new Vector2(ASpriteBatch.viewPort.X + (int)(mSize.X * ASpriteBatch.scale) / 2, helper.random.Next(0, ASpriteBatch.viewPort.Y - (int)mSize.Y));
				mDirect = new Vector2(-(float)ASpriteBatch.size / helper.random.Next(mMinSpeed, mMaxSpeed), 0);
			}
			//Рисуем облако.
			spriteBatch.Draw(_tex, mPosition, null, Color.White, 0, mSize / 2, ASpriteBatch.scale, SpriteEffects.None, depth);
		}

		private const int mMinSpeed = 2000;
		private const int mMaxSpeed = 4000;

		private readonly uint mSpriteID;
		private Vector2 mPosition = Vector2.Zero;
		private Vector2 mDirect = Vector2.Zero;
		private Vector2 mSize = Vector2.Zero;
	}
}
