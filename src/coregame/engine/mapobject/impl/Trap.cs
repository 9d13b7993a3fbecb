using coregame.engine.tile;

namespace coregame.engine.mapobject.impl
{
    /// <summary>
    /// A hidden mine: it wounds the hero by Damage (armor does not help) and is spent. Shown only
    /// once detected.
    /// </summary>
    public class Trap : StaticItem
    {
        public readonly int Damage;

        public Trap(int id, Tile location, int damage) : base(id, MapObjectType.Trap, location, "coregame.tile.mine")
        {
            Damage = damage;
        }
    }
}
