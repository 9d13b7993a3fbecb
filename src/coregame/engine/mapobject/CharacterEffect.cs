namespace coregame.engine.mapobject
{
    /// <summary>
    /// What a character suffers from, shown as a badge; None is the default.
    /// </summary>
    public enum CharacterEffect
    {
        None,
        Stun,
        Fire
    }
}
