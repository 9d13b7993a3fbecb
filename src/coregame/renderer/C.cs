using system.localization;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;

namespace coregame.renderer
{
    /// <summary>
    /// The battle's elements. x and y are in tiles: an element sits centred at x * TileSize,
    /// y * TileSize of the field's root. Depths above 100 are absolute: tile 200, object frame
    /// 400, its content 600, badges 800 and their text 1000, fog 1200.
    /// </summary>
    public static class C
    {
        /// <summary>
        /// Plays once and removes itself.
        /// </summary>
        public static XObj Ani(string assetKey, int z, double x, double y)
        {
            return X.AniFixed(assetKey, AniConfig.Once, Anchor.Middle, x * Conf.TileSize, y * Conf.TileSize, z);
        }

        public static XObj ImgTiled(string assetKey, double x = 0, double y = 0, int z = 600)
        {
            return X.ImgFixed(assetKey, x: x * Conf.TileSize, y: y * Conf.TileSize, z: z);
        }

        /// <summary>
        /// Sits in the anchor's corner of its parent.
        /// </summary>
        public static XObj ImgAnchored(string assetKey, Anchor anchor, int z = 800)
        {
            return X.ImgFixed(assetKey, anchor: anchor, z: z);
        }

        public static XObj AttrText(Prop<L> text, int z = 1000)
        {
            return Txt.CoreAttr(text, z);
        }

        public static XObj TypeIdText(string text, int z)
        {
            return Txt.CoreAttr(L.Fixed(text), z);
        }
    }
}
