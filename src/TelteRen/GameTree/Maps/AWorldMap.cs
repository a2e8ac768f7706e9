/*
 * Game board that owns the particles, camera, action manager, map effects and ground, and keeps a
 * list of game objects. draw() renders the background or ground, then objects on interior cells in
 * row order, then listed objects in a normal pass and again in an additive pass. drawAfter()
 * layers actions and particles on top. While mObjects is being enumerated, mBlocking diverts newly
 * added objects to mSyncObjects, and updateSlow() merges them and removes objects that flag
 * themselves deleted.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using Obbelia;
using Obbelia.SystemProgram;
using Obbelia.GraphicsElement;

using TelteRen.Particles;

using TelteRen.Level;
using TelteRen.GameTree.MapBackground;
using TelteRen.GameTree.Action;
using TelteRen.GameTree.GameObject;

namespace TelteRen.GameTree.Maps
{
	public class AWorldMap : ABoard
	{
		public readonly AParticleEngine particle;
		public readonly AViewCamera camera;
		public readonly AManagerAction action;
		public readonly AMapEffect effect;
		public readonly AGround ground;

		public IScenario scenario = null;
		public AMapBackground background = null;

		/// <summary>
		/// Modifying a List&lt;T&gt; while a foreach walks it throws InvalidOperationException, so
		/// this flag is true exactly while such loops run.
		/// </summary>
		private bool mBlocking = false;
		private List<AGameObject> mObjects = new List<AGameObject>();
        /// <summary>
        /// Objects added while blocking wait here until the next updateSlow().
        /// </summary>
        private List<AGameObject> mSyncObjects = new List<AGameObject>();

		#region construct
		public AWorldMap(AParticleFactory particleFactory)
		{
			this.particle = new AParticleEngine(particleFactory);
			this.camera = new AViewCamera(this);
			this.action = new AManagerAction(this);
			this.effect = new AMapEffect(this);
			this.ground = new AGround(this);
		}
        #endregion

		#region method
		public void draw(ASpriteBatch spriteBatch)
		{	
			mBlocking = true;

			// The cell loop runs over 1..width-2 and 1..height-2, so border cells are never drawn
			// here.
			int pw = width - 1;
			int ph = height - 1;

			// drawing ground

			if (background != null) background.onDraw(spriteBatch, camera, this, ground);
			else ground.draw(spriteBatch, camera);
			
			// Action underlays go after the ground and before the objects.
			action.drawBefore(spriteBatch, camera);
			
			spriteBatch.begin();
			
			// drawing game object

			float depth = AViewCamera.depth();
			// Each drawn object is placed 0.004 deeper, so the third object drawn sits at depth()
			// + 0.008.
			float add = 0.004f;

			for (int j = 1; j < ph; j++)
				for (int i = 1; i < pw; i++)
				{
					Point pt = new Point(i, j);
					if (isCorrectPos(pt))
					{
						AGameObject gameObject = getObject(pt) as AGameObject;
						if (gameObject != null)
						{
							gameObject.renderOnce(spriteBatch, camera, depth);
							depth += add;
						}
					}
				}
			
			foreach (AGameObject gameObject in mObjects)
			{
				if (gameObject == null) continue;
				// Depth only advances when renderOnce reports that it drew something.
				if (gameObject.renderOnce(spriteBatch, camera, depth)) depth += add;
			}
				
			spriteBatch.end();

			// drawing game object additive

			spriteBatch.beginAdditive();
			
			// The additive pass restarts from the base depth.
			depth = AViewCamera.depth();
			foreach (AGameObject gameObject in mObjects)
			{
				if (gameObject == null) continue;
				if (gameObject.renderAddiveOnce(spriteBatch, camera, depth)) depth += add;
			}
			
			spriteBatch.end();

			// end drawing

			mBlocking = false;
		}
		public void drawAfter(ASpriteBatch spriteBatch)
		{
			mBlocking = true;

			// Order matters for layering: actions first, then particles, then action overlays on
			// top.
			action.draw(spriteBatch, camera);
			particle.draw(spriteBatch, camera);
			action.drawAfter(spriteBatch, camera);
			
			mBlocking = false;
		}
		#endregion

		#region override method
		/// <summary>
		/// The background is kept. The lists, actions, scenario and particles are reset.
		/// </summary>
		protected override void onClear()
		{
			mObjects.Clear();
            mSyncObjects.Clear();

			action.clear();
			scenario = null;
			particle.clearParticle();
		}
		
		protected override bool onAddObject(ABaseObject obj, Point ptCell)
		{
			AGameObject gameObj = obj as AGameObject;
			if (gameObj == null) return false;
			
			// Only an AGameObject that accepts push_map joins a list. Any other object is refused.
			if (gameObj.push_map(this, ptCell))
			{
				if (mBlocking) mSyncObjects.Add(gameObj);
				else mObjects.Add(gameObj);
				return true;
			}
			return false;
		}
		protected override bool onRemoveObject(ABaseObject obj, Point ptCell)
		{
			AGameObject gameObj = obj as AGameObject;
			if (gameObj == null) return false;
			
			// Only detaches from the map. Removal from mObjects happens in updateSlow().
			return gameObj.pop_map(this);
		}
        #endregion

		#region public
		public void update(TimeSpan gameTime)
		{
			mBlocking = true;
			
			foreach (AGameObject obj in mObjects)
				obj.onUpdate(gameTime);
			
			// Particles, actions and effects run after blocking ends, so anything they add goes
			// straight into mObjects.
			mBlocking = false;
			
			particle.update(gameTime);
			action.update(gameTime);
			effect.update(gameTime);
		}
		public void updateSlow(TimeSpan gameTime)
		{
			// Pending objects are merged first, so they get their slow update in this same call.
			if(mSyncObjects.Count > 0)
            {
                mObjects.AddRange(mSyncObjects);
                mSyncObjects.Clear();
            }
            
            bool deleted = false;
			mBlocking = true;

			foreach (AGameObject gameObj in mObjects)
			{
				gameObj.onUpdateSlow(gameTime);
                if (gameObj.isDeleted()) deleted = true;
			}
			
			mBlocking = false;
            
            // Only runs if some object flagged itself during the slow pass. Each pass removes one
            // object and breaks right after List.Remove, before the enumerator moves on. The scan
            // then restarts until no flagged object remains.
            while(deleted)
            {
                deleted = false;
                foreach (AGameObject gameObj in mObjects)
                {
                    if (gameObj.isDeleted())
                    {
                        Point pt = positionObject(gameObj);
                        if (!pt.isEmpty()) removeObject(gameObj, pt);
                        mObjects.Remove(gameObj);

                        // Called after the object has left both the board and the list, and
                        // outside blocking.
                        gameObj.onDeleted();
                        
                        deleted = true;
                        break;
                    }
                }
            }
		}
        #endregion
    }
}
