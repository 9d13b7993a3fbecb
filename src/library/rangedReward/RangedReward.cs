using System.Collections.Generic;
using System.Linq;
using utils.SimpleJSON;

namespace library.rangedReward
{
    /// <summary>
    /// A reward of Min to Max of one item; the server picks the amount.
    /// </summary>
    public class RangedReward
    {
        public readonly int TypeId;
        public readonly int Min;
        public readonly int Max;

        public RangedReward(JSONNode node)
        {
            TypeId = node["typeId"].AsInt;
            Min = node["min"].AsInt;
            Max = node["max"].AsInt;
        }

        public static List<RangedReward> ListOf(JSONNode node)
        {
            return node.Children.Select(n => new RangedReward(n)).ToList();
        }
    }
}
