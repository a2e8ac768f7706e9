using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;

namespace Obbelia.GUI
{
    /// <summary>
    /// Frame of paged content filling its parent's content box. It keeps the page count and the
    /// current page and shows a row of page marks at its bottom; the owner fills each page on
    /// signal_change.
    /// </summary>
    public class APaginator : AFrame
    {
        private const int cSizeMark = 16;
        private const int cSpaceMark = 8;

        public delegate void eventChange( int index );
        public event eventChange signal_change;

        public APaginator( AFrame parent ) :
            base( parent, 0, 0, parent.contentWidth, parent.contentHeight )
        {
        }

        /// <summary>
        /// Sets the number of pages; the current page is kept within them.
        /// </summary>
        public void setPageCount( int count )
        {
            mPageCount = System.Math.Max( 0, count );
            if( mCurrent >= mPageCount )
                mCurrent = mPageCount - 1;
        }

        /// <summary>
        /// The current page, -1 without pages. Setting it, even to the same page, raises
        /// signal_change, so the owner can rebuild the page.
        /// </summary>
        public int current
        {
            get { return mCurrent; }
            set
            {
                mCurrent = MathHelper.Clamp( value, mPageCount > 0 ? 0 : -1, mPageCount - 1 );
                if( signal_change != null )
                    signal_change( mCurrent );
            }
        }

        public bool isNext()
        {
            return mCurrent + 1 < mPageCount;
        }

        public bool isPrev()
        {
            return mCurrent > 0;
        }

        public void next()
        {
            if( isNext() )
                current = mCurrent + 1;
        }

        public void prev()
        {
            if( isPrev() )
                current = mCurrent - 1;
        }

        protected override void onRender( ASpriteBatch spriteBatch )
        {
            if( mPageCount < 2 )
                return;

            // One mark a page, centred along the bottom edge; the current one is lit.
            float a = alpha;
            int total = mPageCount * cSizeMark + ( mPageCount - 1 ) * cSpaceMark;
            int x = screenLeft + ( width - total ) / 2;
            int y = screenBottom - cSizeMark;
            for( int i = 0; i < mPageCount; i++ )
            {
                uint spriteMark = i == mCurrent ? sprite.gui_pagination_active : sprite.gui_pagination;
                spriteBatch.drawSprite( spriteMark, new Rectangle( x, y, cSizeMark, cSizeMark ), Color.White * a, 0f, Vector2.Zero, 0.5f );
                x += cSizeMark + cSpaceMark;
            }
        }

        private int mPageCount;
        private int mCurrent = -1;
    }
} // namespace GUI
