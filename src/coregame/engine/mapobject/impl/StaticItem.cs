using coregame.engine.tile;

namespace coregame.engine.mapobject.impl
{
    /// <summary>
    /// An item lying on a tile, drawn from AssetKey; the hero takes it by stepping on it.
    /// </summary>
    public class StaticItem : MapObject
    {
        public readonly string AssetKey;

        public StaticItem(int id, MapObjectType type, Tile location, string assetKey) : base(id, type, location)
        {
            AssetKey = assetKey;
        }
    }
}
