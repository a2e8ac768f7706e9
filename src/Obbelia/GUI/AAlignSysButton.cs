namespace Obbelia.GUI
{
    /// <summary>
    /// Places a window's own buttons: the system buttons in a row from the window's top right
    /// corner leftwards, the other dock buttons in a row centred on its bottom edge.
    /// </summary>
    public class AAlignSysButton
    {
        private const int cSpace = 10;

        public AAlignSysButton( AFrame frame )
        {
            mFrame = frame;
        }

        public void resize()
        {
            // Top right corner, inside the window's frame, in content coordinates.
            int x = mFrame.contentWidth + mFrame.marginRight;
            int total = 0;
            int count = 0;
            foreach( AWidget w in mFrame.childs )
            {
                if( w is ADockwidgetSysButton )
                {
                    x -= w.width;
                    w.setPosition( x, -mFrame.marginTop );
                    x -= cSpace;
                }
                else if( w is ADockwidgetButton )
                {
                    total += w.width;
                    count++;
                }
            }

            if( count == 0 )
                return;

            total += cSpace * ( count - 1 );
            int left = ( mFrame.contentWidth - total ) / 2;
            int bottomEdge = mFrame.contentHeight + mFrame.marginBottom;
            foreach( AWidget w in mFrame.childs )
            {
                if( w is ADockwidgetButton )
                {
                    // Centred on the bottom edge, half over the window.
                    w.setPosition( left, bottomEdge - w.height / 2 );
                    left += w.width + cSpace;
                }
            }
        }

        private readonly AFrame mFrame;
    }
} // namespace GUI
