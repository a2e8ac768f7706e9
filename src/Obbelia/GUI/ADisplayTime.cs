/*
 * Shows a time as minutes and seconds over a time background sprite. setTime formats the TimeSpan
 * into a cached string. onRender draws the sprite at the widget's top-left, then the text offset
 * by ATheme.displayTime_shift in the theme's colour, with both scaled by alpha.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

using Obbelia.SystemProgram;

namespace Obbelia.GUI
{
    public class ADisplayTime : AWidget
    {
        public ADisplayTime(AWidget parent)
            : this(parent, 0, 0)
        {
        }

        /// <summary>
        /// Empty until setTime is first called.
        /// </summary>
        private string mText = string.Empty;
        public ADisplayTime(AWidget parent, int left, int top)
            : base(parent, left, top, 256, 64)
        {
        }

        public void setTime(TimeSpan time)
        { 
            // Only the Minutes and Seconds components are used, so hours are dropped: 1h 05m 07s
            // shows as "05:07", and a negative span shows parts such as "-03".
            mText = string.Format("{0:00}:{1:00}", time.Minutes, time.Seconds);
        }

        //----------------------------------------------------------------------
        protected override void onRender(ASpriteBatch spriteBatch)
        {
            float a = alpha;
            Vector2 o = screenLeftTop;

            spriteBatch.Draw(spriteBatch.getSprite(sprite.gui_data_time), o, null, Color.White * a, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
            o += ATheme.displayTime_shift;
            spriteBatch.DrawString(AFonts.normal, mText, o, ATheme.displayTime_color * a, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
