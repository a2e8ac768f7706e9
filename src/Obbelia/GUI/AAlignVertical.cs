namespace Obbelia.GUI
{
    /// <summary>
    /// Stacks a frame's visible children from the top of its content, one under another, each
    /// centred across the content.
    /// </summary>
    public class AAlignVertical
    {
        private const int cSpace = 10;

        public AAlignVertical( AFrame frame )
        {
            mFrame = frame;
        }

        public void resize()
        {
            int y = 0;
            foreach( AWidget w in mFrame.childs )
            {
                if( !w.visible )
                    continue;

                w.setPosition( ( mFrame.contentWidth - w.width ) / 2, y );
                y += w.height + cSpace;
            }
        }

        private readonly AFrame mFrame;
    }
} // namespace GUI
