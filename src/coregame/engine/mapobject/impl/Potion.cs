using coregame.engine.tile;

namespace coregame.engine.mapobject.impl
{
    /// <summary>
    /// Heals the hero by Value, up to the health the hero started with.
    /// </summary>
    public class Potion : StaticItem
    {
        public readonly int Value;

        public Potion(int id, Tile location, int value)
            : base(id, MapObjectType.Potion, location, "coregame.tile.potion")
        {
            Value = value;
        }
    }
}
