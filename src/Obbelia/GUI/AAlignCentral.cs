using Microsoft.Xna.Framework;

namespace Obbelia.GUI
{
    /// <summary>
    /// Moves a frame's children together so that the box around them is centred in the frame's
    /// content; their places to one another stay.
    /// </summary>
    public class AAlignCentral
    {
        public AAlignCentral( AFrame frame )
        {
            mFrame = frame;
        }

        public void resize()
        {
            Rectangle bound = mFrame.boundBox();
            int dx = ( mFrame.contentWidth - bound.Width ) / 2 - bound.X;
            int dy = ( mFrame.contentHeight - bound.Height ) / 2 - bound.Y;

            foreach( AWidget w in mFrame.childs )
                w.setPosition( w.left + dx, w.top + dy );
        }

        private readonly AFrame mFrame;
    }
} // namespace GUI
