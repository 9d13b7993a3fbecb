/*
 * Floating numbers that rise from a tile. Damage and Heal place a signed text at the tile's pixel
 * position on depth 1500, above the fog, and Fly animates it.
 */
using coregame.engine.support;
using coregame.engine.tile;
using coregame.renderer.maneuver;
using system.localization;
using ui.x;
using ui.x.raw;

namespace coregame.renderer
{
    /// <summary>
    /// Numbers that rise from a tile and fade out: damage taken, health gained.
    /// </summary>
    public static class DamageText
    {
        public static IChainable Damage(XObj root, Damage damage, Tile at)
        {
            return Fly(root, Txt.CoreDamage(L.Fixed("-" + damage.Value), at.X * Conf.TileSize, at.Y * Conf.TileSize,
                1500));
        }

        public static IChainable Heal(XObj root, int value, Tile at)
        {
            return Fly(root, Txt.CoreHealth(L.Fixed("+" + value), at.X * Conf.TileSize, at.Y * Conf.TileSize, 1500));
        }

        private static IChainable Fly(XObj root, XObj text)
        {
            // Rising and fading run together, each over 0.8, and the text is destroyed only after
            // both end, so it does not stay on screen.
            return M.Create(root, text)
                .WhenAll(M.Move(text, text.X, text.Y - Conf.TileSize / 2d, 0.8), M.Fade(text, 0, 0.8))
                .Then(M.Destroy(text));
        }
    }
}
