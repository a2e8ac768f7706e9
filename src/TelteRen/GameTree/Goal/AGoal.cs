/*
 * Groups up to four goal intents in fixed slots a to d. A goal is completed when every filled slot
 * reports completion, and both update calls are forwarded to the filled slots in order a, b, c, d.
 */
using System;

using Microsoft.Xna.Framework;

using TelteRen.GameTree.Maps;
using TelteRen.GameTree.GameObject;

namespace TelteRen.GameTree.Goal
{
	public class AGoal
	{
		#region construct
		public AGoal()
		{
		}
		#endregion

		#region public
		/// <summary>
		/// After clear() every slot is null, and isCompleted() then returns true.
		/// </summary>
		public void clear()
		{
			mSlot_a = null;
			mSlot_b = null;
			mSlot_c = null;
			mSlot_d = null;
		}

		#region slot
		private AGoal_intent mSlot_a = null;
		private AGoal_intent mSlot_b = null;
		private AGoal_intent mSlot_c = null;
		private AGoal_intent mSlot_d = null;

		public AGoal_intent slot_a { get { return mSlot_a; } set { mSlot_a = value; } }
		public AGoal_intent slot_b { get { return mSlot_b; } set { mSlot_b = value; } }
		public AGoal_intent slot_c { get { return mSlot_c; } set { mSlot_c = value; } }
		public AGoal_intent slot_d { get { return mSlot_d; } set { mSlot_d = value; } }
		#endregion
		#region update
		public bool isCompleted()
		{
			// An empty slot counts as completed. Checking stops at the first unfinished slot: if a
			// is null and b is unfinished, the result is false and c and d are never asked.
			if (mSlot_a == null || mSlot_a.onIsCompleted())
				if (mSlot_b == null || mSlot_b.onIsCompleted())
					if (mSlot_c == null || mSlot_c.onIsCompleted())
						if (mSlot_d == null || mSlot_d.onIsCompleted()) return true;

			return false;
		}

		public void update(TimeSpan gameTime)
		{
			if (mSlot_a != null) mSlot_a.onUpdate(gameTime);
			if (mSlot_b != null) mSlot_b.onUpdate(gameTime);
			if (mSlot_c != null) mSlot_c.onUpdate(gameTime);
			if (mSlot_d != null) mSlot_d.onUpdate(gameTime);
		}
		/// <summary>
		/// Same forwarding as update(), but each slot also receives the board.
		/// </summary>
		public void updateSlow(TimeSpan gameTime, ABoard board)
		{
			if (mSlot_a != null) mSlot_a.onUpdateSlow(gameTime, board);
			if (mSlot_b != null) mSlot_b.onUpdateSlow(gameTime, board);
			if (mSlot_c != null) mSlot_c.onUpdateSlow(gameTime, board);
			if (mSlot_d != null) mSlot_d.onUpdateSlow(gameTime, board);
		}
		#endregion
        #endregion
    }
}
