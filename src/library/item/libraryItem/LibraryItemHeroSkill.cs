using System.Collections.Generic;
using System.Linq;
using library.item;
using library.item.libraryItem.heroSkillLevels;
using library.item.libraryItem.skillData;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    /// <summary>
    /// A hero's skill. Levels run from 1, each with ParamsCount parameter values; SkillData says
    /// whether it is used in battle (active) or always works (passive).
    /// </summary>
    public class LibraryItemHeroSkill : LibraryItem
    {
        public readonly List<HeroSkillLevels> Levels;
        public readonly int ParamsCount;
        public readonly SkillData SkillData;

        public LibraryItemHeroSkill(JSONNode node) : base(node)
        {
            Levels = node["levels"].Children.Select(n => new HeroSkillLevels(n)).ToList();
            ParamsCount = node["paramsCount"].AsInt;
            SkillData = SkillData.Of(node["skillData"]);
        }
    }
}
