namespace ui.q.types
{
    /// <summary>
    /// Block nodes are laid out by the parent's alignment and padding; Fixed nodes are placed by
    /// their own anchor and X/Y offsets.
    /// </summary>
    public enum Layout
    {
        Block,
        Fixed
    }
}
