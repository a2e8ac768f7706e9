/*
 * Compact clickable row for one level in the level-editor list: onRender draws the info sprite,
 * the short name with a shadow and five stars, and onClick raises signal_selected with the level.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TelteRen.Level;
using TelteRen.UI;
using Obbelia;
using Obbelia.GUI;
using Obbelia.SystemProgram;

namespace TelteRen.Applications.WebLevel
{
    public class AView_levelEditor : AControlButton
    {
        public delegate void eventSelected(ILevel level);

        public event eventSelected signal_selected;

        private const int cWidth = 310;
        private const int cHeight = 60;

        private const int cImgWidth = 384;
        private const int cimgHeight = 64;

        private readonly ILevel mLevel;
        private string mNameLevel;

        public AView_levelEditor(AWidget parent, ILevel level): base(parent, 0, 0, cWidth, cHeight)
        {
            mLevel = level;
        }

        public ILevel level
        {
            get { return mLevel; }
        }

        protected override void onRender(ASpriteBatch spriteBatch)
        {
            float scale = 1.0f;
            float alpha = this.alpha;
            // m_pushDown picks the lower 64-px frame of the info sprite and enlarges the row to
            // 1.03; when pressed the source is (0, 64, 384, 64).
            Rectangle sourceRectangle = new Rectangle(0, m_pushDown ? cimgHeight : 0, cImgWidth, cimgHeight);
            if (m_pushDown) scale = 1.03f;

            var pos = screenCenter + new Vector2(37, 0);

            // Origin (192, 32) is the centre of the 384×64 frame, so the frame is centred 37 px
            // right of the control's centre.
            spriteBatch.Draw(spriteBatch.getSprite(sprite.gui_level_info), pos, sourceRectangle, Color.White * alpha, 0, new Vector2(192, 32), scale, SpriteEffects.None, 0.8f);

            if (mNameLevel == null) mNameLevel = mLevel.nameLevelShort();
            var size = AFonts.normal.MeasureString(mNameLevel) / 2f;
            // Only the shadow's x offset is scaled, so the shadow sits 2·scale px right of the
            // white text and 2 px below it.
            spriteBatch.DrawString(AFonts.normal, mNameLevel, pos + new Vector2(-105 * scale, 2), AGameColor.levelTitleShadow * alpha, 0, size, 1 * scale, SpriteEffects.None, 0.1f);
            spriteBatch.DrawString(AFonts.normal, mNameLevel, pos + new Vector2(-107, 0)*scale, Color.White * alpha, 0, size, 1 * scale, SpriteEffects.None, 0);

            int totalStars = mLevel.totalStars();
            pos = pos + new Vector2(-8, -12)*scale;
            Vector2 stepStar = new Vector2(28 * scale, 0);
            // Five star slots 28 px apart at 0.6 scale; star i is filled when totalStars exceeds
            // i.
            for (int i = 0; i < 5; i++)
            {
                uint spriteStar = totalStars > i ? sprite.gui_button_level_star : sprite.gui_button_level_star_empty;
                spriteBatch.Draw(spriteBatch.getSprite(spriteStar), pos, null, Color.White * alpha, 0, new Vector2(24), scale * 0.6f, SpriteEffects.None, 0.3f);
                pos += stepStar;
            }
        }

        protected override void onClick()
        {
            if (signal_selected != null) signal_selected(mLevel);
        }
    }
}
