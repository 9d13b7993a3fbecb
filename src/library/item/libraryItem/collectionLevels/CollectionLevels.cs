using System.Collections.Generic;
using library.requirements;
using library.root;
using library.support;
using utils.SimpleJSON;

namespace library.item.libraryItem.collectionLevels
{
    /// <summary>
    /// One level of a village building: where it stands on the rock (from the rock's bottom
    /// middle), what reaching the level costs and requires, and the bonuses the level gives (a bonus
    /// item's id and amount).
    /// </summary>
    public class CollectionLevels
    {
        public readonly int Level;
        public readonly Position Pos;
        public readonly List<CostItem> Cost;
        public readonly Requirements Requirements;
        public readonly List<CostItem> Bonuses;

        public CollectionLevels(JSONNode node)
        {
            Level = node["level"].AsInt;
            Pos = new Position(node["pos"]);
            Cost = CostItem.ListOf(node["cost"]);
            Requirements = new Requirements(node["requirements"]);
            Bonuses = CostItem.ListOf(node["bonuses"]);
        }
    }
}
