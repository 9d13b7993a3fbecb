/*
 * Wraps a hero's level item in an Upgradable over the library's levels, matching each entry's
 * Level against NumValue.
 */
using library.item.libraryItem;
using library.item.libraryItem.upgradeLevels;
using state.utils;

namespace state.items
{
    /// <summary>
    /// A hero's level; NumValue is the level, from 1 once hired.
    /// </summary>
    public class SHeroLevel : Item
    {
        public readonly LibraryItemHeroLevel LibItem;

        public SHeroLevel(LibraryItemHeroLevel libItem) : base(libItem)
        {
            LibItem = libItem;
        }

        public Upgradable<UpgradeLevels> LevelInfo { get; private set; }

        internal override void Link()
        {
            // This is built in Link rather than in the constructor, so LevelInfo stays null until
            // GameState.InitFromLib links every item.
            LevelInfo = new Upgradable<UpgradeLevels>(LibItem.Levels, l => l.Level, NumValue, l => l.Requirements,
                l => l.Cost);
        }
    }
}
