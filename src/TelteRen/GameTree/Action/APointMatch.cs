/*
 * Draws a hint arrow from a cell toward its growth target. It is placed 50 scaled units from the
 * source cell along the direction to the target and rotated to point there, with a small looping
 * wobble. It grows and fades with an elastic tween and flags itself deleted once hidden so the
 * owner can recycle it.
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
	/// точка для отображения поля для хода
	/// </summary>
	public class APointMatch : AElementConstLength
	{
		#region Fields

		bool mDeleted;
		readonly AAnimationLoopSin mAnimAngle = new AAnimationLoopSin(500);
		readonly AAnimationShowTween mAnim = new AAnimationShowTween(600f, tweener.elastic.easeInOut);

		Point mPositionCell = Point.Zero;
		Point mPositionCellGrowrh = Point.Zero;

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

		public Point positionCellGrowrh
		{
			get
			{
				return mPositionCellGrowrh;
			}
		}

		#endregion

		#region Methods

		public void show(Point positionCell, Point positionCellGrowrh)
		{
			mPositionCell = positionCell;
			mPositionCellGrowrh = positionCellGrowrh;
			AHelper h = ASingleton<AHelper>.instance;
			// Show and wobble durations are random from 600 to 1999 ms, so arrows animate out of
			// step.
			mAnim.show(h.random.Next(cSpeedMin, cSpeedMax));
			mAnimAngle.start(h.random.Next(cSpeedMin, cSpeedMax));
			mDeleted = false;
		}

		public void hide()
		{
			mAnim.hide();
		}

		const int cSpeedMin = 600;
		const int cSpeedMax = 2000;

		public void hideFast()
		{
			// Fast hide uses the minimum duration of 600 ms.
			mAnim.hide(cSpeedMin);
		}

		public void render(ASpriteBatch spriteBatch, AViewCamera camera, float depth)
		{
			if (mDeleted)
				return;

			mAnim.update(spriteBatch.gameTime);
			mAnimAngle.update(spriteBatch.gameTime);
			// The frame that detects the hidden state still draws at that animation value.
			if (mAnim.isHide())
				mDeleted = true;
			float anim = (float)mAnim;

			Vector2 posCell = camera.cellToPosition(mPositionCell);
			Vector2 posCellGrowrh = camera.cellToPosition(mPositionCellGrowrh);
			Vector2 posScreenCell = camera.positionToScreen(posCell);
			Vector2 posScreenCellGrowrh = camera.positionToScreen(posCellGrowrh);
			// Scale is taken at the target cell's position.
			float scale = camera.positionToScale(posCellGrowrh);

			Vector2 dir = posScreenCellGrowrh - posScreenCell;
			float angle = (float)Math.Atan2(dir.Y, dir.X);
			Matrix m = Matrix.CreateRotationZ(angle);

			// The offset (50 × scale, 0) is rotated by the direction angle, placing the arrow
			// between the two cells.
			Vector2 posScreen = Vector2.Transform(new Vector2(50 * scale * ASpriteBatch.scale, 0), m) + posScreenCell;
			// Adds loop value × 0.2 − 0.1; for a value from 0 to 1 this tilts −0.1 to 0.1 radians.
			angle += (float)mAnimAngle * .2f - .1f;
			float sc = scale * ASpriteBatch.scale * anim * .6f;

			// Alpha reaches full at half the animation value, as for fail markers.
			float al = 2f * MathHelper.Clamp(anim, 0f, 0.5f);
			float dept = depth + 0.0025f * (mPositionCell.X + mPositionCell.Y * 20);
			spriteBatch.drawSprite((uint)TelteRen.ESprite.arrow,
				posScreen, Color.White * al, angle,
				new Vector2(5f, 64f), sc, dept);
		}

		#endregion
	}
}
