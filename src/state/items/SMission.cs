using library.item.libraryItem;
using state.assetkey;
using state.checker;

namespace state.items
{
    /// <summary>
    /// A mission; NumValue is 1 once completed (a repeatable mission stays 0).
    /// </summary>
    public class SMission : Item
    {
        public readonly LibraryItemMission LibItem;

        public SMission(LibraryItemMission libItem) : base(libItem)
        {
            LibItem = libItem;
        }

        /// <summary>
        /// The mission's own requirements hold.
        /// </summary>
        public bool IsAvailable()
        {
            return ReqChecker.CheckOk(LibItem.Requirements);
        }

        public bool IsStageAvailable()
        {
            return GameState.OfTypeId<SStage>(LibItem.StageId).IsUnlocked();
        }

        /// <summary>
        /// The map marker of the mission's kind; markers come in one size.
        /// </summary>
        public override string AssetKey(AssetSize size = null)
        {
            return "mission.marker." + LibItem.MissionKind.ToString().ToLowerInvariant() + "." + AssetSize.Normal.Suffix;
        }
    }
}
