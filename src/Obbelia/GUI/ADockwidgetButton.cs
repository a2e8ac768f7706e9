/*
 * Icon button for dock windows; its constructors pass the icon, an optional button sprite and
 * position zero to AButtonIcon.
 */
namespace Obbelia.GUI
{
    /** Кнопка с изображением иконки.
    */
    public class ADockwidgetButton : AButtonIcon
    {
        public ADockwidgetButton( AFrame parent, uint spriteIcon ) :
            base( parent, spriteIcon, 0, 0 )
        {
        }

        public ADockwidgetButton( AFrame parent, uint spriteIcon, uint spriteButton ) :
            base( parent, spriteIcon, spriteButton, 0, 0 )
        {
        }
    } // ADockwidgetButton
} // namespace GUI
