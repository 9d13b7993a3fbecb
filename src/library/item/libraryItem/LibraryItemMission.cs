using System;
using System.Collections.Generic;
using System.Linq;
using library.item;
using library.item.libraryItem.mission;
using library.item.libraryItem.missionGoals;
using library.rangedReward;
using library.requirements;
using library.root;
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    /// <summary>
    /// A mission on a stage's region map at X, Y. It opens when its Requirements hold; starting it
    /// costs Cost (food); winning means meeting its Goals and pays Rewards. Repeatable is 1 for a
    /// mission that can be played again and again. MissionKind picks the map marker.
    /// </summary>
    public class LibraryItemMission : LibraryItem
    {
        public readonly int StageId;
        public readonly double X;
        public readonly double Y;
        public readonly MissionKind MissionKind;
        public readonly int Repeatable;
        public readonly List<CostItem> Cost;
        public readonly Requirements Requirements;
        public readonly List<MissionGoal> Goals;
        public readonly List<RangedReward> Rewards;

        public LibraryItemMission(JSONNode node) : base(node)
        {
            StageId = node["stageId"].AsInt;
            X = node["x"].AsDouble;
            Y = node["y"].AsDouble;
            MissionKind = (MissionKind) Enum.Parse(typeof(MissionKind), node["missionKind"].Value, true);
            Repeatable = node["repeatable"].AsInt;
            Cost = CostItem.ListOf(node["cost"]);
            Requirements = new Requirements(node["requirements"]);
            Goals = node["goals"].Children.Select(n => new MissionGoal(n)).ToList();
            Rewards = RangedReward.ListOf(node["rewards"]);
        }
    }
}
