/*
 * Base for a single goal condition stored in an AGoal slot. The defaults report it as complete,
 * draw and update nothing, and accept no objects.
 */
using System;

using Microsoft.Xna.Framework;

using Obbelia.SystemProgram;

using TelteRen.GameTree.Maps;
using TelteRen.GameTree.GameObject;

namespace TelteRen.GameTree.Goal
{
	public class AGoal_intent
	{
		#region construct
		public AGoal_intent()
		{
		}
		#endregion

		#region public
		public virtual bool onIsCompleted()
		{
			// Because the default is true, a slot holding a plain instance never keeps
			// AGoal.isCompleted() from returning true.
			return true;
		}

		public virtual void onRender(ASpriteBatch spriteBatch, Vector2 ptScreen)
		{
		}

		public virtual void onUpdate(TimeSpan gameTime)
		{			
		}
		public virtual void onUpdateSlow(TimeSpan gameTime, ABoard board)
		{
		}

		public virtual bool onAdd(ABaseObject obj)
		{
			return false;
		}
		public virtual int onAddList(System.Collections.Generic.List<ABaseObject> list, int correct)
		{
			// By default nothing from the list is taken, so the count is 0.
			return 0;
		}
        #endregion
    }
}
