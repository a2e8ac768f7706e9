using Microsoft.Xna.Framework;

namespace Obbelia.GUI
{
    /// <summary>
    /// Offsets and colours the display panels draw their text with.
    /// </summary>
    public static class ATheme
    {
        /// <summary>
        /// Score text from the score panel's top left.
        /// </summary>
        public static readonly Vector2 displayScore_shift = new Vector2( 80, 16 );

        /// <summary>
        /// Time text from the time panel's top left.
        /// </summary>
        public static readonly Vector2 displayTime_shift = new Vector2( 80, 16 );

        public static readonly Color displayTime_color = new Color( 255, 240, 200 );
    }
} // namespace GUI
