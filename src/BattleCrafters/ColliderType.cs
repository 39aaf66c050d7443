namespace BattleCrafters
{
    // The collider a placed clutter object gets. None comes first, so an unset description has no
    // collider rather than Box.
    public enum ColliderType
    {
        None,
        Box
    }
}
