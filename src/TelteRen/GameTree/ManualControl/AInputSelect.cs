/*
 * Turns single-touch input into cell gestures on the map and reports them through events. The
 * first touch frame raises signal_pushDown, and later frames of the same touch raise signal_move
 * with the map position. Lifting the finger raises signal_pushUp and then either signal_click or
 * signal_swap from the first cell to the last cell. render() marks the pressed cell and the touch
 * point while a press is active. reset() during a press makes the rest of that touch be ignored.
 */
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
    #region delegate
    // cell click
    public delegate void eventCellClick(Point ptCell);

    // cell swap
    public delegate void eventCellSwap(Point ptCell1, Point ptCell2);

    // move
    public delegate void eventMove(Vector2 position);
	#endregion

	public class AInputSelect
    {
		#region private
		private readonly AWorldMap mMap;

		/// <summary>
		/// Set when reset() interrupts a press, and cleared only once a frame reports no touch.
		/// </summary>
		private bool mReset = false;
		private bool mPushDown = false;

		private Point mTouch = Point.Zero;
		
		/// <summary>
		/// mCell is the touched cell, or empty when the touch is off the map. mLastCell is always
		/// clamped into the grid, and mFirstCell is the value mCell had on the first frame.
		/// </summary>
		private Point mCell = pointExt.empty();
		private Point mFirstCell = pointExt.empty();
		private Point mLastCell = pointExt.empty();
		#endregion

		#region signals
		public event eventCellClick signal_pushDown;
		public event eventMove signal_move;
		public event eventCellClick signal_pushUp;

		public event eventCellClick signal_click;
		public event eventCellSwap signal_swap;
		#endregion
		
		#region construct
		public AInputSelect(AWorldMap map)
        {
            mMap = map;
        }
		#endregion

		#region public
		public void render(ASpriteBatch spriteBatch)
		{
			if (mPushDown)
			{
				Vector2 position = mMap.camera.cellToPosition(mCell);
				Vector2 screen = mMap.camera.positionToScreen(position);
				float scale = mMap.camera.positionToScale(position);
				spriteBatch.drawSprite(sprite.ground_white, screen, Color.Blue, 0, new Vector2(64), ASpriteBatch.scale * scale * 1.3f, 0);

				int size = 10;
				Rectangle rect = new Rectangle(mTouch.X - size, mTouch.Y - size, size * 2, size * 2);
				spriteBatch.primitives.drawRectangle(rect, Color.Indigo);
			}
		}

		public bool handleInput(AInputDevice input)
		{
			int index = input.touchIndex();
			// While the interrupted touch continues, input is not handled. The block ends on the
			// first frame with no touch.
			if (mReset)
			{
				if (index < 0) mReset = false;
				return false;
			}
			
			bool handled = true;
			
			if (index >= 0)
			{
				// find cell
				mTouch = input.touch(index);

				Vector2 position = mMap.camera.screenToPosition(mTouch);
				mLastCell = mMap.camera.positionToCell(position);

				// Off the map, mCell becomes empty and the last cell is clamped. On a map 8 cells
				// wide, X = -2 becomes 0 and X = 11 becomes 7, so a drag past the edge ends on an
				// edge cell.
				if (mMap.isCorrectPos(mLastCell)) mCell = mLastCell;
				else
				{
					mCell = pointExt.empty();
					mLastCell.X = MathHelper.Clamp(mLastCell.X, 0, mMap.width - 1);
					mLastCell.Y = MathHelper.Clamp(mLastCell.Y, 0, mMap.height - 1);
				}

				// init holds the previous press state, which is how the first frame of a touch is
				// told apart from the following ones.
				bool init = mPushDown;
				mPushDown = true;
				
				// first press
				if (!init)
				{
					mFirstCell = mCell;
					
					// signal pushDown
					if (signal_pushDown != null) signal_pushDown(mFirstCell);
				}
				else
				{
					// signal move
                    if (signal_move != null) signal_move(position);
				}
			}
			else
			{
				// A frame without a touch is never reported as handled, even when it fires the
				// release events.
				handled = false;
				if (mPushDown)
				{
					// signal pushUp
                    mPushDown = false;
                    if (signal_pushUp != null) signal_pushUp(mLastCell);
					
					// Releasing off the map or on the starting cell counts as a click on the
					// starting cell, provided a click handler is subscribed. Otherwise the swap
					// branch runs, and it fires only when the first and last cells differ.
					if ((mCell.isEmpty() || mFirstCell == mCell) && signal_click != null)
					{
						// signal click cell
						signal_click(mFirstCell);
					}
					else
					{
						// signal swap cells
						if (mFirstCell != mLastCell)
							if (signal_swap != null) signal_swap(mFirstCell, mLastCell);
                    }
				}
			}
			
			return handled;
		}
		public void reset()
		{
			// Only an active press sets mReset, so a reset with no finger down does not block the
			// next touch.
			if (mPushDown) mReset = true;
            mPushDown = false;

            mFirstCell = pointExt.empty();
            mLastCell = pointExt.empty();
            mCell = pointExt.empty();
		}
		#endregion
    }
}
