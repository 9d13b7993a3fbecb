using coregame.engine.tile;
using library.item.libraryItem.missionGoals;

namespace coregame.engine.mapobject.impl
{
    /// <summary>
    /// Taking it counts towards the mission's goal of kind Goal (a chest to collect, a castaway to
    /// save, a site to build on).
    /// </summary>
    public class MissionItem : StaticItem
    {
        public readonly MissionGoalKind Goal;

        public MissionItem(int id, Tile location, string assetKey, MissionGoalKind goal)
            : base(id, MapObjectType.MissionItem, location, assetKey)
        {
            Goal = goal;
        }
    }
}
