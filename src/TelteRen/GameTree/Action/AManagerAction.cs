/*
 * Holds the actions of one map and drives them each frame. Execute, update, input and the draw
 * passes walk the active list in insertion order. A single-type action added while its type is
 * active waits in a pool, and execute moves it in once no active action of that type remains.
 * mChange is cleared at the start of each pass and set by add, remove or clear, so a pass whose
 * action changes the list stops iterating.
 */
using System;
using System.Collections.Generic;
using TelteRen.GameTree.Maps;
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace TelteRen.GameTree.Action
{
	/// <summary>
	/// Менеджер действий
	/// </summary>
	public class AManagerAction
	{
		readonly AWorldMap mMap;

		readonly List<AAction> mActions = new List<AAction>();
		readonly List<AAction> mPools = new List<AAction>();

		bool mChange;

		#region Methods

		public AManagerAction(AWorldMap map)
		{
			this.mMap = map;
		}

		public void clear()
		{
			mActions.Clear();
			mPools.Clear();
			mChange = true;
		}
		
		/// <summary>
		/// Returns true if isBusy was passed in or any onExecute returned true; later actions
		/// receive the raised flag.
		/// </summary>
		public bool execute(TimeSpan gameTime, bool isBusy)
		{
			mChange = false;
			bool isRemove = false;
			bool isBusySet = isBusy;
			foreach (var action in mActions)
			{
				if (action.onExecute(gameTime, mMap, isBusySet))
					isBusySet = true;

				if (action.isDeleted())
					isRemove = true;

				if (mChange)
					break;
			}
			// Removes deleted actions one at a time and restarts the scan, because changing a List
			// inside foreach throws.
			while (isRemove)
			{
				isRemove = false;
				foreach (var action in mActions)
				{
					if (action.isDeleted())
					{
						mActions.Remove(action);
						isRemove = true;
						break;
					}
				}
			}

			var findPool = mPools.Count > 0;
			// Promotes pooled actions one at a time; e.g. with two pooled of type T and no active
			// T, the first moves in and the second stays, as isAction now finds T.
			while (findPool)
			{
				findPool = false;
				foreach (AAction action in mPools)
				{
					if (isAction(action.GetType()))
						continue;
					mPools.Remove(action);
					findPool = true;
					mActions.Add(action);
					break;
				}
			}

			return isBusySet;
		}

		public void add(AAction action)
		{
			// The same instance already active or pooled is ignored.
			if (mActions.IndexOf(action) >= 0 || mPools.IndexOf(action) >= 0)
				return;
			mChange = true;
            if (action.onIsSingle() && isAction(action.GetType()))
				mPools.Add(action);
			else
				mActions.Add(action);
		}

		public bool remove(Type type)
		{
			var removedActive = removeType(type, mActions);
			var removedPooled = removeType(type, mPools);
			if (removedActive || removedPooled)
				mChange = true;
			return removedActive || removedPooled;
		}

		/// <summary>
		/// Matches the exact runtime type, so subclasses are not removed; the scan restarts after
		/// each removal.
		/// </summary>
		bool removeType(Type type, List<AAction> list)
		{
			bool isRemoved = false;
			bool isRemove = true;
			while (isRemove)
			{
				isRemove = false;
				foreach (AAction action in list)
				{
					if (action.GetType() == type)
					{
						list.Remove(action);
						isRemove = true;
						isRemoved = true;
						break;
					}
				}
			}

			return isRemoved;
		}

		/// <summary>
		/// Only active actions are checked, not pooled ones.
		/// </summary>
		public bool isAction(Type type)
		{
			foreach (AAction action in mActions)
			{
				if (action.GetType() == type)
					return true;
			}

			return false;
		}

		public AAction findAction(Type type)
		{
			foreach (var action in mActions)
			{
				if (action.GetType() == type)
					return action;
			}
			return null;
		}

		public void drawBefore(ASpriteBatch spriteBatch, AViewCamera camera)
		{
			mChange = false;

			// The additive batch draws first, then the normal one.
			spriteBatch.beginAdditive();
			foreach (AAction action in mActions)
			{
				action.onRenderAdditiveBeforeFirst(spriteBatch, mMap, camera);

				if (mChange)
					break;
			}
			spriteBatch.end();

			spriteBatch.begin();
			foreach (AAction action in mActions)
			{
				action.onRenderBefore(spriteBatch, mMap, camera);

				if (mChange)
					break;
			}
			spriteBatch.end();
		}

		public void draw(ASpriteBatch spriteBatch, AViewCamera camera)
		{
			mChange = false;

			spriteBatch.begin();
			foreach (AAction action in mActions)
			{
				action.onRender(spriteBatch, mMap, camera);

				if (mChange)
					break;
			}
			spriteBatch.end();
		}

		public void drawAfter(ASpriteBatch spriteBatch, AViewCamera camera)
		{
			mChange = false;

			spriteBatch.begin();
			foreach (AAction action in mActions)
			{
				action.onRenderAfter(spriteBatch, mMap, camera);

				if (mChange)
					break;
			}
			spriteBatch.end();

			spriteBatch.beginAdditive();
			foreach (AAction action in mActions)
			{
				action.onRenderAdditive(spriteBatch, mMap, camera);

				if (mChange)
					break;
			}
			spriteBatch.end();
		}

		public void update(TimeSpan gameTime)
		{
			mChange = false;

			foreach (AAction action in mActions)
			{
				action.onUpdate(gameTime, mMap);

				if (mChange)
					return;
			}
		}

		public bool handleInput(AInputDevice input)
		{
			mChange = false;

			foreach (AAction action in mActions)
			{
				// The first action that handles the input stops it, so earlier actions have
				// priority.
				if (action.onHandleInput(input, mMap))
					return true;

				if (mChange)
					break;
			}
			return false;
		}

		/// <summary>
		/// Вызывает после изменения размера экрана
		/// </summary>
		public void resize()
		{
			foreach (AAction action in mActions)
				action.onResize();
		}

		#endregion
	}
}
