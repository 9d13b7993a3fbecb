using library.item.libraryItem;
using state.reject;
using state.wheretoget;

namespace state.items
{
    /// <summary>
    /// A counted item; NumValue is the amount held (for the player level, item 6, the level).
    /// </summary>
    public class SResource : Item
    {
        public readonly LibraryItemResource LibItem;

        public SResource(LibraryItemResource libItem) : base(libItem)
        {
            LibItem = libItem;
        }

        /// <summary>
        /// The repeatable missions and stage slots that reward it, best first.
        /// </summary>
        public override ItemLocation WhereToGet(RejectEntry reject)
        {
            var missions = MissionFinder.FindRelevantMissionsWithClosed(TypeId, 3);
            return missions.Count > 0 ? new InMission(missions) : ItemLocation.Nowhere;
        }
    }
}
