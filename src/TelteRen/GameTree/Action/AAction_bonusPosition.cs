/*
 * Highlights one map cell with an animated marker and hides it as soon as the map changes. Markers
 * are ASelectCell objects kept in a fixed-length collection created with 10, and they are reused.
 * show() re-shows a marker already on the target cell, or reuses one whose hide animation has
 * finished, or takes a new one from the collection, and it starts hiding every other marker.
 * onExecute compares the map's changeID against the value seen on the first call after show().
 * onRender draws and advances every marker.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Obbelia;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using Obbelia.GraphicsElement;
using Obbelia.Collections;
using Obbelia.Helper;

using TelteRen.GameTree.Maps;
using TelteRen.GameTree.GameObject;

namespace TelteRen.GameTree.Action
{
	public class AAction_bonusPosition : AAction
	{
		#region private
		private int mChangeID = 0;
		private readonly ACollectionConstLength<ASelectCell> mSelected = new ACollectionConstLength<ASelectCell>(10);
		private Point mCell = Point.Zero;
		#endregion
		
		#region construct
		public AAction_bonusPosition(Point cell)
		{
			show(cell);
		}
		#endregion
		
		#region public
		#region override AAction
		public override bool onIsSingle()
		{
			return true;
		}
		
		public override bool onExecute(TimeSpan gameTime, AWorldMap map, bool isBusy)
		{
			// Zero means "not captured yet": the first execute after show() or hide() records the
			// map's current changeID.
			if(mChangeID == 0) mChangeID = map.changeID;
			// Any later change to the map hides all markers, and hide() resets mChangeID to 0, so
			// the next call captures the new id.
			if(mChangeID != map.changeID) hide();
			
			return false;
		}

		public override void onRender(ASpriteBatch spriteBatch, AWorldMap map, AViewCamera camera)
		{
			float depth = 0.1f;
			
			foreach (ASelectCell item in mSelected) item.render(spriteBatch, camera, depth);
		}
		#endregion

		public void show(Point ptCell)
		{
			mChangeID = 0;
			
			mCell = ptCell;

			bool add = false;
			ASelectCell element = null;
			
			// A marker already on the cell is shown again, a marker that has finished hiding
			// becomes the reuse candidate (the last one found wins), and every other marker starts
			// its hide animation.
			foreach (ASelectCell item in mSelected)
			{
				if (item.positionCell == mCell)
				{
					item.show(mCell);
					add = true;
				}
				else if (item.isDeleted()) element = item;
				else item.hide();
			}
			// The cell already had a marker, so no second marker is taken.
			if (add) return;

			// No finished marker was available, so a fresh element comes from the collection.
			if (element == null) element = mSelected.getNew();
			
			element.show(mCell);
		}
		public void hide()
		{
			mChangeID = 0;
			
			foreach (ASelectCell item in mSelected) item.hide();
		}
		
		public Point positionCell { get { return mCell; } }
        #endregion
    }

	/// <summary>
	/// A single animated cell marker. show() starts a tween, and hide() reverses it. render()
	/// advances the tween and flags the marker deleted once the hide has completed, which is what
	/// lets AAction_bonusPosition reuse it.
	/// </summary>
	public class ASelectCell : AElementConstLength
	{
		#region const
		const int cSpeedMin = 500;
		const int cSpeedMax = 2000;
		#endregion
		
		#region private
		private readonly AAnimationShowTween mAnim = new AAnimationShowTween(500, tweener.elastic.easeInOut);
		private Point mPositionCell = Point.Zero;
		private bool mDeleted = false;
		#endregion

		#region public
		public bool isDeleted() { return mDeleted; }
		
		public Point positionCell { get { return mPositionCell; } }
		
		public void show(Point positionCell)
		{
			mPositionCell = positionCell;

			AHelper helper = ASingleton<AHelper>.instance;
			
			// Each show passes a random value between cSpeedMin and cSpeedMax to the tween, so
			// markers shown together do not animate in lockstep.
			mAnim.show(helper.random.Next(cSpeedMin, cSpeedMax));
			mDeleted = false;
		}
		public void hide()
		{
			mAnim.hide();
		}
		public bool isShow() { return mAnim.isShow(); }

		public void render(ASpriteBatch spriteBatch, AViewCamera camera, float depth)
		{
			// Finished markers neither advance nor draw until show() clears the flag.
			if (mDeleted) return;
			
			// The animation only advances while it is being rendered.
			mAnim.update(spriteBatch.gameTime);
			if (mAnim.isHide()) mDeleted = true;
			
			float anim = (float)mAnim;
			
			Vector2 pt = camera.cellToPosition(mPositionCell);
			Vector2 ptDraw = camera.positionToScreen(pt);
			float scale = camera.positionToScale(pt) * ASpriteBatch.scale * anim * 0.8f;
			// Clamped so the alpha stays within 0..1 even when the animation value leaves that
			// range.
			float alpha = 1 * MathHelper.Clamp(anim, 0, 1);
			// Depth grows with the cell, and each row is weighted by 20. For example, cell (3,2)
			// gives 0.1 + 0.0025 × (3 + 40) = 0.2075.
			float d = depth + 0.0025f * (mPositionCell.X + mPositionCell.Y * 20);
			spriteBatch.drawSprite(sprite.tree_selected, ptDraw, Color.White * alpha, 0, new Vector2(64), scale, d);
		}
		#endregion
	}
}
