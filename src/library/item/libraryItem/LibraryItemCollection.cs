using System.Collections.Generic;
using System.Linq;
using library.item;
using library.item.libraryItem.collectionLevels;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    /// <summary>
    /// A village building. Levels run from 0 (not built) to the top level; each entry holds where
    /// the building stands, what reaching the level costs and requires, and the bonuses it gives.
    /// </summary>
    public class LibraryItemCollection : LibraryItem
    {
        public readonly List<CollectionLevels> Levels;

        public LibraryItemCollection(JSONNode node) : base(node)
        {
            Levels = node["levels"].Children.Select(n => new CollectionLevels(n)).ToList();
        }
    }
}
