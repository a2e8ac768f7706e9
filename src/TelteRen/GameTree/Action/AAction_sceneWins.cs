/*
 * Runs the win scene. On the first execute it places an AFlower on every valid cell whose object
 * is an ANode reporting isLastNode, and plays a sound and vibration pattern once. The scene
 * completes after 10 seconds or after a touch that comes more than 1 second in. Flowers are
 * pooled, reused by cell and drawn at rising depths.
 */
using TelteRen.GameTree.Maps;
using TelteRen.GameTree.GameObject;
using Microsoft.Xna.Framework;
using Obbelia;
using Obbelia.Collections;
using Obbelia.GraphicsElement;
using Obbelia.Helper;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using System;
using System.Collections.Generic;


namespace TelteRen.GameTree.Action
{
	/// <summary>
	/// Победа сцены
	/// </summary>
	public class AAction_sceneWins : AAction
	{
		#region Fields

		const int cTimeWait = 10000;
		const int cTimeWaitExit = 1000;
		static readonly int[] mVibr_show = new int[]{50, 50, 20, 50, 50, 50, 50, 50, 100, 100, 50, 30};

		readonly List<Point> mBossomCells = new List<Point>();
		readonly ACollectionConstLength<AFlower> mFlowers = new ACollectionConstLength<AFlower>(20);
		TimeSpan mTime = TimeSpan.Zero;
		bool mClose;
		int mChangeID;

		bool mFirst = true;

		#endregion

		#region Methods

		public AAction_sceneWins()
		{}

		public override bool onIsSingle()
		{
			return true;
		}

		public override bool onHandleInput(AInputDevice input, AWorldMap map)
		{
			if (mClose)
				return true;

			// Touches in the first second are ignored; once closed, all input is consumed.
			if (input.touchIndex() >= 0 && mTime.TotalMilliseconds > cTimeWaitExit)
			{
				mClose = true;
				return true;
			}
			return false;
		}

		public override bool onExecute(TimeSpan gameTime, AWorldMap map, bool isBusy)
		{
			int count = mFlowers.count;

			// Removes one deleted flower per call and returns, since removal shifts indexes.
			for (int index = 0; index < count; index++)
			{
				//NOTE удяляем лишние
				if (mFlowers[index].isDeleted())
				{
					mFlowers.remove(index);
					return false;
				}
			}

			mTime += gameTime;
			// Either the timeout or a close completes the scene; mTime is reset but mClose stays
			// set.
			if (mTime.TotalMilliseconds > cTimeWait || mClose)
			{
				mTime = TimeSpan.Zero;
				map.scenario.sceneCompleted();
				return false;
			}

			// A stored nonzero changeID stops the scan repeating; while the map's changeID is 0 it
			// reruns each call, and mFirst still limits sound and vibration to once.
			if (mChangeID == 0)
			{
				mChangeID = map.changeID;
				showFlowers(map);

				if (mFirst)
				{
					mFirst = false;
                    gSound.playOne("fuzz_out");
					gVibration.playOne(mVibr_show);
				}
			}

			return false;
		}

		void showFlowers(AWorldMap map)
		{
			mBossomCells.Clear();

			int h = map.height;
			for (int y = 0; y < h; y++)
			{
				int w = map.width;
				for (int x = 0; x < w; x++)
				{
					Point pos = new Point(x, y);
					if (map.isCorrectPos(pos) == false)
						continue;
					ANode node = map.getObject(pos) as ANode;
					if (node == null)
						continue;
					if (node.isLastNode() == false)
						continue;

					mBossomCells.Add(pos);
				}
			}

			//NOTE все, что осталось скрываем
			foreach (AFlower flower in mFlowers)
				flower.hide();


			//NOTE добавляем новые метки
			foreach (Point cell in mBossomCells)
				addFlower(cell);
		}


		void addFlower(Point positionCell)
		{
			AFlower flower = null;
			int count = mFlowers.count;
			for (int index = 0; index < count; ++index)
			{
				AFlower pt = mFlowers[index];
				if (pt.positionCell == positionCell)
				{
					flower = pt;
					break;
				}
			}

			if (flower == null)
				flower = mFlowers.getNew();

			flower.show(positionCell);
		}

		public override void onRenderAfter(ASpriteBatch spriteBatch, AWorldMap map, AViewCamera camera)
		{
			// Depth rises 0.02 per flower in pool order, e.g. the third flower draws at 0.04.
			float depth = 0f;
			foreach (AFlower flower in mFlowers)
			{
				flower.render(spriteBatch, camera, depth);
				depth += 0.02f;
			}
		}

		#endregion
	}
}
