using coregame.engine.tile;

namespace coregame.engine.mapobject
{
    /// <summary>
    /// Something standing on a tile. Id tells the objects of one mission apart.
    /// </summary>
    public abstract class MapObject
    {
        public readonly int Id;
        public Tile Location;
        private readonly MapObjectType _type;

        protected MapObject(int id, MapObjectType type, Tile location)
        {
            Id = id;
            _type = type;
            Location = location;
        }

        /// <summary>
        /// The type as a number, for the debug label.
        /// </summary>
        public int TypeId => (int) _type;

        public MapObjectType GetMapObjectType()
        {
            return _type;
        }
    }
}
