namespace TelteRen
{
    /// <summary>
    /// Sprites that the game's actions name by their role.
    /// </summary>
    public enum ESprite : uint
    {
        mainMenuRectBackground = sprite.gui_level_messageBox,
        cellDead = sprite.cell_fails_dead,
        cellDead_1 = sprite.cell_fails,
        arrow = sprite.tree_arrow
    }
}
