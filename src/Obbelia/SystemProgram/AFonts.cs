using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Obbelia.SystemProgram
{
	/// <summary>
	/// The three text sizes, loaded from Content/Fonts, and numbers drawn with the digit sprites.
	/// </summary>
	public static class AFonts
	{
		public static SpriteFont small;
		public static SpriteFont normal;
		public static SpriteFont big;

		public static void loadContent(ContentManager content)
		{
			small = content.Load<SpriteFont>("Fonts/small");
			normal = content.Load<SpriteFont>("Fonts/normal");
			big = content.Load<SpriteFont>("Fonts/big");
		}

		private static readonly uint[] mDigits =
		{
			sprite.aa_gui_digit_0, sprite.aa_gui_digit_1, sprite.aa_gui_digit_2, sprite.aa_gui_digit_3, sprite.aa_gui_digit_4,
			sprite.aa_gui_digit_5, sprite.aa_gui_digit_6, sprite.aa_gui_digit_7, sprite.aa_gui_digit_8, sprite.aa_gui_digit_9
		};

		/// <summary>
		/// A digit takes half a sprite cell of width.
		/// </summary>
		private const float cDigitWidth = sprite.sizeAtlas * 0.5f;

		/// <summary>
		/// The digit sprites of the number, most significant first.
		/// </summary>
		public static uint[] intToDigit(int number)
		{
			string text = System.Math.Abs(number).ToString();
			uint[] frames = new uint[text.Length];
			for (int i = 0; i < text.Length; i++) frames[i] = mDigits[text[i] - '0'];
			return frames;
		}

		public static Vector2 measureDigit(uint[] frames, float scale)
		{
			return new Vector2(frames.Length * cDigitWidth, sprite.sizeAtlas) * scale;
		}

		public static void renderDigit(ASpriteBatch spriteBatch, uint[] frames, Vector2 position, Color color, float scale)
		{
			Vector2 origin = new Vector2((sprite.sizeAtlas - cDigitWidth) / 2, 0);
			foreach (uint frame in frames)
			{
				spriteBatch.drawSprite(frame, position, color, 0, origin, scale, 0);
				position.X += cDigitWidth * scale;
			}
		}
	}
}
