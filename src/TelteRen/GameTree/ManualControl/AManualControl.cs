/*
 * Connects the touch gestures from AInputSelect and AMoving to the game rules on AWorldMap. A
 * click selects a growable object, or tries to grow into an empty cell from a neighbour. A swap
 * grows from the first cell into the second. Holding a press for more than 1000 ms reports the
 * cell to the scenario and makes the following click or swap only reset. mGrowrhs starts with the
 * root node cells from playLevel(), and each grown cell is pushed to its front. When several
 * neighbours could grow into a cell, the newest listed one wins. The outcome is reported through
 * sound, vibration and the map's jitter effect.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using Obbelia;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

using TelteRen.GameTree.Maps;
using TelteRen.GameTree.GameObject;

namespace TelteRen.GameTree.ManualControl
{
	public class AManualControl
	{
        #region private

		private readonly AWorldMap mMap;
        private readonly AInputSelect mSelect;
		private readonly AMoving mMoving;
		
		/// <summary>
		/// mClickCell runs from push-down until a click, a swap or the hold timeout. mClickCellSkip
		/// is set by the timeout and makes the next release be ignored.
		/// </summary>
		private bool mClickCell = false;
		private bool mClickCellSkip = false;
		private Point mClickCellPosition = Point.Zero;
		private TimeSpan mClickCellTime = TimeSpan.Zero;
		
		/// <summary>
		/// Scratch list: autoSpace() collects candidate neighbours in it, and growrh() refills it
		/// with the cells that onGrowrh() adds.
		/// </summary>
		private readonly List<Point> mGrowrhCompleted = new List<Point>();
		/// <summary>
		/// Cells that can grow, ordered newest first by growrh().
		/// </summary>
		private readonly List<Point> mGrowrhs = new List<Point>();
		
		private readonly int[] mVibr_noMove = {50, 100, 100, 100, 50, 100};
		private readonly int[] mVibr_space = {20, 20, 20, 20};
		private readonly int[] mVibr_incorrect = {30, 20, 30, 20};
		private readonly int[] mVibr_growrh = {20, 30, 20, 30, 20, 30, 20, 30, 20, 30};
        #endregion

		#region construct
		public AManualControl(AWorldMap map)
        {
            mMap = map;
			
			mMoving = new AMoving(map);
            mSelect = new AInputSelect(map);
			
            mSelect.signal_click += slot_click;
            mSelect.signal_swap += slot_swap;
            // Multicast handlers run in subscription order, so on push-down mMoving picks its
            // object before slot_pushDown starts the hold timer.
            mSelect.signal_pushUp += mMoving.slot_pushUp;
            mSelect.signal_pushDown += mMoving.slot_pushDown;
            mSelect.signal_move += mMoving.slot_move;
            mSelect.signal_pushDown += slot_pushDown;
		}
        #endregion
		
		#region public
		public void playLevel()
		{
			// Scans the grid row by row and appends every ARootNode cell. It does not empty the
			// list first; clear() does that.
			for (int j = 0; j < mMap.height; j++)
				for (int i = 0; i < mMap.width; i++)
				{
					Point cell = new Point(i, j);
					if (mMap.isCorrectPos(cell) && mMap.getObject(cell) is ARootNode) mGrowrhs.Add(cell);
				}
		}

        public void draw(ASpriteBatch spriteBatch)
        {
        	// The selection highlight is drawn in an additive batch, and then the dragged ghost is
        	// drawn in a normal batch at depth 0.5.
        	spriteBatch.beginAdditive();
            mSelect.render(spriteBatch);
            spriteBatch.end();
			
			spriteBatch.begin();
			mMoving.render(spriteBatch, 0.5f);
			spriteBatch.end();
        }
		public void update(TimeSpan gameTime)
		{
			// The hold timer only runs between push-down and release.
			if (!mClickCell) return;
			
			mClickCellTime += gameTime;
			// When the accumulated time passes 1000 ms (about 63 frames at 16 ms each), the press
			// counts as long. The scenario gets the cell with automated set to false, and the
			// coming release is skipped.
			if (mClickCellTime.TotalMilliseconds > 1000)
			{
				mClickCell = false;
				mClickCellSkip = true;
				
				if (mMap.scenario != null)
					mMap.scenario.onClickToCell(mClickCellPosition, false);
			}
		}

		public bool handleInput(AInputDevice input)
        {
        	// Map actions see input first and can consume it before cell selection.
        	if (mMap.action.handleInput(input)) return true;
        	
            return mSelect.handleInput(input);
        }
        public void clear()
        {
        	reset();
			
			mGrowrhs.Clear();
			mGrowrhCompleted.Clear();
        }
		#endregion
		#region slot
		private void slot_click(Point ptCell)
        {
			// After a long press, the release only resets state.
			if (mClickCellSkip) { reset(); return; }
			// The finger lifted before the hold time: no long press follows.
			mClickCell = false;
			
			// correct cell ?
        	if (!mMap.scenario.isActive() || ptCell.isEmpty() || !mMap.isCorrectPos(ptCell))
        	{
				// An empty or off-map cell, or an inactive scenario, drops the selection and plays
				// the "space" vibration.
				reset();
				gVibration.playOne(mVibr_space);
				return;
        	}
				
			// automated becomes true if an empty cell was grown into or a growable object gets
			// selected, and it is passed to the scenario.
			bool automated = false;
				
			// if first press cell then find corrent position
			if (!mMap.isObject(ptCell)) automated = autoSpace(ptCell);
				
			// Clears every selection, including those growrh() just made, so only the object at
			// the clicked cell can end up selected.
			mMap.clearSelected();
				
			ABaseObject obj = mMap.getObject(ptCell);
			if (obj != null && obj.onIsAvailableGrowrh())
			{
				automated = true;
				obj.onSelected(true);
				gSound.play("egg_shaker_quick");
			}
			
			if(mMap.scenario != null) mMap.scenario.onClickToCell(ptCell, automated);
        }
        private void slot_swap(Point ptCellA, Point ptCellB)
        {
			if (mClickCellSkip) { reset(); return; }
			mClickCell = false;
			
			if (!mMap.scenario.isActive()) { reset(); return; }
			
			// Either end off the map gives the no-move feedback and a full reset.
			if (!mMap.isCorrectPos(ptCellA) || !mMap.isCorrectPos(ptCellB))
			{
				noMove();
				reset();
				return;
			}
			// A refused growth gives feedback but keeps the current selection.
			if (!growrh(ptCellA, ptCellB)) { noMove(); return; }
			
			gSound.playOne("warp_speed");
        }

        public void reset()
        {
            mMap.clearSelected();
            mSelect.reset();
			
			mClickCell = false;
			mClickCellPosition = Point.Zero;
			mClickCellTime = TimeSpan.Zero;
			mClickCellSkip = false;
        }
        #endregion
        #region private
		/// <summary>
		/// Checks each ABoard.ray neighbour of an empty, enabled cell. A busy neighbour aborts the
		/// check silently, and neighbours able to grow into the cell become candidates. The pick is
		/// the single selected candidate, otherwise the single candidate. With no candidate the
		/// result is the no-move feedback. With several candidates the result is the first one
		/// found in mGrowrhs, so the most recently grown cell wins. If no candidate is listed
		/// there, the result is false with no feedback.
		/// </summary>
		private bool autoSpace(Point ptCell)
		{
			if (mMap.isObject(ptCell) || !mMap.isEnabled(ptCell))
			{
				mMap.clearSelected();
				gVibration.playOne(mVibr_incorrect);
				return false;
			}
				
			mGrowrhCompleted.Clear();
				
			Point pos = Point.Zero;
			int countPos = 0;

			Point posSelect = Point.Zero;
			int countPosSelect = 0;

			foreach (Point p in ABoard.ray)
			{
				Point ptNext = ptCell.add(p);
				if (mMap.isCorrectPos(ptNext))
				{
					ABaseObject obj = mMap.getObject(ptNext);
					if (obj != null)
					{
						if (obj.onIsBusy()) return false;

						if (obj.isGrowrh(ptCell))
						{
							mGrowrhCompleted.Add(ptNext);

							pos = ptNext;
							countPos++;

							if(obj.onIsSelected())
							{
								posSelect = ptNext;
								countPosSelect++;
							}
						}
					}
				}
			}
			
			if (countPosSelect == 1) return growrh(posSelect, ptCell);
            if (countPos == 1) return growrh(pos, ptCell);
            if (countPos == 0 && countPosSelect == 0)
            {
            	noMove();
            	
            	mMap.clearSelected();
            	return false;
            }

			// select correct object?
            foreach (var item in mGrowrhs)
				if (mGrowrhCompleted.IndexOf(item) >= 0) return growrh(item, ptCell);
				
            return false;
        }
        /// <summary>
        /// Grows the object at ptCellObject into ptCell. It reports the grown cells to the
        /// scenario, pushes each one to the front of mGrowrhs and selects those that can grow
        /// further.
        /// </summary>
        private bool growrh(Point ptCellObject, Point ptCell)
		{
			ABaseObject obj = mMap.getObject(ptCellObject);
			if (obj == null) return false;
			
			if (!obj.isGrowrh(ptCell)) return false;
			
			// The list still holds autoSpace() candidates, so it is emptied before it is refilled.
			mGrowrhCompleted.Clear();
			if (!obj.onGrowrh(ptCell, mGrowrhCompleted)) return false;
			
			if (mMap.scenario != null) mMap.scenario.onStepGrowrh(mGrowrhCompleted);
			
			mMap.clearSelected();
			
			foreach (var item in mGrowrhCompleted)
			{
				mGrowrhs.Insert(0, item);
				
				ABaseObject o = mMap.getObject(item);
				if (o != null && o.onIsAvailableGrowrh()) o.onSelected(true);
			}
			
			gVibration.playOne(mVibr_growrh);
			
			return true;
		}
		
		private void noMove()
		{
			mMap.effect.jitter();
			
			gSound.play("reverse_woodpecker");
			gVibration.playOne(mVibr_noMove);
		}
		
		/// <summary>
		/// Starts a new hold: the timer is reset and any earlier skip is cancelled.
		/// </summary>
		private void slot_pushDown(Point ptCell)
		{
			mClickCell = true;
			mClickCellPosition = ptCell;
			mClickCellTime = TimeSpan.Zero;
			mClickCellSkip = false;
		}
        #endregion
    }
}
