/*
 * Draws the found-move hints as pooled cells: nodes at board cells and rays that join a cell to
 * its parent cell. Each cell's tween is advanced in render, and the cell marks itself deleted once
 * the tween reports hidden. isCompare also matches deleted cells, so the owning list can reuse
 * them. show restarts the tween and clears the deleted flag, and onHide starts the fade-out.
 */
using System;
using Obbelia.GraphicsElement;
using Obbelia.Helper;
using Obbelia.SystemProgram;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TelteRen.GameTree.Maps;
using Obbelia.Collections;

namespace TelteRen.GameTree.Action.findMove
{
	public class ACell : AElementConstLength
	{
		/// <summary>
		/// Set by render when the hide tween ends and cleared by show, so a cell that is shown
		/// again before the fade ends is kept.
		/// </summary>
		bool mDelete;

		public ACell()
		{
		}

		/// <summary>
		/// Starts the hide animation; the cell is only marked deleted later, once its tween reports
		/// hidden.
		/// </summary>
		public virtual void onHide()
		{
		}

		public bool isDeleted()
		{
			return this.mDelete;
		}

		protected void restore()
		{
			this.mDelete = false;
		}

		protected void delete()
		{
			this.mDelete = true;
		}
	}

	public class ACellNode : ACell
	{
		const int cSpeedMin = 500;
		const int cSpeedMax = 600;

		readonly AAnimationShowTween mAnimation = new AAnimationShowTween(500f, tweener.elastic.easeOut);
		Point mPositionCell = Point.Zero;

		public ACellNode()
		{
		}

		/// <summary>
		/// True for a deleted cell too, so a caller scanning for a match picks up either the node
		/// already at this cell or a free slot.
		/// </summary>
		public bool isCompare(Point ptCell)
		{
			return isDeleted() || ptCell == this.mPositionCell;
		}

		public void show(Point ptCell)
		{
			var helperMath = ASingleton<AHelper>.instance;
			this.mAnimation.show(helperMath.random.Next(ACellNode.cSpeedMin, ACellNode.cSpeedMax));
			this.mPositionCell = ptCell;
			this.restore();
		}

		public void render(ASpriteBatch spriteBatch, AViewCamera camera, float depth)
		{
			this.mAnimation.update(spriteBatch.gameTime);
			// Deletion happens only here, so a cell never rendered after hide stays undeleted.
			if (this.mAnimation.isHide())
				this.delete();
			float percent = (float) this.mAnimation;
			Vector2 ptPositionObject = camera.cellToPosition(this.mPositionCell);
			Vector2 origin = camera.positionToScreen(ptPositionObject);
			float scale = camera.positionToScale(ptPositionObject);
			spriteBatch.drawSprite(sprite.findmove_node, origin, (Color.White*percent), 0f, (ASpriteBatch.scale*scale)*percent, depth);
		}

		public override void onHide()
		{
			this.mAnimation.hide();
		}
	}

	public class ACellRay : ACell
	{
		const int cSpeedMin = 400;
		const int cSpeedMax = 600;

		bool mRoot;
		readonly AAnimationShowTween mAnimation = new AAnimationShowTween(400f, tweener.exponential.easeOut);
		Point mParentCell = Point.Zero;
		Point mPositionCell = Point.Zero;

		public ACellRay()
		{
		}

		/// <summary>
		/// A match ignores direction: parent A to child B matches A to B or B to A, but only when
		/// the root flag is the same.
		/// </summary>
		public bool isCompare(Point ptParentCell, Point ptPositionCell, bool root)
		{
			if (isDeleted())
				return true;
			if (root != this.mRoot)
				return false;
			if (ptParentCell == this.mParentCell && ptPositionCell == this.mPositionCell)
				return true;
			if (ptParentCell == this.mPositionCell && ptPositionCell == this.mParentCell)
				return true;
			return false;
		}

		public void show(Point ptParentCell, Point ptPositionCell, bool root)
		{
			var helperMath = ASingleton<AHelper>.instance;
			this.mAnimation.show(helperMath.random.Next(ACellRay.cSpeedMin, ACellRay.cSpeedMax));
			// The stored ends are replaced unless the cell is live with the same root flag and at
			// least one stored end equals one of the new ends, so a ray matched in reverse keeps
			// its drawn direction.
			if (isDeleted() || this.mRoot != root || this.mParentCell != ptParentCell && this.mPositionCell != ptPositionCell && this.mParentCell != ptPositionCell && this.mPositionCell != ptParentCell)
			{
				this.mParentCell = ptParentCell;
				this.mPositionCell = ptPositionCell;
			}
			this.mRoot = root;
			this.restore();
		}

		public void render(ASpriteBatch spriteBatch, AViewCamera camera, float depth)
		{
			this.mAnimation.update(spriteBatch.gameTime);
			if (this.mAnimation.isHide())
				this.delete();
			float percent = (float) this.mAnimation;
			Vector2 ptParentObject = camera.cellToPosition(this.mParentCell);
			Vector2 ptParentScreen = camera.positionToScreen(ptParentObject);
			float scaleParent = camera.positionToScale(ptParentObject);
			Vector2 ptPositionObject = camera.cellToPosition(this.mPositionCell);
			Vector2 ptPositionScreen = camera.positionToScreen(ptPositionObject);
			Vector2 dirPosition = ptParentScreen - ptPositionScreen;
			// The angle points from the child cell toward the parent.
			float angleDir = (float) Math.Atan2(dirPosition.Y, dirPosition.X);
			float scaleObject = ASpriteBatch.scale*scaleParent;
			// Only the length, x, grows with percent, so the ray extends from the child toward the
			// parent while its thickness stays at full size.
			Vector2 scale = new Vector2(scaleObject*percent, scaleObject);
			// The (0, 16) origin anchors the ray's near end at the child's screen point.
			spriteBatch.Draw(spriteBatch.getSprite(this.mRoot ? sprite.findmove_ray_root : sprite.findmove_ray), ptPositionScreen, null, (Color.White*percent), angleDir, new Vector2(0f, 16), scale, SpriteEffects.None, depth);
		}

		public override void onHide()
		{
			this.mAnimation.hide();
		}
	}
}
