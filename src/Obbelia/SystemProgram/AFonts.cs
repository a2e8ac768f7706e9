using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Obbelia.SystemProgram
{
	/// <summary>
	/// The three text sizes, loaded from Content/Fonts.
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
	}
}
