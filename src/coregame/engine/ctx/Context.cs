using System.Collections.Generic;
using coregame.engine.tile;

namespace coregame.engine.ctx
{
    /// <summary>
    /// The field: Width x Height tiles, row by row, so the tile at x, y is Map[x + Width * y].
    /// </summary>
    public class Context
    {
        public readonly int Width;
        public readonly int Height;
        public readonly List<Tile> Map;

        public Context(int width, int height, List<Tile> map)
        {
            Width = width;
            Height = height;
            Map = map;
        }

        /// <summary>
        /// Null outside the field.
        /// </summary>
        public Tile At(int x, int y)
        {
            return x < 0 || y < 0 || x >= Width || y >= Height ? null : Map[x + Width * y];
        }
    }
}
