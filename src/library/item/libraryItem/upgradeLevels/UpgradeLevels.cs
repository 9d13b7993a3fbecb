using System.Collections.Generic;
using library.requirements;
using library.root;
using utils.SimpleJSON;

namespace library.item.libraryItem.upgradeLevels
{
    /// <summary>
    /// One level of a hero's level or tier: what reaching it costs and requires.
    /// </summary>
    public class UpgradeLevels
    {
        public readonly int Level;
        public readonly List<CostItem> Cost;
        public readonly Requirements Requirements;

        public UpgradeLevels(JSONNode node)
        {
            Level = node["level"].AsInt;
            Cost = CostItem.ListOf(node["cost"]);
            Requirements = new Requirements(node["requirements"]);
        }
    }
}
