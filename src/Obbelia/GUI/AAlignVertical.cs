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
            stack( mFrame, 0, cSpace );
        }

        /// <summary>
        /// Places the frame's visible children one under another from y down, space apart, each
        /// centred across the content.
        /// </summary>
        internal static void stack( AFrame frame, int y, int space )
        {
            foreach( AWidget w in frame.childs )
            {
                if( !w.visible )
                    continue;

                w.setPosition( ( frame.contentWidth - w.width ) / 2, y );
                y += w.height + space;
            }
        }

        private readonly AFrame mFrame;
    }
} // namespace GUI
