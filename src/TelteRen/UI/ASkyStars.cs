/*
 * Animates one star sprite that flies in a straight line across the viewport and, once it is
 * wholly past the far edge, respawns on a new random path. makeDirect picks the velocity, start
 * point and rotation. render moves the star each frame by elapsed milliseconds, checks whether it
 * has left the view, and only then draws it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia;
using Obbelia.Helper;
using Obbelia.SystemProgram;
using System;
namespace TelteRen.UI
{
	public class ASkyStars
	{
		private const int mMinSpeed = 200;
		private const int mMaxSpeed = 500;
		private readonly uint mSpriteID;
		/// <summary>
		/// Diagonal of the sprite size, used as an off-screen margin so the star starts and ends
		/// wholly outside the view.
		/// </summary>
		private readonly float mLength;
		private readonly Vector2 mSize = Vector2.Zero;
		private float mAngle;
		private Vector2 mPosition = Vector2.Zero;
		private Vector2 mDirect = Vector2.Zero;
		public ASkyStars(uint spriteID, int width, int height)
		{
			this.mSpriteID = spriteID;
			this.mSize = new Vector2(width, height);
			this.mLength = this.mSize.Length();
			this.makeDirect();
		}
		public void render(ASpriteBatch spriteBatch, float depth)
		{
			// Both axes drew zero speed, so the star would never move; pick again and skip drawing
			// this frame.
			if (this.mDirect.isZero())
			{
				this.makeDirect();
				return;
			}
			this.mPosition += this.mDirect * (float)spriteBatch.gameTime.TotalMilliseconds;
			// Exit is tested only on the side the star travels toward, because the opposite side
			// is where it spawned.
			if (this.mDirect.X > 0f && this.mPosition.X > ASpriteBatch.viewPort.X + this.mLength)
			{
				this.makeDirect();
				return;
			}
			if (this.mDirect.X < 0f && this.mPosition.X < -this.mLength)
			{
				this.makeDirect();
				return;
			}
			if (this.mDirect.Y > 0f && this.mPosition.Y > ASpriteBatch.viewPort.Y + this.mLength)
			{
				this.makeDirect();
				return;
			}
			if (this.mDirect.Y < 0f && this.mPosition.Y < -this.mLength)
			{
				this.makeDirect();
				return;
			}
			spriteBatch.Draw(spriteBatch.getSprite(this.mSpriteID), this.mPosition, default(Rectangle?), Color.White, this.mAngle, this.mSize / 2f, ASpriteBatch.scale, SpriteEffects.None, depth);
		}
		private void makeDirect()
		{
			AHelper instance = ASingleton<AHelper>.instance;
			float x = this.mLength * -2f;
			float y = this.mLength * -2f;
			float directX = 0f;
			float directY = 0f;
			// Each axis independently draws 0 (still), 1 (positive) or 2 (negative). Speed is size
			// divided by a value from 200 to 499, so with size 600 and a draw of 300 the axis
			// moves 2 units per millisecond.
			switch (instance.random.Next(0, 3))
			{
			case 0:
				directX = 0f;
				break;
			case 1:
				directX = (float)ASpriteBatch.size / instance.random.Next(mMinSpeed, mMaxSpeed);
				break;
			case 2:
				directX = -(float)ASpriteBatch.size / instance.random.Next(mMinSpeed, mMaxSpeed);
				break;
			}
			switch (instance.random.Next(0, 3))
			{
			case 0:
				directY = 0f;
				break;
			case 1:
				directY = (float)ASpriteBatch.size / instance.random.Next(mMinSpeed, mMaxSpeed);
				break;
			case 2:
				directY = -(float)ASpriteBatch.size / instance.random.Next(mMinSpeed, mMaxSpeed);
				break;
			}
			// Start just beyond the edge opposite the travel direction; an axis at rest gets a
			// random spot inside the view instead.
			if (directX > 0f)
			{
				x = -this.mLength;
			}
			if (directX < 0f)
			{
				x = ASpriteBatch.viewPort.X + this.mLength;
			}
			if (directX == 0f)
			{
				x = instance.random.Next(0, ASpriteBatch.viewPort.X);
			}
			if (directY > 0f)
			{
				y = -this.mLength;
			}
			if (directY < 0f)
			{
				y = ASpriteBatch.viewPort.Y + this.mLength;
			}
			if (directY == 0f)
			{
				y = instance.random.Next(0, ASpriteBatch.viewPort.Y);
			}
			this.mDirect = new Vector2(directX, directY);
			this.mPosition = new Vector2(x, y);
			// Rotates the sprite to face its velocity.
			this.mAngle = (float)Math.Atan2(directY, directX);
		}
	}
}
