namespace coregame.engine.tile
{
    /// <summary>
    /// A square of the field at X, Y (Y grows downward). The hero walks only on Passable tiles.
    /// AssetKeyFog is drawn over it until the hero comes near; AssetKeyBase is drawn then.
    /// </summary>
    public class Tile
    {
        public readonly int X;
        public readonly int Y;
        public readonly bool Passable;
        public readonly string AssetKeyBase;
        public readonly string AssetKeyFog;

        public Tile(int x, int y, bool passable, string assetKeyBase, string assetKeyFog)
        {
            X = x;
            Y = y;
            Passable = passable;
            AssetKeyBase = assetKeyBase;
            AssetKeyFog = assetKeyFog;
        }
    }
}
