using System.Collections.Generic;
using System.Linq;
using library.item.libraryItem;

namespace state.items
{
    /// <summary>
    /// A pirate; NumValue is 1 when the player has hired him, 0 before. Skills follow the order
    /// the tiers unlock them (Skills[0], the active one, with tier 1).
    /// </summary>
    public class SHero : Item
    {
        public readonly LibraryItemHero LibItem;

        public SHero(LibraryItemHero libItem) : base(libItem)
        {
            LibItem = libItem;
        }

        public List<SSkill> Skills { get; private set; }
        public STier Tier { get; private set; }
        public SHeroLevel Level { get; private set; }

        internal override void Link()
        {
            Level = GameState.OfTypeId<SHeroLevel>(LibItem.Level);
            Tier = GameState.OfTypeId<STier>(LibItem.Tier);
            Skills = LibItem.Skills.Select(GameState.OfTypeId<SSkill>).ToList();
            Skills.ForEach(skill => skill.LinkHero(Level));
        }
    }
}
