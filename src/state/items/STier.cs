using library.item.libraryItem;
using library.item.libraryItem.upgradeLevels;
using state.utils;

namespace state.items
{
    /// <summary>
    /// A hero's tier (mastery); NumValue is the tier, from 1 once hired. TierResource is the
    /// medals that hire the hero and raise the tier.
    /// </summary>
    public class STier : Item
    {
        public readonly LibraryItemTier LibItem;

        public STier(LibraryItemTier libItem) : base(libItem)
        {
            LibItem = libItem;
        }

        public Item TierResource { get; private set; }
        public Upgradable<UpgradeLevels> LevelInfo { get; private set; }

        internal override void Link()
        {
            TierResource = GameState.OfTypeId(LibItem.Resource);
            LevelInfo = new Upgradable<UpgradeLevels>(LibItem.Levels, l => l.Level, NumValue, l => l.Requirements,
                l => l.Cost);
        }
    }
}
