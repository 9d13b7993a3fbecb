using System.Collections.Generic;
using System.Linq;
using library.item;
using library.root;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    /// <summary>
    /// A pirate. Cost hires him and is paid in his tier's resource. Skills lists his skill ids in
    /// the order the tiers unlock them: the first, active one comes with tier 1, the next with tier 2
    /// and so on. Tier and Level are the ids of his tier and level items.
    /// </summary>
    public class LibraryItemHero : LibraryItem
    {
        public readonly List<CostItem> Cost;
        public readonly List<int> Skills;
        public readonly int Tier;
        public readonly int Level;

        public LibraryItemHero(JSONNode node) : base(node)
        {
            Cost = CostItem.ListOf(node["cost"]);
            Skills = node["skills"].Children.Select(n => n.AsInt).ToList();
            Tier = node["tier"].AsInt;
            Level = node["level"].AsInt;
        }
    }
}
