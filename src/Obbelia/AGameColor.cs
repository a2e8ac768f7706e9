/*
 * Defines shared static colors for drawn text, mostly as pairs of a main color and a darker shadow
 * color. Time, coins, level and message-box text all use the same blue with the same dark-blue
 * shadow.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Obbelia
{
    public class AGameColor
    {

        public readonly static Color timeTitle = new Color (0, 150, 245);
        public readonly static Color timeTitleShadow = new Color (43, 43, 129);

        public readonly static Color coinsTitle = new Color (0, 150, 245);
        public readonly static Color coinsTitleShadow = new Color (43, 43, 129);

        public readonly static Color levelTitle = new Color (0, 150, 245);
        public readonly static Color levelTitleShadow = new Color (43, 43, 129);

        /// <summary>
        /// Loot uses a gold text with an orange shadow instead of the shared blue pair.
        /// </summary>
        public readonly static Color lootTitle = new Color (236, 200, 81);
        public readonly static Color lootTitleShadow = new Color (228, 93, 39);

        public readonly static Color actionMessageBoxText = new Color (0, 150, 245);
        public readonly static Color actionMessageBoxTextShadow = new Color (43, 43, 129);

        public readonly static Color purchaseDescription = new Color(0, 150, 245);
        public readonly static Color purchaseRate = new Color(240, 207, 98);
        public readonly static Color purchaseShadow = new Color (43, 43, 129);

        public readonly static Color levelRateLike = new Color (46, 177, 53);
        /// <summary>
        /// In XNA, multiplying a Color by 0.5 halves all four channels, alpha included, so this red
        /// is drawn darker and half transparent.
        /// </summary>
        public readonly static Color levelRateDislike = new Color (156, 48, 34) * 0.5f;
        public readonly static Color levelRate = new Color (0, 150, 245);

        public readonly static Color levelCountPlayShadow = new Color(43, 43, 129);
        /// <summary>
        /// Same gold as purchaseRate.
        /// </summary>
        public readonly static Color levelCountPlay = new Color(240, 207, 98);

    }
}
