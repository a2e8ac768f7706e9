/*
 * Recalculates move analysis through an AMiscalculation whenever the map's changeID differs from
 * the last one seen, and advances it on every update. At most about once a second it hands the
 * calculation's current board to an ARenderBoard, which is drawn in the after-render pass.
 * onExecute always returns false, so it never marks the frame busy.
 */
using System;
using TelteRen.GameTree.Maps;
using TelteRen.GameTree.Action.findMove;
using Obbelia;
using Obbelia.SystemProgram;
using Microsoft.Xna.Framework;
using Obbelia.GraphicsElement;

namespace TelteRen.GameTree.Action
{
	/// <summary>
	/// Ищет возможные ходы, и насколько приближает к решению 
	/// </summary>
	public class AAction_findMove : AAction
	{
		#region Fields

		readonly ARenderBoard mRender = new ARenderBoard();

		readonly AMiscalculation mCalc = new AMiscalculation();

		int mChangeID;

		/// <summary>
		/// Starts at the full interval, so the first update with positive elapsed time and a
		/// non-null board renders at once instead of waiting a second.
		/// </summary>
		TimeSpan mTimeRenderBoard = TimeSpan.FromMilliseconds(cTimeRenderBoard);

		const int cTimeRenderBoard = 1000;

		#endregion

		#region Methods

		public AAction_findMove()
		{
		}

		public override bool onIsSingle()
		{
            return true;
		}

		public override bool onExecute(TimeSpan gameTime, AWorldMap map, bool isBusy)
		{
			// mChangeID starts at 0, so a map whose changeID is still 0 is not recalculated until
			// it changes.
			if (mChangeID != map.changeID)
			{
				mChangeID = map.changeID;
				mCalc.recalc(map);
			}
			return false;
		}

		public override void onUpdate(TimeSpan gameTime, AWorldMap map)
		{
			mCalc.update(gameTime);

			mTimeRenderBoard += gameTime;
			ASimpleBoard b = mCalc.currentBoard;
			// While currentBoard is null the timer keeps growing, so rendering happens on the
			// first update that has a board.
			if (mTimeRenderBoard.TotalMilliseconds > cTimeRenderBoard && b != null)
			{
				mTimeRenderBoard = TimeSpan.Zero;
				mRender.updateRender(map, b);
			}
		}

		public override void onRenderAfter(ASpriteBatch spriteBatch, AWorldMap map, AViewCamera camera)
		{
			mRender.render(spriteBatch, camera);
		}

		#endregion
	}
}
