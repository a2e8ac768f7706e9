/*
 * Card for one level in the global list: a 384×128 frame with a play button that raises
 * signal_selected, and like and dislike buttons that toggle the player's vote and then repaint
 * their icons and counts. onDrawBefore draws the card background, the level's short name with a
 * shadow, a row of five stars and a play-count line. The name and the formatted play-count text
 * are cached between frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TelteRen.Level;
using Obbelia;
using Obbelia.SystemProgram;
using Obbelia.GUI;

namespace TelteRen.Applications.WebLevel
{
    public class AView_global : AFrame
    {
        public delegate void eventSelected(ILevel level);
        public event eventSelected signal_selected;

        private const int cWidth = 384;
        private const int cHeight = 128;

        private const int cImgWidth = 384;
        private const int cimgHeight = 128;

        private readonly AButtonIcon mButPlay;
        private readonly AButtonIconText mButLike;
        private readonly AButtonIconText mButDislike;

        private readonly ILevel mLevel;

        private string mNameLevel;

        /// <summary>
        /// Formatted play-count text and the total it was built from; the text is rebuilt only when
        /// totalCountPlay differs from the stored total.
        /// </summary>
        private string mCountPlayCashe;
        private int mTotalCountPlay;

        public AView_global(AWidget parent, ILevel level): base(parent, 0, 0, cWidth, cHeight)
        {
            mLevel = level;

            mButPlay = new AButtonIcon(this, sprite.gui_icon_play);
            mButPlay.signal_click += slot_play;
            mButPlay.scale = 0.5f;
            mButPlay.scaleIcon = 1.8f;
            mButPlay.setPosition(10, 60);
            addWidget(mButPlay);

            mButLike = new AButtonIconText(this, sprite.gui_icon_like);
            mButLike.signal_click += slot_like;
            mButLike.scale = 0.5f;
            mButLike.scaleIcon = 1.5f;
            mButLike.setPosition(145, 60);
            mButLike.textPosition = new Vector2(25, -5);
            mButLike.textColor = AGameColor.levelRate;
            addWidget(mButLike);

            mButDislike = new AButtonIconText(this, sprite.gui_icon_dislike);
            mButDislike.signal_click += slot_dislike;
            mButDislike.scale = 0.5f;
            mButDislike.scaleIcon = 1.4f;
            mButDislike.setPosition(280, 60);
            mButDislike.textPosition = new Vector2(25, -20);
            mButDislike.textColor = AGameColor.levelRate;
            addWidget(mButDislike);

            // Called here so the buttons show the current vote and counts before the first draw.
            refreshLike();
        }

        public ILevel level
        {
            get { return mLevel; }
        }

        /// <summary>
        /// Chooses icon and colour from the sign of rate: positive highlights like, negative
        /// highlights dislike, and zero resets both; the counts are read from the level again on
        /// each call.
        /// </summary>
        void refreshLike()
        {
            var rate = mLevel.rate();
            if (rate > 0)
            {
                mButLike.setSpriteIconID(sprite.gui_icon_like_ok);
                mButLike.textColor = AGameColor.levelRateLike;
                mButDislike.setSpriteIconID(sprite.gui_icon_dislike);
                mButDislike.textColor = AGameColor.levelRate;
            }
            else if (rate < 0)
            {
                mButLike.setSpriteIconID(sprite.gui_icon_like);
                mButLike.textColor = AGameColor.levelRate;
                mButDislike.setSpriteIconID(sprite.gui_icon_dislike_ok);
                mButDislike.textColor = AGameColor.levelRateDislike;
            }
            else
            {
                mButLike.setSpriteIconID(sprite.gui_icon_like);
                mButLike.textColor = AGameColor.levelRate;
                mButDislike.setSpriteIconID(sprite.gui_icon_dislike);
                mButDislike.textColor = AGameColor.levelRate;
            }

            mButLike.text = mLevel.totalLike().ToString();
            // The dislike total is shown with its sign flipped.
            mButDislike.text = (mLevel.totalDislike() * -1).ToString();
        }

        void slot_like()
        {
            // Toggles the vote: with rate already 1 a click sends 0 to withdraw it; otherwise it
            // sends 1, which also replaces a dislike.
            mLevel.voteRate(mLevel.rate() != 1 ? 1 : 0);
            refreshLike();
        }

        void slot_dislike()
        {
            mLevel.voteRate(mLevel.rate() != -1 ? -1 : 0);
            refreshLike();
        }

        protected override void onDrawBefore(ASpriteBatch spriteBatch)
        {
            spriteBatch.begin();

            const float scale = 1.0f;
            float alpha = this.alpha;

            var posCenter = screenLeftTop;

            spriteBatch.Draw(spriteBatch.getSprite(sprite.gui_level_view_global), posCenter, null, Color.White * alpha, 0, Vector2.Zero, scale, SpriteEffects.None, 0.5f);

            // The short name is fetched on the first draw and reused for as long as the card
            // exists.
            if (mNameLevel == null) mNameLevel = mLevel.nameLevelShort();
            var size = AFonts.normal.MeasureString(mNameLevel)/2f;
            // Half the measured size is used as origin, so the name is centred on (86, 32); the
            // shadow-coloured copy sits 2 px to the right at a different layer depth from the
            // white text.
            spriteBatch.DrawString(AFonts.normal, mNameLevel, posCenter + new Vector2(88, 32) * scale, AGameColor.levelTitleShadow * alpha, 0, size, 1 * scale, SpriteEffects.None, 0.1f);
            spriteBatch.DrawString(AFonts.normal, mNameLevel, posCenter + new Vector2(86, 32) * scale, Color.White * alpha, 0, size, 1 * scale, SpriteEffects.None, 0);

            int totalStars = mLevel.totalStars();
            var pos = posCenter + new Vector2(200, 30) * scale;
            Vector2 stepStar = new Vector2(38 * scale, 0);
            // Five slots are always drawn 38 px apart from x 200, and the first totalStars of them
            // are filled; e.g. 3 gives three filled and two empty stars, and 5 or more fills them
            // all.
            for (int i = 0; i < 5; i++)
            {
                uint spriteStar = totalStars > i ? sprite.gui_button_level_star : sprite.gui_button_level_star_empty;
                spriteBatch.Draw(spriteBatch.getSprite(spriteStar), pos, null, Color.White * alpha, 0, new Vector2(24), scale * 0.8f, SpriteEffects.None, 0.3f);
                pos += stepStar;
            }

            // Only a change in totalCountPlay triggers a rebuild, so a change in countPlay alone
            // keeps the old text; toParser turns the line markers in the formatted result into
            // line breaks.
            if (mCountPlayCashe == null || mTotalCountPlay != mLevel.totalCountPlay())
            {
                mTotalCountPlay = mLevel.totalCountPlay();
                mCountPlayCashe = string.Format(Resources.strings.GUI_totalCountPlay, mTotalCountPlay, mLevel.countPlay()).toParser();
            }

            var sizeCountPlayText = AFonts.small.MeasureString(mCountPlayCashe);
            // The origin is zero across and half the text height down, so the text starts at x 74
            // and is centred vertically on y 85, drawn at 0.8 scale.
            size = new Vector2(0, sizeCountPlayText.Y / 2);
            spriteBatch.DrawString(AFonts.small, mCountPlayCashe, posCenter + new Vector2(75, 86) * scale, AGameColor.levelCountPlayShadow * alpha, 0, size, 0.8f * scale, SpriteEffects.None, 0.1f);
            spriteBatch.DrawString(AFonts.small, mCountPlayCashe, posCenter + new Vector2(74, 85) * scale, AGameColor.levelCountPlay * alpha, 0, size, 0.8f * scale, SpriteEffects.None, 0);

            spriteBatch.end();
        }

        void slot_play()
        {
            if (signal_selected != null) signal_selected(mLevel);
        }
    }
}
