/*
 * A decorative sprite that falls straight down the screen. Once it leaves the bottom, it respawns
 * above the top with a new random speed, size, rotation and opacity. All random values come from
 * the shared AHelper instance.
 */
using Obbelia.GraphicsElement;
using Obbelia.Helper;
using Obbelia.SystemProgram;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace TelteRen.UI
{
	public class ASkyCandy
	{
		public ASkyCandy(uint spriteID)
		{
			mSpriteID = spriteID;

			make();

			//Первоначальное положение.
			AHelper helper = ASingleton<AHelper>.instance;
			// This replaces the above-screen start set by make, so the first candies are spread
			// over the whole screen.
			mPosition = new Vector2(helper.random.Next(0, ASpriteBatch.viewPort.X), helper.random.Next(0, ASpriteBatch.viewPort.Y));
		}
		public void render(ASpriteBatch spriteBatch, float depth)
		{
			mPosition += mDirect * (float)spriteBatch.gameTime.TotalMilliseconds;

			//Проверяем, чтобы на экран такого положения у конфеты не было.
			if (mPosition.Y > ASpriteBatch.viewPort.Y + cSize) make();
			spriteBatch.drawSprite(mSpriteID, mPosition, mColor, mRotation, mScale, depth);
		}
		public Rectangle boundRect
		{
			get
			{
				int sizeBound = (int)(64 * mScale);
				// A square with sides of 128 times scale, centred on the position. At scale 1.5
				// the square is 192 pixels wide.
				return new Rectangle((int)mPosition.X - sizeBound, (int)mPosition.Y - sizeBound, sizeBound * 2, sizeBound * 2);
			}
		}

		public void make()
		{
			AHelper helper = ASingleton<AHelper>.instance;
			mPosition = new Vector2(helper.random.Next(0, ASpriteBatch.viewPort.X), -cSize);
			// Speed is ASpriteBatch.size divided by 500 to 999 ms, so the fastest candies fall
			// about twice as fast as the slowest.
			mDirect = new Vector2(0, (float)ASpriteBatch.size / helper.random.Next(mMinSpeed, mMaxSpeed));
			//Параметры по масштабу.
			mScale = (mMinScale + (mMaxScale - mMinScale) * (float)helper.random.NextDouble()) * ASpriteBatch.scale;
			//Параметры по повороту.
			mRotation = (float)(System.Math.PI * helper.random.NextDouble());
			//Параметры по цвету.
			mColor  = Color.White * MathHelper.Clamp((float)helper.random.NextDouble(), 0.3f, 1);
		}
        public Vector2 position { get { return mPosition; } }

		private const int cSize		= 128;
		private const int mMinSpeed	= 500;
		private const int mMaxSpeed	= 1000;
		private const float mMinScale = 0.5f;
		private const float mMaxScale = 2f;

		private readonly uint mSpriteID;
		private Vector2 mPosition = Vector2.Zero;
		private Vector2 mDirect = Vector2.Zero;
		private float mScale = 1;
		private Color mColor = Color.White;
		private float mRotation;
	}
}
