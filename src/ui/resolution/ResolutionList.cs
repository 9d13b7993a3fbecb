namespace ui.resolution
{
    /// <summary>
    /// Screen density classes, from the narrowest screens to the widest.
    /// </summary>
    public enum ResolutionList
    {
        Hd,
        Xhd,
        Xxhd,
        Xxxhd
    }
}
