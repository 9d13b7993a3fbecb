namespace coregame
{
    public static class Conf
    {
        /// <summary>
        /// A tile's side in UI units; tile x sits at x * TileSize.
        /// </summary>
        public const int TileSize = 64;

        /// <summary>
        /// Labels each map object with its type id and id, for debugging.
        /// </summary>
        public const bool ShowTypeId = false;
    }
}
