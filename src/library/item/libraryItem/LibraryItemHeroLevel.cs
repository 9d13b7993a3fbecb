using System.Collections.Generic;
using System.Linq;
using library.item;
using library.item.libraryItem.upgradeLevels;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    /// <summary>
    /// A hero's level. Levels run from 1; each entry holds what reaching it costs.
    /// </summary>
    public class LibraryItemHeroLevel : LibraryItem
    {
        public readonly List<UpgradeLevels> Levels;

        public LibraryItemHeroLevel(JSONNode node) : base(node)
        {
            Levels = node["levels"].Children.Select(n => new UpgradeLevels(n)).ToList();
        }
    }
}
