/*
 * Searches for ways the board can grow, depth first, and keeps a private ASimpleBoard copy that
 * ARenderBoard draws as move hints. start copies the real board and pushes every one-step growth
 * as a saved state. update then pops states in time-limited batches, trying growth around the
 * popped cell or falling back to a full-board sweep, until the board is full or no states remain.
 * recalc restarts the search when it has not finished, or when the real board no longer agrees
 * with the copy. ARenderBoard turns the copy into pooled node and ray cells.
 */
using System;
using System.Collections.Generic;
using Obbelia;
using Obbelia.Helper;
using Obbelia.SystemProgram;
using TelteRen.GameTree.Maps;
using Microsoft.Xna.Framework;
using Obbelia.Collections;
using TelteRen.GameTree.GameObject;

namespace TelteRen.GameTree.Action.findMove
{
	public class AMiscalculation
	{
		const int cCountIteration = 30;
		ASimpleBoard mBoard;
		bool mComleted;
		byte[] mBufferCalc;
		byte[] mBufferAll;
		byte[] mBuffer;
		/// <summary>
		/// A stack of saved board snapshots with the cell where each growth happened, used last-in
		/// first-out.
		/// </summary>
		readonly ACollectionConstLength<AStateBoard> mState = new ACollectionConstLength<AStateBoard>(300);
		TimeSpan mTMN = TimeSpan.Zero;

		public AMiscalculation()
		{
		}

		/// <summary>
		/// Once the search has finished, the copy is compared cell by cell and the search is
		/// restarted at the first difference: a new object on a free cell, a different enabled
		/// state, a different root, or a parent node that no longer has this cell as a child or
		/// growth.
		/// </summary>
		public void recalc(ABoard board)
		{
			if (this.mBoard == null)
			{
				this.mBoard = new ASimpleBoard(board);
				this.mComleted = false;
			}
			if (!this.mComleted)
			{
				this.start(board);
				return;
			}
			for (int y = 0; y < board.height; y++)
			{
				for (int x = 0; x < board.width; x++)
				{
					Point ptPos = new Point(x, y);
					if (board.isObject(ptPos) && this.mBoard.isFree(ptPos))
					{
						this.start(board);
						return;
					}
					if (board.isEnabled(ptPos) != this.mBoard.isEnabled(ptPos))
					{
						this.start(board);
						return;
					}
					if (board.getObject(ptPos) is ARootNode != this.mBoard.isRoot(ptPos))
					{
						this.start(board);
						return;
					}
					Point ptParent = this.mBoard.getParentCell(ptPos);
					// Point.Zero means no parent here, so those cells skip the link check.
					if (ptParent != Point.Zero)
					{
						var nodeParent = board.getObject(ptParent) as ANode;
						if (nodeParent != null && !nodeParent.isChild(ptPos) && !nodeParent.isGrowrh(ptPos))
						{
							this.start(board);
							return;
						}
					}
				}
			}
		}

		public void start(ABoard board)
		{
			if (this.mBoard == null)
				this.mBoard = new ASimpleBoard(board);
			else this.mBoard.fromBoard(board);
			this.mComleted = false;
			this.mState.clear();
			this.growrhBoardAll();
		}

		public ASimpleBoard currentBoard
		{
			get { return this.mBoard; }
		}

		/// <summary>
		/// gameTime is not used; each call runs batches of 30 steps until 10 ms of wall-clock time
		/// has passed. The time is checked only between batches, so one call can run past 10 ms.
		/// </summary>
		public void update(TimeSpan gameTime)
		{
			if (this.mComleted || this.mBoard == null)
				return;
			int countDelay = 10;
			DateTime date = DateTime.Now;
			while ((DateTime.Now - date).TotalMilliseconds < countDelay)
			{
				for (int i = 0; i < cCountIteration; i++)
				{
					this.calcOne();
					if (this.mComleted)
						return;
				}
			}
		}

		protected void completed()
		{
			this.mComleted = true;
			this.mState.clear();
		}

		protected void calcOne()
		{
			if (this.mBoard.isFull())
			{
				this.completed();
				return;
			}
			// The last entry is popped, so the search goes depth first.
			int count = this.mState.count - 1;
			if (count < 0)
			{
				this.completed();
				return;
			}
			if (this.mBufferCalc == null)
				this.mBufferCalc = new byte[this.mBoard.dataSize()];
			AStateBoard state = this.mState[count];
			// The snapshot is copied out before remove, because pushBoard below may reuse that
			// same state slot through getNew and overwrite its data.
			state.data.CopyTo(this.mBufferCalc, 0);
			Point ptCell = state.cell;
			this.mState.remove(count);
			this.mBoard.restoreData(this.mBufferCalc);
			bool variant = false;
			foreach (Point pt in ABoard.ray)
			{
				Point ptAdress = ptCell.add(pt);
				if (this.mBoard.isCorrectPos(ptAdress) && this.growrhBoard(ptAdress, this.mBufferCalc))
					variant = true;
			}
			// If no growth worked around the popped cell, every cell of the restored board is
			// tried instead.
			if (!variant)
				this.growrhBoardAll();
		}

		private void growrhBoardAll()
		{
			if (this.mBufferAll == null)
				this.mBufferAll = new byte[this.mBoard.dataSize()];
			// The snapshot lets growrhBoard undo each trial growth and leave the board as it was
			// before the sweep.
			this.mBoard.saveData(this.mBufferAll);
			for (int y = 0; y < this.mBoard.height; y++)
			{
				for (int x = 0; x < this.mBoard.width; x++)
				{
					Point ptPos = new Point(x, y);
					if (this.mBoard.isCorrectPos(ptPos))
						this.growrhBoard(ptPos, this.mBufferAll);
				}
			}
		}

		/// <summary>
		/// Tries the four growth kinds in turn; each success is pushed as a new state and then
		/// undone from data, so the tries never build on each other.
		/// </summary>
		private bool growrhBoard(Point ptCell, byte[] data)
		{
			bool variant = false;
			if (this.mBoard.growrh(ptCell, ETypeGrowrh.up))
			{
				this.pushBoard(ptCell);
				this.mBoard.restoreData(data);
				variant = true;
			}
			if (this.mBoard.growrh(ptCell, ETypeGrowrh.down))
			{
				this.pushBoard(ptCell);
				this.mBoard.restoreData(data);
				variant = true;
			}
			if (this.mBoard.growrh(ptCell, ETypeGrowrh.forward))
			{
				this.pushBoard(ptCell);
				this.mBoard.restoreData(data);
				variant = true;
			}
			if (this.mBoard.growrh(ptCell, ETypeGrowrh.laterally))
			{
				this.pushBoard(ptCell);
				this.mBoard.restoreData(data);
				variant = true;
			}
			return variant;
		}

		protected void pushBoard(Point ptCell)
		{
			if (this.mBuffer == null)
				this.mBuffer = new byte[this.mBoard.dataSize()];
			this.mBoard.saveData(this.mBuffer);
			// Slots are reused, and their data array is only allocated the first time a slot is
			// used.
			AStateBoard state = this.mState.getNew();
			state.cell = ptCell;
			if (state.data == null)
				state.data = new byte[this.mBoard.dataSize()];
			this.mBuffer.CopyTo(state.data, 0);
		}
	}

	public class ARenderBoard
	{
		readonly ACollectionConstLength<ACellNode> mNodes = new ACollectionConstLength<ACellNode>(64);
		readonly ACollectionConstLength<ACellRay> mRays = new ACollectionConstLength<ACellRay>(200);

		public ARenderBoard()
		{
		}

		/// <summary>
		/// Every existing cell is first told to hide and finished cells are dropped. Each node in
		/// the copy that is not on a map object is then shown again with its ray to the parent,
		/// which cancels the hide for cells that are still part of the result. The ray is marked
		/// root when the parent cell holds a map object.
		/// </summary>
		public void updateRender(AWorldMap map, ASimpleBoard board)
		{
			this.hideDelete<ACellNode>(this.mNodes);
			this.hideDelete<ACellRay>(this.mRays);
			int sx = board.width;
			int sy = board.height;
			for (int y = 0; y < sy; y++)
			{
				for (int x = 0; x < sx; x++)
				{
					Point ptPos = new Point(x, y);
					if (board.isCorrectPos(ptPos) && board.isNode(ptPos) && !map.isObject(ptPos))
					{
						Point ptPPos = board.getParentCell(ptPos);
						bool rootParent = map.isObject(ptPPos);
						this.makeNode(ptPos);
						this.makeRay(ptPPos, ptPos, rootParent);
					}
				}
			}
		}

		public void render(ASpriteBatch spriteBatch, AViewCamera camera)
		{
			// Rays are drawn at depth 0.5 and nodes at 0.2, so the two layers keep a fixed order.
			foreach (ACellRay cell in this.mRays)
				cell.render(spriteBatch, camera, 0.5f);
			foreach (ACellNode cell in this.mNodes)
				cell.render(spriteBatch, camera, 0.2f);
		}

		void hideDelete<T>(ACollectionConstLength<T> list) where T : ACell, new()
		{
			bool found = false;
			foreach (ACell cell in list)
			{
				cell.onHide();
				if (cell.isDeleted())
					found = true;
			}
			// Removes one deleted cell per pass and rescans from the start, until a pass finds
			// none.
			while (found)
			{
				found = false;
				for (int i = 0; i < list.count; i++)
				{
					if (list[i].isDeleted())
					{
						list.remove(i);
						found = true;
						break;
					}
				}
			}
		}

		void makeNode(Point ptCell)
		{
			ACellNode node = null;
			foreach (ACellNode item in this.mNodes)
			{
				if (item.isCompare(ptCell))
				{
					node = item;
					break;
				}
			}
			// The pool only gives a new slot when no live match and no deleted cell was found.
			if (node == null)
				node = this.mNodes.getNew();
			node.show(ptCell);
		}

		void makeRay(Point ptParentCell, Point ptCell, bool bRoot)
		{
			ACellRay ray = null;
			foreach (ACellRay item in this.mRays)
			{
				if (item.isCompare(ptParentCell, ptCell, bRoot))
				{
					ray = item;
					break;
				}
			}
			if (ray == null)
				ray = this.mRays.getNew();
			ray.show(ptParentCell, ptCell, bRoot);
		}
	}
}
