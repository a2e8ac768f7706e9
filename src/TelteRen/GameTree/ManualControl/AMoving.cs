/*
 * Draws a translucent copy of a growable object that follows the finger while the user drags.
 * slot_pushDown picks the object on the pressed cell and anchors it at that cell's position.
 * slot_move updates the position and fades the copy in with distance, and slot_pushUp clears
 * everything.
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
    public class AMoving
    {
		#region private
		private readonly AWorldMap mMap;
		private AGameObject mObjectMove = null;
		private Vector2 mPosition = Vector2.Zero;

		private float mAlpha = 0;
		private Vector2 mPositionHome = Vector2.Zero;
		#endregion
		
		#region construct
		public AMoving(AWorldMap map)
        {
            mMap = map;
		}
        #endregion
		
		#region public
		public void render(ASpriteBatch spriteBatch, float depth)
		{
			// A zero position doubles as "nothing being dragged", together with the null check.
			if(mObjectMove != null && !mPosition.isZero())
			{
				Vector2 screen = mMap.camera.positionToScreen(mPosition);
				float scale = mMap.camera.positionToScale(mPosition);
				mObjectMove.onRenderTo(spriteBatch, screen, Color.White * mAlpha, 0, scale, depth);
			}
		}
        #endregion
		#region slot
		public void slot_pushDown(Point ptCell)
		{
			// Pressing an invalid or empty cell, an object that is not an AGameObject, or one that
			// cannot grow leaves nothing to drag.
			if(!mMap.isCorrectPos(ptCell) || !mMap.isObject(ptCell))
			{
				reset();
				return;
			}

			mObjectMove = mMap.getObject(ptCell) as AGameObject;
			if(mObjectMove == null)
			{
				reset();
				return;
			}
			
			if(!mObjectMove.onIsAvailableGrowrh())
			{
				reset();
				return;
			}

			mAlpha = 0;
			
			mPositionHome = mMap.camera.cellToPosition(ptCell);
			mPosition = mPositionHome;
		}
		public void slot_move(Vector2 position)
		{
			mPosition = position;
			
			// The alpha rises with the distance from home: it reaches 1 at half a sprite size and
			// is clamped to [0.03, 1]. If spriteSize were 128, a drag of 32 would give 0.5.
			float si = (mPositionHome - mPosition).Length() * 2f / AFrameworkSettings.spriteSize;
			mAlpha = MathHelper.Clamp(si, 0.03f, 1);
		}
		public void slot_pushUp(Point ptCell)
		{
			reset();
		}
		
		public void reset()
		{
			mObjectMove = null;
			mPosition = Vector2.Zero;
			mAlpha = 0;
		}
        #endregion
    }
}
