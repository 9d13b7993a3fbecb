/*
 * Builds the quest condition subclass that a JSON node's "kind" names, and tags each condition
 * with the event family it listens to.
 */
using System;
using library.eventCondition.eventCondition;
using utils.SimpleJSON;

namespace library.eventCondition
{
    /// <summary>
    /// What a quest counts, by "kind": spending or earning an item, or completing something.
    /// </summary>
    public abstract class EventCondition
    {
        /// <summary>
        /// Lets listeners sort conditions by event without checking types.
        /// </summary>
        public abstract EventConditionEvents EventConditionEvents { get; }

        public static EventCondition Of(JSONNode node)
        {
            // Kinds must match exactly, including case. Any other kind throws, with the kind in
            // the message.
            switch (node["kind"].Value)
            {
                case "spend":
                    return new EventConditionSpend(node);
                case "earn":
                    return new EventConditionEarn(node);
                case "complete":
                    return new EventConditionComplete(node);
                default:
                    throw new ArgumentException("Unknown event condition kind '" + node["kind"].Value + "'");
            }
        }
    }

    public enum EventConditionEvents
    {
        Spend,
        Earn,
        Complete,
        Coregame
    }
}
