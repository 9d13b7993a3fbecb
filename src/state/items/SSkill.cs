using System.Collections.Generic;
using System.Linq;
using library.item.libraryItem;
using library.item.libraryItem.heroSkillLevels;
using library.requirements;
using state.utils;

namespace state.items
{
    /// <summary>
    /// A hero's skill; NumValue is its level, 0 while locked. A skill level needs its hero at the
    /// level the library names.
    /// </summary>
    public class SSkill : Item
    {
        public readonly LibraryItemHeroSkill LibItem;

        public SSkill(LibraryItemHeroSkill libItem) : base(libItem)
        {
            LibItem = libItem;
        }

        public Upgradable<HeroSkillLevels> LevelInfo { get; private set; }

        /// <summary>
        /// The highest skill level a hero of this level may have; 0 when none.
        /// </summary>
        public int MaxLevelForHeroLevel(int heroLevel)
        {
            return LibItem.Levels.Where(l => l.HeroLevel <= heroLevel).Select(l => l.Level).DefaultIfEmpty(0).Max();
        }

        internal void LinkHero(SHeroLevel heroLevel)
        {
            LevelInfo = new Upgradable<HeroSkillLevels>(LibItem.Levels, l => l.Level, NumValue,
                l => new Requirements(new List<Requirement> {new Requirement(heroLevel.TypeId, l.HeroLevel)}),
                l => l.Cost);
        }
    }
}
