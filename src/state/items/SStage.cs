using library.item.libraryItem;
using state.assetkey;

namespace state.items
{
    /// <summary>
    /// A stage (region); NumValue is above 0 once unlocked. Its art is named by its type id
    /// (mission.map.back.s4, mission.fragments.s11.f0).
    /// </summary>
    public class SStage : Item
    {
        public readonly LibraryItemStage LibItem;

        public SStage(LibraryItemStage libItem) : base(libItem)
        {
            LibItem = libItem;
        }

        public bool IsUnlocked()
        {
            return NumValue.Get() > 0;
        }

        /// <summary>
        /// The stage map's icon: the stage's own when unlocked, else a lock that shows whether the
        /// fragments for restoring it are all there. Icons come in one size.
        /// </summary>
        public override string AssetKey(AssetSize size = null)
        {
            if (IsUnlocked())
            {
                return base.AssetKey(AssetSize.Normal);
            }
            var cost = LibItem.UnlockCost[0];
            return GameState.OfTypeId(cost.TypeId).NumValue.Get() >= cost.Amount
                ? "mission.map.lock.canunlock"
                : "mission.map.lock.locked";
        }

        public string GetRegionBack()
        {
            return "mission.map.back.s" + TypeId;
        }

        public string GetMapBack()
        {
            return "mission.fragments.s" + TypeId + ".back";
        }

        public string GetFragment(int i)
        {
            return "mission.fragments.s" + TypeId + ".f" + i;
        }
    }
}
