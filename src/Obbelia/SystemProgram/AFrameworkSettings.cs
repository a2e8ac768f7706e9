namespace Obbelia.SystemProgram
{
	public static class AFrameworkSettings
	{
		public const string version = "1.0.0";

		/// <summary>
		/// Pixel size of one sprite cell, the size the game objects are drawn at.
		/// </summary>
		public const int spriteSize = sprite.sizeAtlas;

		public const string sound_buttonText = "click_into_place";

		/// <summary>
		/// Every sound effect the game plays, loaded from Content/Sound.
		/// </summary>
		public static readonly string[] sounds =
		{
			"click_into_place", "egg_shaker_quick", "fuzz_out", "log_triple", "playful_closing", "pop_top",
			"reverse_woodpecker", "rewind", "triple_click", "triple_vibe", "warp_speed", "woosh_in_boots"
		};
	}
}
