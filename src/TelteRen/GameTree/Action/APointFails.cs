/*
 * Draws a fail marker on one cell. show starts a grow-in lasting a random 500 to 1999 ms. render
 * advances the animation, swaps between two sprites every 200 ms while fully shown, and flags the
 * marker deleted once hidden so its owner can recycle it.
 */
using System;
using Microsoft.Xna.Framework;
using TelteRen.GameTree.Maps;
using Obbelia;
using Obbelia.Collections;
using Obbelia.GraphicsElement;
using Obbelia.Helper;
using Obbelia.SystemProgram;

namespace TelteRen.GameTree.Action
{
	/// <summary>
	/// точка для отображения поля запрещенного
	/// </summary>
	public class APointFails : AElementConstLength
	{
		#region Fields

		bool mDeleted;
		readonly AAnimationShowTween mAnim = new AAnimationShowTween(500, tweener.elastic.easeInOut);
		TimeSpan mTimeDead = TimeSpan.Zero;
		bool mDead;
		const int cSpeedDead = 200;

		Point mPositionCell = Point.Zero;

		#endregion

		#region Properties

		public bool isDeleted()
		{
			return mDeleted;
		}

		public Point positionCell
		{
			get
			{
				return mPositionCell;
			}
		}

		#endregion

		#region Methods

		const int cSpeedMin = 500;
		const int cSpeedMax = 2000;

		public void show(Point positionCell)
		{
			mPositionCell = positionCell;
			AHelper h = ASingleton<AHelper>.instance;
			mAnim.show(h.random.Next(cSpeedMin, cSpeedMax));
			mDead = false;
			mDeleted = false;
		}

		public void hide()
		{
			mAnim.hide();
			// Clearing mDead makes the hiding marker use cellDead_1.
			mDead = false;
		}

		public bool isShow()
		{
			return mAnim.isShow();
		}

		public void render(ASpriteBatch spriteBatch, AViewCamera camera, float depth)
		{
			if (mDeleted)
				return;

			mAnim.update(spriteBatch.gameTime);
			// Once deleted, later renders return at once until show is called again.
			if (mAnim.isHide())
				mDeleted = true;
			else if (mAnim.isShow())
			{
				mTimeDead += spriteBatch.gameTime;
				if (mTimeDead.TotalMilliseconds > cSpeedDead)
				{
					mDead = !mDead;
					mTimeDead = TimeSpan.Zero;
				}
			}
			float anim = (float)mAnim;

			Vector2 posCell = camera.cellToPosition(mPositionCell);
			Vector2 posScreen = camera.positionToScreen(posCell);
			float sc = camera.positionToScale(posCell) * ASpriteBatch.scale * anim * 1f;

			// Alpha ramps over the first half of the animation: 0.25 gives 0.5, and 0.5 or more
			// gives 1.
			float al = 2f * MathHelper.Clamp(anim, 0f, 0.5f);
			// Depth grows with x + 20·y; e.g. cell (3, 2) adds 0.0025 × 43 = 0.1075.
			float dept = depth + 0.0025f * (mPositionCell.X + mPositionCell.Y * 20);
			spriteBatch.drawSprite((uint)(mDead ? ESprite.cellDead : ESprite.cellDead_1), posScreen, Color.White * al, 0f, new Vector2(64, 64), sc, dept);
		}

		#endregion
	}
}
