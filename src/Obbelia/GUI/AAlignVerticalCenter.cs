namespace Obbelia.GUI
{
    /// <summary>
    /// Stacks a frame's visible children one under another, the column centred in the frame's
    /// content both ways. With resizeFrame the frame's height is first fitted to the column.
    /// </summary>
    public class AAlignVerticalCenter
    {
        private const int cSpace = 10;

        public AAlignVerticalCenter( AFrame frame, bool resizeFrame )
        {
            mFrame = frame;
            mResizeFrame = resizeFrame;
        }

        public void resize()
        {
            int count = 0;
            int total = 0;
            foreach( AWidget w in mFrame.childs )
            {
                if( !w.visible )
                    continue;

                total += w.height;
                count++;
            }

            if( count == 0 )
                return;

            // The gap shrinks, down to none, when the column would not fit.
            int space = cSpace;
            if( !mResizeFrame && total + space * ( count - 1 ) > mFrame.contentHeight )
                space = count > 1 ? System.Math.Max( 0, ( mFrame.contentHeight - total ) / ( count - 1 ) ) : 0;

            total += space * ( count - 1 );
            if( mResizeFrame )
                mFrame.height = total + mFrame.marginTop + mFrame.marginBottom;

            AAlignVertical.stack( mFrame, ( mFrame.contentHeight - total ) / 2, space );
        }

        private readonly AFrame mFrame;
        private readonly bool mResizeFrame;
    }
} // namespace GUI
