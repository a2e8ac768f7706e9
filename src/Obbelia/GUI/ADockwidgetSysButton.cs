namespace Obbelia.GUI
{
    /** Кнопка с изображением иконки для размещения в заголовочной части окна.
    */
    public class ADockwidgetSysButton : AButtonIcon
    {
        public ADockwidgetSysButton( AFrame parent, uint spriteIcon ) :
            base( parent, spriteIcon, 0, 0 )
        {
            // Half scale fits the button into the title area.
            scale = 0.5f;
        }

        public ADockwidgetSysButton( AFrame parent, uint spriteIcon, uint spriteButton ) :
            base( parent, spriteIcon, spriteButton, 0, 0 )
        {
            scale = 0.5f;
        }
    }
} // namespace GUI
