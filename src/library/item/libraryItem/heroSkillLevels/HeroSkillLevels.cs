using System.Collections.Generic;
using System.Linq;
using library.root;
using utils.SimpleJSON;

namespace library.item.libraryItem.heroSkillLevels
{
    /// <summary>
    /// One level of a skill: its parameter values (damage, heal, turns... as the skill's texts name
    /// them), what reaching it costs and the hero level it needs.
    /// </summary>
    public class HeroSkillLevels
    {
        public readonly int Level;
        public readonly List<double> Params;
        public readonly List<CostItem> Cost;
        public readonly int HeroLevel;

        public HeroSkillLevels(JSONNode node)
        {
            Level = node["level"].AsInt;
            Params = node["params"].Children.Select(n => n.AsDouble).ToList();
            Cost = CostItem.ListOf(node["cost"]);
            HeroLevel = node["heroLevel"].AsInt;
        }
    }
}
