/*
 * Base type for actions run against an AWorldMap: it carries a one-way deletion flag and virtual
 * hooks for execution, several render passes, update, input and resize. Every default does nothing
 * or returns false, so a subclass overrides only the hooks it needs.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Obbelia;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

using TelteRen.GameTree.Maps;

namespace TelteRen.GameTree.Action
{
	public class AAction
	{
		#region private
		/// <summary>
		/// Set only through deleted(); nothing in this class clears it again.
		/// </summary>
		private bool mDeleted = false;
		#endregion
		
		#region construct
		public AAction()
		{
		}
		#endregion
		
		#region public
		public bool isDeleted() { return mDeleted; }
		
		/// <summary>
		/// One-way: once an action is marked, isDeleted() stays true for the life of the object.
		/// </summary>
		public void deleted() { mDeleted = true; }
		#endregion
		
		#region virtual
		// true => will be a single
		public virtual bool onIsSingle()
		{
			return false;
		}

		public virtual bool onExecute(TimeSpan gameTime, AWorldMap map, bool isBusy)
		{
			// The default reports false, and the base class ignores isBusy.
			return false;
		}
		
		public virtual void onRenderAdditiveBeforeFirst(ASpriteBatch spriteBatch, AWorldMap map, AViewCamera camera)
		{
		}
		public virtual void onRenderBefore(ASpriteBatch spriteBatch, AWorldMap map, AViewCamera camera)
		{
		}
		public virtual void onRender(ASpriteBatch spriteBatch, AWorldMap map, AViewCamera camera)
		{
		}
		public virtual void onRenderAdditive(ASpriteBatch spriteBatch, AWorldMap map, AViewCamera camera)
		{
		}
		public virtual void onRenderAfter(ASpriteBatch spriteBatch, AWorldMap map, AViewCamera camera)
		{
		}
		
		public virtual void onUpdate(TimeSpan gameTime, AWorldMap map)
		{
		}

		public virtual bool onHandleInput(AInputDevice input, AWorldMap map)
		{
			// By default input is reported as not handled, so it falls through to whatever the
			// caller checks next.
			return false;
		}
		
		public virtual void onResize()
		{
		}
		#endregion
	}
}
