/*
 * Clickable panel showing the score's elapsed time as minutes and seconds; the text is formatted
 * only when the time changes.
 */
using TelteRen.GameTree.Score;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia;
using Obbelia.GUI;
using Obbelia.SystemProgram;
using System;
namespace TelteRen.UI
{
	public class AWidgetPanelTime : AControlButton
	{
		private const int cWidth = 160;
		private const int cHeight = 64;
		private TimeSpan mTime = TimeSpan.Zero;
		private string mCasheTime = string.Empty;
		public AWidgetPanelTime(AFrame parent) : base(parent, 0, 0, cWidth, cHeight)
		{
			this.mSoundClick = "click_into_place";
		}
		public void updateData(AScore score)
		{
			TimeSpan totalTime = score.totalTime;
			if (this.mTime != totalTime)
			{
				this.mTime = totalTime;
				// Uses the Minutes and Seconds components, so 75 seconds shows as 01:15 and whole
				// hours are not shown. Because mTime starts at zero, the text stays empty while
				// the score time remains zero.
				this.mCasheTime = string.Format("{0:00}:{1:00}", this.mTime.Minutes, this.mTime.Seconds);
			}
		}
		protected override void onRender(ASpriteBatch spriteBatch)
		{
			float alpha = base.alpha;
			float push = 1f;
			if (this.m_pushDown)
			{
				push = 1.05f;
			}
			// Drawn from the top-left corner; the shadow copy sits 2 units right of and below the
			// text at (65, 17).
			Vector2 screenLeftTop = base.screenLeftTop;
			spriteBatch.Draw(spriteBatch.getSprite(sprite.gui_panel_time), screenLeftTop, default(Rectangle?), Color.White * alpha, 0f, Vector2.Zero, push, SpriteEffects.None, 0.6f);
			spriteBatch.DrawString(AFonts.normal, this.mCasheTime, screenLeftTop + new Vector2(67f, 19f), AGameColor.timeTitleShadow * alpha, 0f, Vector2.Zero, push * 0.91f, SpriteEffects.None, 0.1f);
			spriteBatch.DrawString(AFonts.normal, this.mCasheTime, screenLeftTop + new Vector2(65f, 17f), AGameColor.timeTitle * alpha, 0f, Vector2.Zero, push * 0.9f, SpriteEffects.None, 0f);
		}
	}
}
