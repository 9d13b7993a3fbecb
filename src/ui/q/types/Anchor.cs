namespace ui.q.types
{
    /// <summary>
    /// Placement of a node inside its parent, or of the children inside a node (alignment).
    /// Middle is the centre on both axes.
    /// </summary>
    public enum Anchor
    {
        LeftTop,
        MiddleTop,
        RightTop,
        LeftMiddle,
        Middle,
        RightMiddle,
        LeftBottom,
        MiddleBottom,
        RightBottom
    }
}
