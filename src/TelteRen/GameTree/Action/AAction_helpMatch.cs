/*
 * Shows hint arrows for possible growth moves. On each map change it scans every valid cell
 * holding an object and asks that object, for each ABoard.ray neighbour, which growth type it
 * offers; results go into mGrowrhs. Every 2 seconds showNext hides the current arrows and shows
 * those of the next type in the cycle up, down, forward, laterally that has entries. Arrows are
 * pooled APointMatch elements reused by cell pair, and each flags itself deleted when its hide
 * animation ends.
 */
using System;
using TelteRen.GameTree.GameObject;
using TelteRen.GameTree.Maps;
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
	/// Варианты замены и их отрисовка
	/// </summary>
	public class AAction_helpMatch : AAction
	{
		#region Fields

		readonly ACollectionConstLength<APointMatch> mPoints = new ACollectionConstLength<APointMatch>(20);
		readonly ACollectionConstLength<APointGrowrh> mGrowrhs = new ACollectionConstLength<APointGrowrh>(20);
		TimeSpan mTime = TimeSpan.Zero;
		int mChangeID;
		ETypeGrowrh mTypeShow;
		bool mSoundStart;
		const int cTime = 2000;

		#endregion

		#region Methods

		public AAction_helpMatch()
		{
			//NOTE empty
		}

		public override bool onIsSingle()
		{
			return true;
		}

		public override bool onExecute(TimeSpan gameTime, AWorldMap map, bool isBusy)
		{
			// Only one deleted point is removed per call, and the rest of the step is skipped,
			// because removal shifts indexes and makes count stale; later frames purge the rest.
			int count = mPoints.count;
			for (int index = 0; index < count; index++)
			{
				//NOTE удяляем лишние
				if (mPoints[index].isDeleted())
				{
					mPoints.remove(index);
					return false;
				}
			}

			// The flag is armed whenever the pool is empty, so the pop sound plays once each time
			// arrows reappear after all were gone.
			if (count == 0)
				mSoundStart = true;
			if (mSoundStart && count > 0)
			{
				gSound.playOne("pop_top");
				mSoundStart = false;
			}

			// On a change the options are rebuilt, old arrows hide quickly, and the timer
			// restarts, so new hints appear a full 2 seconds later.
			if (mChangeID != map.changeID)
			{
				mChangeID = map.changeID;
				createGrowrh(map);
				clearFast();
				mTime = TimeSpan.Zero;
			}

			mTime += gameTime;
			if (mTime.TotalMilliseconds > cTime)
			{
				mTime = TimeSpan.Zero;
				showNext();
			}

			return false;
		}

		void createGrowrh(ABoard map)
		{
			mGrowrhs.clear();

			bool isSelected = map.isSelected();

			int w = map.width;
			int h = map.height;
			for (int x = 0; x < w; x++)
			{
				for (int y = 0; y < h; y++)
				{
					var pos = new Point(x, y);
					if (map.isCorrectPos(pos))
					{
						var obj = map.getObject(pos);
						if (obj != null)
						{
							// When any object is selected, only options of selected objects are
							// collected.
							if (!isSelected || obj.onIsSelected())
							{
								foreach (var offset in ABoard.ray)
								{
									var cell = pointExt.add(pos, offset);
									ETypeGrowrh type = obj.onIsGrowrh(cell);
									if (type != ETypeGrowrh.none)
									{
										APointGrowrh pt = mGrowrhs.getNew();
										pt.positionCell = pos;
										pt.positionCellGrowrh = cell;
										pt.typeGrowrh = type;
									}
								}
							}
						}
					}
				}
			}
		}

		void showNext()
		{
			// Arrows of the previous type hide at normal speed, and those of the new type are
			// shown again through addHelp.
			clear();

			if (mGrowrhs.count == 0)
				return;

			// Steps through the cycle until a type with at least one entry is found; e.g. from up
			// with only laterally entries it tries down, forward, then laterally.
			do
			{
				mTypeShow = nextGrowrh(mTypeShow);
			} while (isTypeGrowrh(mTypeShow) == false);

			int count = mGrowrhs.count;
			for (int index = 0; index < count; ++index)
			{
				APointGrowrh pt = mGrowrhs[index];
				if (pt.typeGrowrh == mTypeShow)
				{
					addHelp(pt.positionCell, pt.positionCellGrowrh);
				}
			}
		}

		/// <summary>
		/// none and any unlisted value restart the cycle at up.
		/// </summary>
		ETypeGrowrh nextGrowrh(ETypeGrowrh type)
		{
			switch (type)
			{
				case ETypeGrowrh.up:
					return ETypeGrowrh.down;
				case ETypeGrowrh.down:
					return ETypeGrowrh.forward;
				case ETypeGrowrh.forward:
					return ETypeGrowrh.laterally;
				case ETypeGrowrh.laterally:
					return ETypeGrowrh.up;
				case ETypeGrowrh.none:
					return ETypeGrowrh.up;
			}
			return ETypeGrowrh.up;
		}

		bool isTypeGrowrh(ETypeGrowrh type)
		{
			int count = mGrowrhs.count;
			for (int index = 0; index < count; ++index)
			{
				APointGrowrh pt = mGrowrhs[index];
				if (pt.typeGrowrh == type)
					return true;
			}
			return false;
		}

		public override void onRender(ASpriteBatch spriteBatch, AWorldMap map, AViewCamera camera)
		{
			float depth = 0.1f;
			foreach (APointMatch point in mPoints)
				point.render(spriteBatch, camera, depth);
		}

		#region Helpers

		/// <summary>
		/// Очищает экран
		/// </summary>
		protected void clear()
		{
			int count = mPoints.count;
			for (int index = 0; index < count; index++)
				mPoints[index].hide();
		}

		protected void clearFast()
		{
			int count = mPoints.count;
			for (int index = 0; index < count; index++)
				mPoints[index].hideFast();
		}

		/// <summary>
		/// Reuses the arrow already tied to the same source and target cells, so re-showing
		/// restarts its animation instead of adding a duplicate.
		/// </summary>
		protected void addHelp(Point positionCell, Point positionCellGrowrh)
		{
			APointMatch point = null;
			int count = mPoints.count;
			for (int index = 0; index < count; ++index)
			{
				APointMatch pt = mPoints[index];
				if (pt.positionCell == positionCell &&
					pt.positionCellGrowrh == positionCellGrowrh)
				{
					point = pt;
					break;
				}
			}

			if (point == null)
				point = mPoints.getNew();

			point.show(positionCell, positionCellGrowrh);
		}

		#endregion

		#endregion

		/// <summary>
		/// One recorded growth option: the source cell, the neighbouring target cell and the growth
		/// type.
		/// </summary>
		class APointGrowrh : AElementConstLength
		{
			public Point positionCell = Point.Zero;
			public Point positionCellGrowrh = Point.Zero;
			public ETypeGrowrh typeGrowrh;
		}
	}
}
