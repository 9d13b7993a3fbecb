/*
 * Parses an earn condition: the id of the earned item, and whether that item is a resource or a
 * refillable.
 */
using System;
using library.eventCondition.eventCondition.earn;
using utils.SimpleJSON;

namespace library.eventCondition.eventCondition
{
    /// <summary>
    /// Earn the item TypeId. {"kind": "earn", "type": "resource" | "refillable", "typeId": 3}
    /// </summary>
    public class EventConditionEarn : EventCondition
    {
        public readonly int TypeId;
        public readonly EarnType Type;

        public EventConditionEarn(JSONNode node)
        {
            TypeId = node["typeId"].AsInt;
            // Matched to EarnType ignoring case, so "resource" gives Resource. An unknown name
            // makes Enum.Parse throw.
            Type = (EarnType) Enum.Parse(typeof(EarnType), node["type"].Value, true);
        }

        public override EventConditionEvents EventConditionEvents => EventConditionEvents.Earn;
    }
}
