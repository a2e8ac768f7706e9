/*
 * Draws a 96-square loot button: a background panel and, when the count is above zero, the item
 * icon with a round badge showing the count. The value setter caches the count text and its
 * centered origin, so rendering does not re-format or re-measure each frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia;
using Obbelia.GUI;
using Obbelia.SystemProgram;
namespace TelteRen.UI
{
	public class AWidgetLoot : AControlButton
	{
		private const int cWidth = 96;
		private const int cHeight = 96;
		private const int cImgWidth = 96;
		private const int cImgHeight = 96;
		private const int cImgIcon = 64;
		private readonly uint mSpriteID;
		private int mCount;
		private string mCasheCount = string.Empty;
		private Vector2 mOrigin = Vector2.Zero;
		public int value
		{
			get
			{
				return this.mCount;
			}
			set
			{
				// Skips work when the value is unchanged; the initial count of 0 with empty text
				// is fine, because only the panel is drawn at zero.
				if (this.mCount != value)
				{
					this.mCount = value;
					this.mCasheCount = this.mCount.ToString();
					this.mOrigin = AFonts.small.MeasureString(this.mCasheCount) / 2f;
				}
			}
		}
		public AWidgetLoot(AFrame parent, uint spriteID) : base(parent, 0, 0, cWidth, cHeight)
		{
			this.mSoundClick = AFrameworkSettings.sound_buttonText;
			this.mSpriteID = spriteID;
		}
		protected override void onRender(ASpriteBatch spriteBatch)
		{
			float alpha = base.alpha;
			float push = 1f;
			// Pressed buttons draw 10 percent larger; disabled ones are tinted grey.
			if (this.m_pushDown)
			{
				push = 1.1f;
			}
			Color color = Color.White * alpha;
			if (!this.m_enabled)
			{
				color = new Color(200, 200, 200) * alpha;
			}
			Vector2 screenCenter = base.screenCenter;
			// Origins 48 and 32 are half the 96 panel and 64 icon sizes, so both center on
			// screenCenter.
			spriteBatch.Draw(spriteBatch.getSprite(sprite.gui_lootpanel), screenCenter, default(Rectangle?), color, 0f, new Vector2(48f, 48f), push, SpriteEffects.None, 0.6f);
			if (this.mCount > 0)
			{
				spriteBatch.Draw(spriteBatch.getSprite(this.mSpriteID), screenCenter, default(Rectangle?), color, 0f, new Vector2(32f), push, SpriteEffects.None, 0.5f);
				// The badge sits up and right of center, with its offset scaled by the press. The
				// text is drawn twice: a shadow 2 units down-right, then the main color.
				Vector2 badgePos = screenCenter + new Vector2(35f, -35f) * push;
				spriteBatch.Draw(spriteBatch.getSprite(sprite.gui_circle), badgePos, default(Rectangle?), Color.White * alpha, 0f, new Vector2(32f), 0.7f * push, SpriteEffects.None, 0.002f);
				spriteBatch.DrawString(AFonts.small, this.mCasheCount, badgePos + new Vector2(2f), AGameColor.lootTitleShadow * alpha, 0f, this.mOrigin, 1.01f * push, SpriteEffects.None, 0.001f);
				spriteBatch.DrawString(AFonts.small, this.mCasheCount, badgePos, AGameColor.lootTitle * alpha, 0f, this.mOrigin, 1f * push, SpriteEffects.None, 0f);
			}
		}
	}
}
