namespace ui.q.types
{
    /// <summary>
    /// How an animation plays its frames: Infinite loops without a break, LoopAndWait plays the
    /// frames once, pauses, then plays them again; Once plays the frames once and removes the
    /// element.
    /// </summary>
    public enum AniConfig
    {
        Infinite,
        LoopAndWait,
        Once
    }
}
