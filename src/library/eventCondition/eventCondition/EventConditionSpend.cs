/*
 * Parses a spend condition: the id of the spent item, and whether that item is a resource or a
 * refillable.
 */
using System;
using library.eventCondition.eventCondition.spend;
using utils.SimpleJSON;

namespace library.eventCondition.eventCondition
{
    /// <summary>
    /// Spend the item TypeId. {"kind": "spend", "type": "resource" | "refillable", "typeId": 3}
    /// </summary>
    public class EventConditionSpend : EventCondition
    {
        public readonly int TypeId;
        public readonly SpendType Type;

        public EventConditionSpend(JSONNode node)
        {
            TypeId = node["typeId"].AsInt;
            // Matched to SpendType ignoring case, so "refillable" gives Refillable. An unknown
            // name makes Enum.Parse throw.
            Type = (SpendType) Enum.Parse(typeof(SpendType), node["type"].Value, true);
        }

        public override EventConditionEvents EventConditionEvents => EventConditionEvents.Spend;
    }
}
