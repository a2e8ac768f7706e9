/*
 * Runs the failure scene. On each map change it marks every valid, enabled, empty cell with a
 * blinking APointFails. If growth becomes possible again or the map is full, it cancels the
 * pending scene completion and switches to hiding. After 10 seconds without that, it records a
 * failure in the score, completes the scene and switches to hiding. While hiding it hides all
 * marks each call and deletes itself once the pool is empty.
 */
using System;
using System.Collections.Generic;
using TelteRen.GameTree.Maps;
using TelteRen.GameTree.Score;
using Microsoft.Xna.Framework;
using Obbelia;
using Obbelia.Collections;
using Obbelia.GraphicsElement;
using Obbelia.Helper;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace TelteRen.GameTree.Action
{
	/// <summary>
	/// провал сцены
	/// </summary>
	public class AAction_sceneFails : AAction
	{
		#region Fields

		const int cTimeWait = 10000;

		readonly AScore mScore;

		readonly List<Point> mFailCells = new List<Point>();
		readonly ACollectionConstLength<APointFails> mFails = new ACollectionConstLength<APointFails>(20);
		TimeSpan mTime = TimeSpan.Zero;
		int mChangeID;
		bool mHideExit;
		bool mFirst = true;

		#endregion

		#region Methods

		public AAction_sceneFails(AScore score)
		{
			mScore = score;
		}

		public override bool onIsSingle()
		{
			return true;
		}

		public override bool onExecute(TimeSpan gameTime, AWorldMap map, bool isBusy)
		{
			// Removes one deleted mark per call and returns, since removal shifts indexes and
			// makes count stale.
			int count = mFails.count;

			for (int index = 0; index < count; index++)
			{
				//NOTE удяляем лишние
				if (mFails[index].isDeleted())
				{
					mFails.remove(index);
					return false;
				}
			}

			if (mHideExit)
			{
				// count is taken before the purge, so deletion waits for a call that starts with
				// no marks left.
				if (count == 0)
					deleted();

				foreach (APointFails pt in mFails)
					pt.hide();

				return false;
			}

			// The closing sound plays once, on the first call in which any mark is fully shown.
			if (mFirst)
			{
				foreach (APointFails pt in mFails)
				{
					if (pt.isShow())
					{
						mFirst = false;
						gSound.playOne("playful_closing");
						break;
					}
				}
			}

			mTime += gameTime;
			if (mTime.TotalMilliseconds > cTimeWait)
			{
				mTime = TimeSpan.Zero;
				mScore.fails();
				map.scenario.sceneCompleted();
				mHideExit = true;
				return false;
			}

			if (mChangeID != map.changeID)
			{
				mChangeID = map.changeID;
				// Growth available or a full board means the failure no longer holds, so the scene
				// completion is cancelled.
				if (map.isAvailableGrowrh() || map.isFull())
				{
					map.scenario.sceneCompletedCancel();
					mHideExit = true;
				}
				showFails(map);
			}

			return false;
		}

		void showFails(AWorldMap map)
		{
			mFailCells.Clear();

			int h = map.height;
			for (int y = 0; y < h; y++)
			{
				int w = map.width;
				for (int x = 0; x < w; x++)
				{
					Point pos = new Point(x, y);
					if (map.isCorrectPos(pos) == false)
						continue;//NOTE нет ячейки для клик
                    if (map.isEnabled(pos) == false)
                        continue;//NOTE нет ячейки для клик
                    if (map.isObject(pos))
                        continue;
                    mFailCells.Add(pos);
				}
			}

			//NOTE все, что осталось скрываем
			foreach (APointFails pt in mFails)
				pt.hide();

			//NOTE добавляем новые метки
			foreach (Point cell in mFailCells)
				addFails(cell);
		}

		/// <summary>
		/// Reuses the mark already at the cell, otherwise takes one from the pool; show clears its
		/// deleted flag.
		/// </summary>
		void addFails(Point positionCell)
		{
			APointFails point = null;
			int count = mFails.count;
			for (int index = 0; index < count; ++index)
			{
				APointFails pt = mFails[index];
				if (pt.positionCell == positionCell)
				{
					point = pt;
					break;
				}
			}

			if (point == null)
				point = mFails.getNew();

			point.show(positionCell);
		}

		public override void onRenderAfter(ASpriteBatch spriteBatch, AWorldMap map, AViewCamera camera)
		{
			float depth = 0.1f;
			foreach (APointFails point in mFails)
				point.render(spriteBatch, camera, depth);
		}

		#endregion
	}
}
