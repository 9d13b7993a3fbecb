namespace coregame.engine.mapobject
{
    /// <summary>
    /// Hero, Monster, Npc and Tower are characters; the others are static items.
    /// </summary>
    public enum MapObjectType
    {
        Hero,
        Monster,
        Npc,
        Tower,
        Trap,
        Potion,
        MissionItem
    }
}
