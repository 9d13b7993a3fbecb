using System;
using library.item.libraryItem.missionGoals;
using ui.x.prop;

namespace coregame.engine.mission
{
    /// <summary>
    /// A goal of the running mission for the header: its icon, Count to reach and the Progress so
    /// far, which follows the battle.
    /// </summary>
    public class MissionEntry
    {
        public readonly MissionGoalKind Kind;
        public readonly string AssetKey;
        public readonly int Count;
        private readonly AVar<int> _progress = new AVar<int>(0);

        public MissionEntry(MissionGoal goal)
        {
            Kind = goal.Kind;
            AssetKey = goal.AssetKey;
            Count = goal.Count;
        }

        public Prop<int> Progress => _progress;

        public bool Done => _progress.Get() >= Count;

        public void Advance()
        {
            _progress.Set(Math.Min(Count, _progress.Get() + 1));
        }
    }
}
