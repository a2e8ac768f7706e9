/*
 * An action-menu button that, after the base rendering, draws a rotating badge at its top-right
 * corner. The badge shows the count, or an empty-box icon when the count is not positive. setCount
 * feeds the badge and caches the count's text and centre, so rendering measures the font only when
 * the count changes.
 */
using Obbelia.GUI;
using Obbelia.SystemProgram;
using Obbelia;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia.GraphicsElement;

namespace TelteRen.UI
{
	/// <summary>
	/// Кнопка для захвата данных.
	/// </summary>
	public class APopupMenuLoot : AActionMenu
	{
		public APopupMenuLoot() : base()
		{
		}
		public APopupMenuLoot(AFrame parent, uint spriteIcon, uint spriteIconCheck) :
			base(parent, spriteIcon, spriteIconCheck)
		{
		}
		public void setCount(int count)
		{
			// mCount starts at -1, so the first call with any non-negative count, including zero,
			// builds the cache.
			if (mCount != count)
			{
				mCount = count;
				mCasheCount = mCount.ToString();
				mOrigin = AFonts.small.MeasureString(mCasheCount) / 2;
			}
		}

		override protected void onRender(ASpriteBatch spriteBatch)
		{
			base.onRender(spriteBatch);
			//Анимация.
			mAnimation.update(spriteBatch.gameTime);
			// The animation value, times 1.5, is the badge rotation passed to Draw.
			float _angle = (float)mAnimation * 1.5f;

			float _alpha = alpha;
			float _scale = 1;
			if (m_pushDown == true) _scale = 1.1f;
			Color _color = Color.White * _alpha;
			if (m_enabled == false)
			{
				// Disabled buttons get a grey tint, still faded by alpha.
				_color = new Color(200, 200, 200) * _alpha;
			}
			Vector2 _pos = new Vector2(screenRight, screenTop) + new Vector2(-15, 20) * _scale;
			spriteBatch.Draw(spriteBatch.getSprite((uint)AAtlasID.action_box_light_bg3), _pos, null, _color, _angle,
				new Vector2(32), 0.8f * _scale, SpriteEffects.None, depth_sub1);
			if (mCount > 0)
			{
				// The shadow is drawn 2 pixels down and to the right, slightly larger, and at a
				// separate depth from the text.
				spriteBatch.DrawString(AFonts.small, mCasheCount, _pos + new Vector2(2), AGameColor.lootTitleShadow * _alpha,
					0, mOrigin, 1.01f * _scale, SpriteEffects.None, depth_sub2);
				spriteBatch.DrawString(AFonts.small, mCasheCount, _pos, AGameColor.lootTitle * _alpha,
					0, mOrigin, 1 * _scale, SpriteEffects.None, depth_sub3);
			}
			else {
				spriteBatch.Draw(spriteBatch.getSprite((uint)AAtlasID.box_empty), _pos, null, _color,
					0, new Vector2(32), 0.5f * _scale, SpriteEffects.None, depth_sub2);
			}
		}

		private int mCount = -1;
		private string mCasheCount = string.Empty;
		private Vector2 mOrigin = Vector2.Zero;
		AAnimationLoopTween mAnimation = new AAnimationLoopTween(1000, tweener.exponential.easeInOut);
	}
}
