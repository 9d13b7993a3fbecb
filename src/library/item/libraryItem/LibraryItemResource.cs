using System.Collections.Generic;
using System.Linq;
using library.item;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    /// <summary>
    /// Anything counted: gold, rubies, food, the player level, fragments, consumables, medals,
    /// collection parts and bonuses. Tags name its uses, e.g. "consumable" for a skill's charges.
    /// </summary>
    public class LibraryItemResource : LibraryItem
    {
        public readonly List<string> Tags;

        public LibraryItemResource(JSONNode node) : base(node)
        {
            Tags = node["tags"].Children.Select(n => n.Value).ToList();
        }
    }
}
