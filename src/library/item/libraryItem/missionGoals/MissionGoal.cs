using System;
using utils.SimpleJSON;

namespace library.item.libraryItem.missionGoals
{
    /// <summary>
    /// What a mission asks: Count times of its kind, e.g. destroy 3 enemies. AssetKey is the goal's
    /// icon.
    /// </summary>
    public class MissionGoal
    {
        public readonly MissionGoalKind Kind;
        public readonly int Count;

        public MissionGoal(JSONNode node)
        {
            Kind = (MissionGoalKind) Enum.Parse(typeof(MissionGoalKind), node["kind"].Value, true);
            Count = node["count"].AsInt;
        }

        public string AssetKey => "mission.goal." + Kind.ToString().ToLowerInvariant();
    }

    public enum MissionGoalKind
    {
        Destroy,
        Collect,
        Save,
        Build,
        UseAbility
    }
}
