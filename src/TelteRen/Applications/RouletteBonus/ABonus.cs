/*
 * One roulette entry: a sprite, a weighted chance and a callback that grants the bonus. A sprite
 * ID of 0 marks an entry that is never drawn; the parameterless constructor builds such an entry
 * with no callback, so use does nothing for it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

using tweener;
using Obbelia;
using Obbelia.Helper;
using Obbelia.GUI;
using Obbelia.GraphicsElement;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

using TelteRen.Level;
using TelteRen.UI;
using TelteRen.Applications.Store;

namespace TelteRen.Applications.RouletteBonus
{
    public class ABonus
    {
		public delegate void eventAppendBonus(int value);


		private readonly uint mSpriteID;
        private readonly float mChance;
        /// <summary>
        /// Offset from the base chance; setting chance stores the difference, so mChance keeps the
        /// value passed to the constructor.
        /// </summary>
        private float mChanceDiff;

		private event eventAppendBonus mSignal_appendBonus;

		public ABonus():this(0, 0, null)
        {}
        public ABonus(uint spriteID, float chance, eventAppendBonus signal)
        {
            mSpriteID = spriteID;
            mChance = chance;
            mSignal_appendBonus += signal;
        }

        public float chance
        {
            get{ return mChance + mChanceDiff;}
            set{ mChanceDiff = value - mChance; }
        }

        public void use()
        {
            // Each use grants exactly one unit through the callback.
            if(mSignal_appendBonus != null)
                mSignal_appendBonus.Invoke(1);
        }
        public bool isRender() { return mSpriteID != 0; }
        public void render(ASpriteBatch spriteBatch, Vector2 ptScreen, Color color, float depth)
        {
            if(mSpriteID == 0) return;
            
            float xscale = 1;
            Texture2D image = spriteBatch.getSprite(mSpriteID);
            // Using the image center as origin centers the sprite on ptScreen.
            spriteBatch.Draw(image, ptScreen, null, color, 0, 
                             new Vector2(image.Width/2, image.Height/2), xscale, SpriteEffects.None, depth);
        }
    }
}
