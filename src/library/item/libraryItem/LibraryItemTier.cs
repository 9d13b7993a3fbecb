using System.Collections.Generic;
using System.Linq;
using library.item;
using library.item.libraryItem.upgradeLevels;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    /// <summary>
    /// A hero's tier (mastery). Resource is the id of the medals that hire the hero and raise his
    /// tier; Levels run from tier 1, each with its cost and the hero level it requires.
    /// </summary>
    public class LibraryItemTier : LibraryItem
    {
        public readonly int Resource;
        public readonly List<UpgradeLevels> Levels;

        public LibraryItemTier(JSONNode node) : base(node)
        {
            Resource = node["resource"].AsInt;
            Levels = node["levels"].Children.Select(n => new UpgradeLevels(n)).ToList();
        }
    }
}
