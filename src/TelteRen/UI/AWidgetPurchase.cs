/*
 * Store button for one product: draws the product's image, description and rate on a panel, and
 * raises signal_buy with the product when clicked. Product state is read by updateProduct at
 * construction and again every 500 ms from onUpdate. This keeps the enabled state and texts in
 * step with the product without outside calls.
 */
using TelteRen.Applications.Store;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Obbelia;
using Obbelia.GUI;
using Obbelia.SystemProgram;
using System;
namespace TelteRen.UI
{
	public class AWidgetPurchase : AControlButton
	{
		public delegate void eventBuy(AProduct product);
		private const int cWidth = 320;
		private const int cHeight = 128;
		private const int cImgWidth = 320;
		private const int cImgHeight = 128;
		private const int cTextWidth = 180;
		private const int cTimeUpdate = 500;
		private readonly AProduct mProduct;
		private string mCasheDescription;
		private string mCasheRate;
		private Vector2 mScaleDescription = Vector2.Zero;
		private Vector2 mScaleRate = Vector2.Zero;
		private TimeSpan mTimeUpdate = TimeSpan.Zero;
		public event AWidgetPurchase.eventBuy signal_buy;
		public AWidgetPurchase(AFrame parent, AProduct product) : base(parent, 0, 0, cWidth, cHeight)
		{
			this.mSoundClick = AFrameworkSettings.sound_buttonText;
			this.mProduct = product;
			this.updateProduct();
		}
		private void updateProduct()
		{
			// The enabled state comes from the product, so a product that cannot be bought turns
			// the button grey and shows a lock icon.
			this.enabled = this.mProduct.onIsEnabled();
			this.mCasheDescription = this.mProduct.onDescription();
			this.mCasheRate = this.mProduct.onRate();
			this.mScaleDescription = this.scaleText(this.mCasheDescription);
			this.mScaleRate = this.scaleText(this.mCasheRate);
		}
		/// <summary>
		/// Horizontal scale fits the text into 180 units, clamped to 0.5..1, with a fixed vertical
		/// scale of 0.8. A 360-wide text gives 0.5, and a 120-wide one is clamped to 1.
		/// </summary>
		private Vector2 scaleText(string text)
		{
			Vector2 size = AFonts.small.MeasureString(text);
			return new Vector2(MathHelper.Clamp(cTextWidth / size.X, 0.5f, 1f), 0.8f);
		}
		protected override void onRender(ASpriteBatch spriteBatch)
		{
			float alpha = base.alpha;
			float push = 1f;
			if (this.m_pushDown)
			{
				push = 1.01f;
			}
			Color color = Color.White * alpha;
			Color colorDescription = AGameColor.purchaseDescription * alpha;
			Color colorRate = AGameColor.purchaseRate * alpha;
			Color colorShadow = AGameColor.purchaseShadow * alpha;
			// Disabled products use grey colors for the panel, texts and shadow.
			if (!this.m_enabled)
			{
				color = new Color(240, 240, 240) * alpha;
				colorDescription = new Color(100, 100, 100) * alpha;
				colorRate = new Color(100, 100, 100) * alpha;
				colorShadow = new Color(50, 50, 50) * alpha;
			}
			Vector2 screenCenter = base.screenCenter;
			spriteBatch.Draw(spriteBatch.getSprite(sprite.gui_purchase), screenCenter, default(Rectangle?), color, 0f, new Vector2(160f, 64f), push, SpriteEffects.None, 0.6f);
			// The product draws its own image left of center at depth 0.5.
			this.mProduct.onRender(spriteBatch, screenCenter + new Vector2(-103f * push, -2f), color, 0f, push, 0.5f);
			// Description and rate lines are left-aligned 45 and 25 units above center, each with
			// a shadow 1 unit down-right.
			Vector2 textPos = screenCenter + new Vector2(-40f, -45f) * push;
			spriteBatch.DrawString(AFonts.small, this.mCasheDescription, textPos + new Vector2(1f), colorShadow, 0f, Vector2.Zero, this.mScaleDescription * push * 1.01f, SpriteEffects.None, 0.1f);
			spriteBatch.DrawString(AFonts.small, this.mCasheDescription, textPos, colorDescription, 0f, Vector2.Zero, this.mScaleDescription * push, SpriteEffects.None, 0f);
			textPos = screenCenter + new Vector2(-40f, -25f) * push;
			spriteBatch.DrawString(AFonts.small, this.mCasheRate, textPos + new Vector2(1f), colorShadow, 0f, Vector2.Zero, this.mScaleRate * push * 1.01f, SpriteEffects.None, 0.1f);
			spriteBatch.DrawString(AFonts.small, this.mCasheRate, textPos, colorRate, 0f, Vector2.Zero, this.mScaleRate * push, SpriteEffects.None, 0f);
			if (!this.m_enabled)
			{
				spriteBatch.Draw(spriteBatch.getSprite(sprite.gui_icon_lock), screenCenter + new Vector2(-35f, 22f) * push, default(Rectangle?), Color.White * alpha, 0f, new Vector2(32f), push * 0.6f, SpriteEffects.None, 0.1f);
			}
		}
		protected override void onClick()
		{
			if (this.signal_buy != null)
			{
				this.signal_buy(this.mProduct);
			}
		}
		public override void onUpdate(TimeSpan gameTime)
		{
			base.onUpdate(gameTime);
			this.mTimeUpdate += gameTime;
			// Once more than 500 ms have accumulated, the product is re-read and the timer
			// restarts from zero, dropping any surplus time.
			if (this.mTimeUpdate.TotalMilliseconds > cTimeUpdate)
			{
				this.updateProduct();
				this.mTimeUpdate = TimeSpan.Zero;
			}
		}
	}
}
