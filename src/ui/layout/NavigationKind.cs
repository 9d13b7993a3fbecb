namespace ui.layout
{
    /// <summary>
    /// Where the player is outside a battle; the footer shows the button that goes to the other
    /// place.
    /// </summary>
    public enum NavigationKind
    {
        InVillage,
        InMap
    }
}
