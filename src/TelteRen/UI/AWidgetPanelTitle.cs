/*
 * Clickable panel showing the level name, scaled down to fit the panel's content area and centered
 * on a fixed point.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia;
using Obbelia.GUI;
using Obbelia.SystemProgram;
using System;
namespace TelteRen.UI
{
	public class AWidgetPanelTitle : AControlButton
	{
		private const int cWidth = 256;
		private const int cHeight = 64;
		private string mTitle = string.Empty;
		private Vector2 mOrigin = Vector2.Zero;
		private float mTextScale = 1f;
		public AWidgetPanelTitle(AFrame parent) : base(parent, 0, 0, cWidth, cHeight)
		{
			this.mSoundClick = "click_into_place";
			this.setMargin(60, 60, 10, 10);
		}
		public void setText(string text)
		{
			this.mTitle = text;
			Vector2 size = AFonts.normal.MeasureString(this.mTitle);
			this.mOrigin = size / 2f;
			// Scale is the smaller of the width and height ratios, clamped to 0.2..1. A 272-wide
			// title in a 136-wide area gives 0.5 if its height fits, while short titles stay at 1.
			Vector2 fit = this.contentSize.toVector2() / size;
			this.mTextScale = MathHelper.Clamp(Math.Min(fit.X, fit.Y), 0.2f, 1f);
		}
		protected override void onRender(ASpriteBatch spriteBatch)
		{
			float alpha = base.alpha;
			float push = 1f;
			if (this.m_pushDown)
			{
				push = 1.05f;
			}
			Vector2 screenLeftTop = base.screenLeftTop;
			spriteBatch.Draw(spriteBatch.getSprite(sprite.gui_panel_title), screenLeftTop, default(Rectangle?), Color.White * alpha, 0f, Vector2.Zero, push, SpriteEffects.None, 0.6f);
			// Text is centered on this point through mOrigin, with a shadow 2 units down-right.
			screenLeftTop = screenLeftTop + new Vector2(90f, 27f);
			float textScale = push * this.mTextScale;
			spriteBatch.DrawString(AFonts.normal, this.mTitle, screenLeftTop + new Vector2(2f), AGameColor.levelTitleShadow * alpha, 0f, this.mOrigin, textScale * 1.01f, SpriteEffects.None, 0.1f);
			spriteBatch.DrawString(AFonts.normal, this.mTitle, screenLeftTop, AGameColor.levelTitle * alpha, 0f, this.mOrigin, textScale, SpriteEffects.None, 0f);
		}
	}
}
