/*
 * Scrolls a content frame vertically inside this area's content box by moving it to a negative y
 * offset. An optional vertical bar on the right edge is kept in step. updateViewPort clamps the
 * offset, places the content and the bar, and must run again whenever either size changes.
 * onHandleInput follows one touch from press to release. It starts a drag only once the finger
 * passes a threshold, then resets the content's input and consumes every event until release.
 * Otherwise it passes input on to the children.
 */
using System;
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;

namespace Obbelia.GUI
{
    /// <summary>
    /// Shows a part of a taller content frame; dragging the finger up or down scrolls it. A drag
    /// takes over the touch, so a button under the finger gives no click.
    /// </summary>
    public class AScrollArea : AFrame
    {
        /// <summary>
        /// Vertical movement in pixels that a touch must exceed before it becomes a drag.
        /// </summary>
        private const int cDragStart = 10;
        /// <summary>
        /// Gap in pixels kept between the content and the bar.
        /// </summary>
        private const int cBarSpace = 4;

        public AScrollArea( AFrame parent ) :
            base( parent, 0, 0, 0, 0 )
        {
        }

        /// <summary>
        /// The scrolled frame; its size is the size of what scrolls.
        /// </summary>
        public AFrame contentWidget
        {
            get { return mContent; }
            set
            {
                if( mContent != null )
                    removeWidget( mContent );

                mContent = value;
                // A new content always starts scrolled to its top.
                mOffset = 0;
                if( mContent != null )
                {
                    addWidget( mContent );
                    // The bar stays over the content.
                    if( mScrollBar != null )
                    {
                        removeWidget( mScrollBar );
                        addWidget( mScrollBar );
                    }
                }

                updateViewPort();
            }
        }

        public AScrollBarVertical scrollBar
        {
            get { return mScrollBar; }
            set
            {
                if( mScrollBar != null )
                    removeWidget( mScrollBar );

                mScrollBar = value;
                if( mScrollBar != null )
                    addWidget( mScrollBar );

                updateViewPort();
            }
        }

        /// <summary>
        /// Places the content and the bar after the area or the content changed size, keeping the
        /// offset within the content.
        /// </summary>
        public void updateViewPort()
        {
            int barWidth = 0;
            if( mScrollBar != null )
            {
                barWidth = mScrollBar.width + cBarSpace;
                // The bar spans the full content height at the right edge of the area.
                mScrollBar.setPosition( contentWidth - mScrollBar.width, 0, mScrollBar.width, contentHeight );
            }

            if( mContent == null )
                return;

            // Example: content 900 high in a 600-high area allows offsets 0 to 300, so 350 becomes
            // 300. Content no taller than the area pins the offset at 0.
            int maxOffset = Math.Max( 0, mContent.height - contentHeight );
            mOffset = MathHelper.Clamp( mOffset, 0, maxOffset );

            int x = 0;
            // Example: an area 400 wide with a 20-wide bar (taking 24) and content 300 wide leaves
            // 76 free. Center puts the content at x 38 and right puts it at 76; negative free
            // space keeps it at 0.
            int free = contentWidth - barWidth - mContent.width;
            EScrollAlign align = mScrollBar != null ? mScrollBar.align : EScrollAlign.left;
            if( align == EScrollAlign.center )
                x = Math.Max( 0, free / 2 );
            else if( align == EScrollAlign.right )
                x = Math.Max( 0, free );

            mContent.setPosition( x, -mOffset );

            if( mScrollBar != null )
                mScrollBar.setValue( mOffset, contentHeight, mContent.height );
        }

        public override bool onHandleInput( AInputDevice input )
        {
            if( !visible )
                return false;

            int index = input.touchIndex();
            if( index >= 0 )
            {
                Point pt = input.touch( index );
                // The first event of a touch records where it began. Only a touch that starts
                // inside the visible bound can later turn into a drag.
                if( !mTouchHeld )
                {
                    mTouchHeld = true;
                    mTracking = screenVisibleBound.Contains( pt );
                    mDragging = false;
                    mTouchStart = pt.Y;
                    mOffsetStart = mOffset;
                }

                if( mTracking && !mDragging && Math.Abs( pt.Y - mTouchStart ) > cDragStart && isScroll() )
                {
                    // Runs once per drag, at the moment the threshold is crossed, and only when
                    // the content is taller than the area.
                    mDragging = true;
                    resetContent();
                }

                if( mDragging )
                {
                    // Example: a drag started at offset 100 and a finger moved 30 pixels down give
                    // offset 70; updateViewPort then clamps it.
                    mOffset = mOffsetStart - ( pt.Y - mTouchStart );
                    updateViewPort();
                    return true;
                }
            }
            else
            {
                // A release ends the touch; if it was a drag, the release is consumed too, so
                // children never see it.
                bool dragging = mDragging;
                mTouchHeld = false;
                mTracking = false;
                mDragging = false;
                if( dragging )
                    return true;
            }

            return base.onHandleInput( input );
        }

        public override void resetInput()
        {
            mTouchHeld = false;
            mTracking = false;
            mDragging = false;
            base.resetInput();
        }

        private bool isScroll()
        {
            return mContent != null && mContent.height > contentHeight;
        }

        private void resetContent()
        {
            if( mContent != null )
                mContent.resetInput();
        }

        private AFrame mContent;
        private AScrollBarVertical mScrollBar;
        private int mOffset;
        private bool mTouchHeld;
        private bool mTracking;
        private bool mDragging;
        private int mTouchStart;
        private int mOffsetStart;
    }
} // namespace GUI
