/*
 * Card for one sandbox level: a 384×128 frame with a play button that raises signal_selected, and
 * like and dislike buttons that toggle the player's vote on the level. onDrawBefore paints the
 * gui_level_view_global background, the cached short name with its shadow and five stars; it draws
 * no play-count line.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TelteRen.Level;
using Obbelia;
using Obbelia.GUI;
using Obbelia.SystemProgram;

namespace TelteRen.Applications.WebLevel
{
    public class AView_sandbox : AFrame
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
        /// The buttons are children of this frame, placed in card coordinates at y 60; refreshLike
        /// runs last so their icons and counts match the level from the start.
        /// </summary>
        public AView_sandbox(AWidget parent, ILevel level)
            : base(parent, 0, 0, cWidth, cHeight)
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

            refreshLike();
        }

        public ILevel level
        {
            get { return mLevel; }
        }

        /// <summary>
        /// The sign of rate decides the highlight: above 0 marks like, below 0 marks dislike, and 0
        /// clears both; both counters are read from the level again on each call.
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
            // totalDislike is multiplied by -1 before it is displayed.
            mButDislike.text = (mLevel.totalDislike() * -1).ToString();
        }

        void slot_like()
        {
            // Like toggles: with rate 1 it sends 0 and clears the vote; from 0 or -1 it sends 1.
            mLevel.voteRate(mLevel.rate() != 1 ? 1 : 0);
            refreshLike();
        }

        void slot_dislike()
        {
            // Dislike mirrors like: with rate -1 it sends 0, otherwise it sends -1, which replaces
            // a like.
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

            // Fetched on the first draw only and reused on every draw after that.
            if (mNameLevel == null) mNameLevel = mLevel.nameLevelShort();
            var size = AFonts.normal.MeasureString(mNameLevel)/2f;
            // Half the measured size as origin centres the name on (86, 32); the shadow copy is
            // drawn 2 px to the right at layer depth 0.1, and the white text at 0.
            spriteBatch.DrawString(AFonts.normal, mNameLevel, posCenter + new Vector2(88, 32) * scale, AGameColor.levelTitleShadow * alpha, 0, size, 1 * scale, SpriteEffects.None, 0.1f);
            spriteBatch.DrawString(AFonts.normal, mNameLevel, posCenter + new Vector2(86, 32) * scale, Color.White * alpha, 0, size, 1 * scale, SpriteEffects.None, 0);

            int totalStars = mLevel.totalStars();
            var pos = posCenter + new Vector2(200, 30) * scale;
            Vector2 stepStar = new Vector2(38 * scale, 0);
            // Five slots are always drawn from x 200, 38 px apart at 0.8 scale; star i is filled
            // when totalStars exceeds i, so a value of 0 or less leaves all of them empty.
            for (int i = 0; i < 5; i++)
            {
                uint spriteStar = totalStars > i ? sprite.gui_button_level_star : sprite.gui_button_level_star_empty;
                spriteBatch.Draw(spriteBatch.getSprite(spriteStar), pos, null, Color.White * alpha, 0, new Vector2(24), scale * 0.8f, SpriteEffects.None, 0.3f);
                pos += stepStar;
            }

            spriteBatch.end();
        }

        void slot_play()
        {
            if (signal_selected != null) signal_selected(mLevel);
        }
    }
}
