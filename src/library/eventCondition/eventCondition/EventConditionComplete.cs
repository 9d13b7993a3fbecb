using System;
using library.eventCondition.eventCondition.complete;
using utils.SimpleJSON;

namespace library.eventCondition.eventCondition
{
    /// <summary>
    /// Complete something of Type: the mission TypeId (-1 any), the collection TypeId's level, the
    /// skill TypeId's upgrade, the hero TypeId's tier or level (-1 any hero), or the player level.
    /// {"kind": "complete", "type": "mission", "typeId": 7}
    /// </summary>
    public class EventConditionComplete : EventCondition
    {
        public readonly int TypeId;
        public readonly CompleteType Type;

        public EventConditionComplete(JSONNode node)
        {
            TypeId = node["typeId"].AsInt;
            Type = (CompleteType) Enum.Parse(typeof(CompleteType), node["type"].Value, true);
        }

        public override EventConditionEvents EventConditionEvents => EventConditionEvents.Complete;
    }
}
