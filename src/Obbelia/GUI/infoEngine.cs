namespace Obbelia.GUI
{
    /// <summary>
    /// Sprites the engine's own windows name by their role.
    /// </summary>
    public static class infoEngine
    {
        public enum BrickSprite : uint
        {
            cancel_icon = sprite.gui_icon_cancel,
            black = sprite.gui_button_icon_square,
            apply_icon = sprite.gui_icon_ok
        }
    }
} // namespace GUI
