using System.Collections.Generic;
using System.Linq;
using utils.SimpleJSON;

namespace library.root
{
    /// <summary>
    /// An amount of one item: a price, a reward or a bonus. In lib.json {"typeId": 3, "amount": 100}.
    /// </summary>
    public class CostItem
    {
        public readonly int TypeId;
        public readonly int Amount;

        public CostItem(int typeId, int amount)
        {
            TypeId = typeId;
            Amount = amount;
        }

        public CostItem(JSONNode node) : this(node["typeId"].AsInt, node["amount"].AsInt)
        {
        }

        /// <summary>
        /// The entries of a JSON array; an absent array gives an empty list.
        /// </summary>
        public static List<CostItem> ListOf(JSONNode node)
        {
            return node.Children.Select(n => new CostItem(n)).ToList();
        }
    }
}
