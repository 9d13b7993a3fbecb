using System.Collections.Generic;
using System.Linq;
using library.eventCondition;
using library.item;
using library.rangedReward;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    /// <summary>
    /// A quest: its one condition must happen RequiredAmount times (or reach that level) to earn
    /// Rewards. Its asset is a whole key, drawn as it is.
    /// </summary>
    public class LibraryItemQuest : LibraryItem
    {
        public readonly int RequiredAmount;
        public readonly List<EventCondition> Conditions;
        public readonly List<RangedReward> Rewards;

        public LibraryItemQuest(JSONNode node) : base(node)
        {
            RequiredAmount = node["requiredAmount"].AsInt;
            Conditions = node["conditions"].Children.Select(EventCondition.Of).ToList();
            Rewards = RangedReward.ListOf(node["rewards"]);
        }

        public string AssetKey => Asset;
    }
}
