/*
 * Draws a flower at a map cell: a centre sprite that turns slowly and six petals around it, each
 * fading and growing through its own tween. show picks random speeds, size and turn direction, and
 * hide starts every tween running back. render advances the animations once per frame and places
 * the petals around the centre's screen point. When the flower and every petal report hidden,
 * render sets mDeleted and stops drawing until show is called again.
 */
using System;
using Obbelia.Collections;
using Obbelia.GraphicsElement;
using Obbelia.Helper;
using TelteRen.GameTree.Maps;
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;

namespace TelteRen.GameTree.Action
{
	public class AFlower : AElementConstLength
	{
		private const int cSpeedMin = 500;
		private const int cSpeedMax = 2000;
		/// <summary>
		/// Fades and scales the flower; its value is read as a 0–1 fraction in render.
		/// </summary>
		private readonly AAnimationShowTween mAnim = new AAnimationShowTween(500f, tweener.elastic.easeInOut);
		/// <summary>
		/// Drives the slow back-and-forth turn of the whole flower, restarted on every show.
		/// </summary>
		private readonly AAnimationLoopSin2 mAnimRotate = new AAnimationLoopSin2(500.0);
		private bool mDeleted;
		private int mPetalID;
		private Point mPositionCell = Point.Zero;
		private float mScale = 1f;
		private readonly APetal[] mPetals = new APetal[6];
		/// <summary>
		/// Either 1 or -1, so each flower turns one way or the other.
		/// </summary>
		private float mRotationDirect = 1f;

		public AFlower()
		{
			for (int i = 0; i < 6; i++)
			{
				this.mPetals[i] = new APetal(i);
			}
		}

		public bool isDeleted()
		{
			return this.mDeleted;
		}

		public Point positionCell
		{
			get { return this.mPositionCell; }
		}

		/// <summary>
		/// Random values are only re-rolled when the flower is fully hidden, so showing a flower
		/// that is still visible keeps its petal ID and turn direction.
		/// </summary>
		public void show(Point positionCell)
		{
			var helperMath = ASingleton<AHelper>.instance;
			if (this.mAnim.isHide())
			{
				this.mPetalID = helperMath.random.Next(5);
				this.mRotationDirect = helperMath.random.Next(2) == 0 ? -1f : 1f;
			}
			this.mPositionCell = positionCell;
			this.mAnim.show(helperMath.random.Next(cSpeedMin, cSpeedMax));
			this.mAnimRotate.start(helperMath.random.Next(60000, 70000));
			// Petals get staggered values: the first is twice a random value in [500, 2000), and
			// each next petal adds 500, so the sixth is 2500 more than the first.
			float speedPetal = helperMath.random.Next(cSpeedMin, cSpeedMax)*2f;
			foreach (APetal petal in this.mPetals)
			{
				petal.show(speedPetal, this.mPetalID);
				speedPetal += 500f;
			}
			// NextDouble gives [0, 1), so the size factor falls in [0.7, 1.1).
			this.mScale = (float) (helperMath.random.NextDouble()*0.4f) + 0.7f;
			// Clears the deleted flag so render draws the flower again.
			this.mDeleted = false;
		}

		public void hide()
		{
			this.mAnim.hide();
			foreach (APetal petal in this.mPetals)
				petal.hide();
		}

		public void render(ASpriteBatch spriteBatch, AViewCamera camera, float depth)
		{
			if (this.mDeleted)
				return;
			bool completedAll = false;
			// Updating before the isHide check means a hide that just finished counts in this same
			// frame.
			this.mAnim.update(spriteBatch.gameTime);
			if (this.mAnim.isHide())
				completedAll = true;
			this.mAnimRotate.update(spriteBatch.gameTime);
			float percent = (float) this.mAnim;
			float percentRotate = (float) this.mAnimRotate;
			Vector2 position = camera.cellToPosition(this.mPositionCell);
			Vector2 ptScreen = camera.positionToScreen(position);
			// scaleObj leaves out the show fraction, so each petal's size follows only its own
			// tween.
			float scaleObj = camera.positionToScale(position)*this.mScale;
			float scale = scaleObj*ASpriteBatch.scale*percent*0.7f;
			// Alpha is full once percent reaches 0.5; at 0.25 it is 0.5.
			float alpha = 2f*MathHelper.Clamp(percent, 0f, 0.5f);
			float angleRotation = (float) (percentRotate*Math.PI*this.mRotationDirect);
			// Depth rises with the cell so cells draw in a fixed order; cell (3, 2) gives depth +
			// 0.0025 * 43 = depth + 0.1075.
			float currentDepth = depth + 0.0025f*(this.mPositionCell.X + this.mPositionCell.Y*20);
			spriteBatch.drawSprite(sprite.petal_center, ptScreen, (Color.White*alpha), angleRotation*0.6f, new Vector2(64f), scale, currentDepth);
			foreach (APetal petal in this.mPetals)
			{
				currentDepth += 0.0001f;
				petal.render(spriteBatch, ptScreen, angleRotation, scaleObj, camera, currentDepth);
				// The loop does not stop early: every petal is still drawn while the hidden check
				// runs.
				if (completedAll && !petal.isHide())
					completedAll = false;
			}
			if (completedAll)
				this.mDeleted = true;
		}
	}

	public class APetal
	{
		private readonly int mRay;
		private readonly AAnimationShowTween mAnim = new AAnimationShowTween(0f, tweener.elastic.easeOut);
		private uint mSprite = sprite.petal_1;
		private float mAngle;

		public APetal(int ray)
		{
			this.mRay = ray;
		}

		private void makePetal(int id)
		{
			this.mSprite = sprite.petal_1;
		}

		public void show(float speed, int petalID)
		{
			if (this.mAnim.isHide())
				this.makePetal(petalID);
			this.mAnim.show(speed);
			// The petal's index times 60 degrees, minus 90 degrees, spreads the six petals evenly
			// and starts the first one straight up on screen.
			this.mAngle = (float) (((float) this.mRay*1.0471975511965976) - 1.5707963267948966);
		}

		public void hide()
		{
			this.mAnim.hide();
		}

		public bool isHide()
		{
			return this.mAnim.isHide();
		}

		public void render(ASpriteBatch spriteBatch, Vector2 ptScreen, float angle, float scale, AViewCamera camera, float depth)
		{
			this.mAnim.update(spriteBatch.gameTime);
			float percent = (float) this.mAnim;
			float angleBot = this.mAngle + angle;
			float scaleBot = scale*ASpriteBatch.scale*percent*0.9f;
			Matrix rotation = Matrix.CreateRotationZ(angleBot);
			// The petal sits 30 scaled units out from the centre, turned by the petal angle plus
			// the flower's current turn.
			var offset = new Vector2(30f*scale*ASpriteBatch.scale, 0f);
			Vector2 pos = Vector2.Transform(offset, rotation) + ptScreen;
			float alpha = 2f*MathHelper.Clamp(percent, 0f, 0.5f);
			// The (4, 80) origin is the pivot on the petal sprite, so the sprite turns around that
			// point.
			spriteBatch.drawSprite(this.mSprite, pos, (Color.White*alpha), angleBot, new Vector2(4f, 80f), scaleBot, depth);
		}
	}
}
