namespace Obbelia.GUI
{
    /// <summary>
    /// Where an AScrollArea puts its content across the width left of its scroll bar.
    /// </summary>
    public enum EScrollAlign
    {
        left,
        center,
        right
    }
} // namespace GUI
