/*
 * A button with a fixed 320x128 background sprite and a caption. The caption's scale and origin
 * are worked out once, when the text is set, and reused on every render. Pressing the button
 * enlarges it by 5 percent.
 */
using Obbelia.GUI;
using Obbelia.SystemProgram;
using Obbelia;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace TelteRen.UI
{
	/// <summary>
	/// Класс описывает кнопку-ленту для формы менедежра рекламы.
	/// </summary>
	public class AButtonRibbon : AControlButton
	{
		public AButtonRibbon(AFrame parent) : base(parent, 0, 0, cWidth, cHeight)
		{
		}

		public string text
		{
			get { return mText; }
			set
			{
				mText = value.toParser();
				Vector2 measure = AFonts.small.MeasureString(mText);
				float _size1 = cTextWidth / measure.X;
				float _size2 = cTextHeight / measure.Y;
				// The smaller ratio fits the caption inside the 256x82 box. For example, text
				// measuring 512x40 gives min(0.5, 2.05) = 0.5. Clamping to 0.5..1 means short text
				// is never enlarged.
				float _size = System.Math.Min(_size1, _size2);
				mTextScale = new Vector2(MathHelper.Clamp(_size, 0.5f, 1f));
				// Half the unscaled size becomes the drawing origin, which centres the text on
				// _textPos at any scale.
				mTextCenter = measure / 2;
			}
		}

		override protected void onRender(ASpriteBatch spriteBatch)
		{
			float _alpha = alpha;
			float _scale = 1;
			if (m_pushDown == true) _scale = 1.05f;
			Vector2 pos = screenCenter;
			spriteBatch.Draw(spriteBatch.getSprite((uint)AAtlasID.light_button_ads), pos, null,
				Color.White * _alpha, 0, new Vector2(cWidth / 2, cHeight / 2), _scale, SpriteEffects.None, 0.6f);

			// The caption sits 25 pixels right of and 10 pixels above the button centre, and this
			// offset grows with the press scale.
			Vector2 _textPos = pos + new Vector2(25, -10) * _scale;
			spriteBatch.DrawString(AFonts.small, mText, _textPos + new Vector2(2, 2), AThemeColor.colorAdsShadow * _alpha,
				0, mTextCenter, mTextScale * _scale, SpriteEffects.None, 0.1f);
			spriteBatch.DrawString(AFonts.small, mText, _textPos, AThemeColor.colorAds * _alpha,
				0, mTextCenter, mTextScale * _scale, SpriteEffects.None, 0f);
		}

		private string mText = string.Empty;
		private Vector2 mTextScale = Vector2.Zero;
		private Vector2 mTextCenter = Vector2.Zero;
		private const int cWidth = 320;
		private const int cHeight = 128;
		private const int cTextWidth = 256;
		private const int cTextHeight = 82;
	}
}
