/*
 * Map background hooks. The base class draws nothing and ignores win and jitter events.
 * AMapBackground_landMount1 draws a full-screen image, then additive cloud layers, then the board
 * ground, and it adds extra cloud layers when the level is won.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;

using Obbelia;
using Obbelia.SystemProgram;

using TelteRen.UI;
using TelteRen.GameTree.Maps;

namespace TelteRen.GameTree.MapBackground
{
	public class AMapBackground
	{
		#region construct
		public AMapBackground()
		{
			
		}
		#endregion

		#region public

		public virtual void onDraw(ASpriteBatch spriteBatch, AViewCamera camera, ABoard map, AGround ground)
		{
		}
		public virtual void onLevelWins()
		{
		}
		public virtual void onEffectJitter()
		{
		}
		#endregion
	}

	public class AMapBackground_landMount1 : AMapBackground
	{
		#region private
		
		private readonly List<ASkyStars> mClouds = new List<ASkyStars>();
		
		#endregion

		#region construct
		public AMapBackground_landMount1()
		{
			appendClouds(mClouds);
		}
		#endregion
		
		private void appendClouds(List<ASkyStars> list)
		{
			// The background starts with four cloud layers.
			for (int i = 0; i < 4; i++) list.Add(new ASkyStars(sprite.cloud_stars, 256, 32));
		}

		#region override
		#region ABackground
		public override void onDraw(ASpriteBatch spriteBatch, AViewCamera camera, ABoard map, AGround ground)
		{
			int vw = ASpriteBatch.viewPort.X;
			int vh = ASpriteBatch.viewPort.Y;

			spriteBatch.begin();
			
			int size = 10;
			// The image overlaps each screen edge by 10 px. An 800×480 viewport gives the
			// rectangle (-10, -10, 820, 500).
			spriteBatch.drawSprite(sprite.background_screen, new Rectangle(-size, -size, vw + size * 2, vh + size * 2), Color.White, 0, Vector2.Zero, 1);
			
			spriteBatch.end();
			
			// Three separate batches keep the layers in order: the opaque image, then additive
			// clouds at 0.9, then the ground at 0.5.
			spriteBatch.beginAdditive();
			
			foreach (var item in mClouds)
				item.render(spriteBatch, 0.9f);
			
			spriteBatch.end();
			
			spriteBatch.begin();
			ground.renderBoard(spriteBatch, camera, 0.5f);
			spriteBatch.end();
		}
		
		public override void onEffectJitter()
		{
		}
		public override void onLevelWins()
		{
			// Each win adds 120 layers (100 green, 20 red). Nothing here removes them, so repeated
			// wins keep adding more.
			for (int i = 0; i < 100; i++) mClouds.Add(new ASkyStars(sprite.cloud_stars_green, 256, 32));
			for (int i = 0; i < 20; i++) mClouds.Add(new ASkyStars(sprite.cloud_stars_red, 256, 32));
		}
		#endregion
		#endregion
    }
}
