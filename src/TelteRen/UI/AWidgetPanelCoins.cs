/*
 * Clickable panel showing the player's coin total, refreshed through updateData and drawn as a
 * shadowed number on a panel sprite.
 */
using TelteRen.Applications.Store;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia;
using Obbelia.GUI;
using Obbelia.SystemProgram;
namespace TelteRen.UI
{
	public class AWidgetPanelCoins : AControlButton
	{
		private const int cWidth = 160;
		private const int cHeight = 64;
		/// <summary>
		/// Starts at -1 so the first updateData always builds the text, even for zero coins.
		/// </summary>
		private int mCoins = -1;
		private string mCasheCoins = string.Empty;
		public AWidgetPanelCoins(AFrame parent) : base(parent, 0, 0, cWidth, cHeight)
		{
			this.mSoundClick = "click_into_place";
		}
		public void updateData(ADataState dataState)
		{
			int totalCoins = dataState.totalCoins;
			if (this.mCoins != totalCoins)
			{
				this.mCoins = totalCoins;
				this.mCasheCoins = this.mCoins.ToString();
			}
		}
		protected override void onRender(ASpriteBatch spriteBatch)
		{
			float alpha = base.alpha;
			float push = 1f;
			// The pressed state enlarges both panel and text by 5 percent.
			if (this.m_pushDown)
			{
				push = 1.05f;
			}
			Vector2 screenCenter = base.screenCenter;
			spriteBatch.Draw(spriteBatch.getSprite(sprite.gui_panel_coins), screenCenter, default(Rectangle?), Color.White * alpha, 0f, new Vector2(80f, 32f), push, SpriteEffects.None, 0.6f);
			// Text is left-aligned from a point 20 units left of and 17 units above center; the
			// shadow copy is offset 2 units and scaled slightly larger.
			Vector2 textPos = screenCenter + new Vector2(-20f, -17f);
			spriteBatch.DrawString(AFonts.normal, this.mCasheCoins, textPos + new Vector2(2f), AGameColor.coinsTitleShadow * alpha, 0f, Vector2.Zero, 0.91f * push, SpriteEffects.None, 0.1f);
			spriteBatch.DrawString(AFonts.normal, this.mCasheCoins, textPos, AGameColor.coinsTitle * alpha, 0f, Vector2.Zero, 0.9f * push, SpriteEffects.None, 0f);
		}
	}
}
