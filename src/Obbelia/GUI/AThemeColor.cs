using Microsoft.Xna.Framework;

namespace Obbelia.GUI
{
    /// <summary>
    /// Colours of the advertisement ribbon's text and its shadow.
    /// </summary>
    public static class AThemeColor
    {
        public static readonly Color colorAds = new Color( 255, 236, 120 );
        public static readonly Color colorAdsShadow = new Color( 120, 50, 20 );
    }
} // namespace GUI
