namespace ui.q.types
{
    /// <summary>
    /// How an image fills its rectangle; Filled fills horizontally by SetFillPercent.
    /// </summary>
    public enum ImageMode
    {
        Simple,
        Sliced,
        Tiled,
        Filled
    }
}
