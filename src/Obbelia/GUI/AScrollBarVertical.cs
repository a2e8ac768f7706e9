using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;

namespace Obbelia.GUI
{
    /// <summary>
    /// Vertical scroll bar of an AScrollArea: a track with a thumb whose length is the visible
    /// share of the content. It is drawn only while the content is taller than the area.
    /// </summary>
    public class AScrollBarVertical : AWidget
    {
        private const int cWidth = 12;
        private const int cThumbMin = 24;

        public AScrollBarVertical( EScrollAlign align ) :
            base( null, 0, 0, cWidth, 0 )
        {
            mAlign = align;
        }

        /// <summary>
        /// Placement of the content across the area.
        /// </summary>
        public EScrollAlign align
        {
            get { return mAlign; }
        }

        /// <summary>
        /// Sets what the bar shows: the offset of the view into content of the given height.
        /// </summary>
        public void setValue( int offset, int viewHeight, int contentHeight )
        {
            mOffset = offset;
            mViewHeight = viewHeight;
            mContentHeight = contentHeight;
        }

        protected override void onRender( ASpriteBatch spriteBatch )
        {
            if( mContentHeight <= mViewHeight || height <= 0 )
                return;

            float a = alpha;
            Rectangle bound = screenBound;
            spriteBatch.drawSprite( sprite.gui_scrollVertical_margin, bound, Color.White * ( 0.5f * a ), 0f, Vector2.Zero, 0.45f );

            // Thumb length is the visible share; e.g. 400 of 1600 gives a quarter of the track.
            int thumb = System.Math.Max( cThumbMin, bound.Height * mViewHeight / mContentHeight );
            int range = mContentHeight - mViewHeight;
            int y = bound.Top + ( bound.Height - thumb ) * mOffset / range;
            spriteBatch.drawSprite( sprite.gui_point, new Rectangle( bound.Left, y, bound.Width, thumb ), Color.White * a, 0f, Vector2.Zero, 0.4f );
        }

        private readonly EScrollAlign mAlign;
        private int mOffset;
        private int mViewHeight;
        private int mContentHeight;
    }
} // namespace GUI
