/*
 * A shop offer read from JSON: a price list and one granted item.
 */
using System.Collections.Generic;
using library.item;
using library.root;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    /// <summary>
    /// A shop offer: pay Price, get ResultReward.
    /// </summary>
    public class LibraryItemShop : LibraryItem
    {
        public readonly List<CostItem> Price;
        public readonly CostItem ResultReward;

        public LibraryItemShop(JSONNode node) : base(node)
        {
            Price = CostItem.ListOf(node["price"]);
            // resultReward is a single object, not an array, so it does not go through ListOf.
            ResultReward = new CostItem(node["resultReward"]);
        }
    }
}
