/*
 * Shows a score as a background sprite with the number printed over it. setScore formats the
 * integer into a cached string, so onRender only draws. It draws the sprite at the widget's
 * top-left, then the text shifted by ATheme.displayScore_shift, with both faded by alpha.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

using Obbelia.SystemProgram;

namespace Obbelia.GUI
{
	public class ADisplayScore : AWidget
    {
        public ADisplayScore(AWidget parent)
            : this(parent, 0, 0)
        {
        }

        /// <summary>
        /// Empty until setScore is first called, so only the background shows.
        /// </summary>
        private string mText = string.Empty;
        public ADisplayScore(AWidget parent, int left, int top)
            : base(parent, left, top, 256, 64)
        {
        }

        public void setScore(int score)
        {
            // For example, 1250 becomes "1250", and a negative score keeps its minus sign.
            mText = string.Format("{0}", score);
        }

        //----------------------------------------------------------------------
        protected override void onRender(ASpriteBatch spriteBatch)
        {
            float a = alpha;
            Vector2 o = screenLeftTop;

            spriteBatch.Draw(spriteBatch.getSprite(0), o, null, Color.White * a, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);

            o += ATheme.displayScore_shift;
            spriteBatch.DrawString(AFonts.normal, mText, o, Color.White * a, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
