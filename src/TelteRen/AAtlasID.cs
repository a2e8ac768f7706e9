namespace TelteRen
{
    /// <summary>
    /// Sprites that the game's widgets name by their role.
    /// </summary>
    public enum AAtlasID : uint
    {
        light_button_ads = sprite.gui_ribbon_left,
        logo_scaleup = sprite.gui_border,
        action_box_light_bg3 = sprite.gui_circle,
        box_empty = sprite.gui_icon_plus
    }
}
