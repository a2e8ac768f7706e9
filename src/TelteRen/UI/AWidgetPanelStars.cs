/*
 * Shows up to five stars for the current score, each popping in or out through its own 1000 ms
 * elastic tween.
 */
using TelteRen.GameTree.Score;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia.GraphicsElement;
using Obbelia.GUI;
using Obbelia.SystemProgram;
namespace TelteRen.UI
{
	public class AWidgetPanelStars : AWidget
	{
		private const int cWidth = 226;
		private const int cHeight = 64;
		private readonly AAnimationShowTween[] mStars = new AAnimationShowTween[5];
		private int mTotalStars = -1;
		public AWidgetPanelStars(AFrame parent) : base(parent, 0, 0, cWidth, cHeight)
		{
			for (int i = 0; i < this.mStars.Length; i++)
			{
				this.mStars[i] = new AAnimationShowTween(1000f, new tweeningFunction(tweener.elastic.easeOut));
			}
		}
		/// <summary>
		/// Tweens are retriggered only when the star total changes: with 3 stars, indices 0 to 2
		/// show and 3 and 4 hide. The -1 starting value makes the first call apply.
		/// </summary>
		public void updateData(AScore score)
		{
			int totalStars = score.totalStars;
			if (this.mTotalStars != totalStars)
			{
				this.mTotalStars = totalStars;
				for (int i = 0; i < this.mStars.Length; i++)
				{
					if (i < this.mTotalStars)
					{
						this.mStars[i].show();
					}
					else
					{
						this.mStars[i].hide();
					}
				}
			}
		}
		protected override void onRender(ASpriteBatch spriteBatch)
		{
			float alpha = base.alpha;
			float baseScale = 0.88f;
			// Stars start 24 units from the left edge, centered vertically, and are spaced 44
			// units apart (50 times 0.88).
			Vector2 pos = new Vector2(base.screenLeft + 24, base.screenTop + base.screenHeight / 2);
			Vector2 step = new Vector2(50f * baseScale, 0f);
			for (int i = 0; i < this.mStars.Length; i++)
			{
				// Tweens advance during rendering, and each tween's current value multiplies the
				// 0.88 base scale.
				this.mStars[i].update(spriteBatch.gameTime);
				float starScale = baseScale * (float)this.mStars[i];
				Vector2 starPos = pos + new Vector2(0f, (i % 2 == 0) ? (0f * baseScale) : (-0f * baseScale));
				spriteBatch.Draw(spriteBatch.getSprite(sprite.gui_button_level_star), starPos, default(Rectangle?), Color.White * alpha, 0f, new Vector2(24f), starScale, SpriteEffects.None, 0.6f);
				pos += step;
			}
		}
	}
}
