using library.item.libraryItem;
using state.assetkey;
using ui.x.prop;
using utils.SimpleJSON;

namespace state.items
{
    /// <summary>
    /// A quest; NumValue is its state: 0 locked, 1 new, 2 in progress, 3 ready to claim, 4
    /// claimed. Progress counts toward LibItem.RequiredAmount. Collapsed is the quest window's own
    /// choice, kept while the game runs.
    /// </summary>
    public class SQuest : Item
    {
        public readonly LibraryItemQuest LibItem;
        private readonly AVar<int> _progress = new AVar<int>(0);
        private readonly AVar<bool> _seen = new AVar<bool>(false);
        private readonly AVar<bool> _collapsed = new AVar<bool>(false);

        public SQuest(LibraryItemQuest libItem) : base(libItem)
        {
            LibItem = libItem;
            Available = NumValue.Map(v => v >= 1 && v <= 3);
            ShowNewMarker = AFunc<bool>.Of(NumValue, _seen, (v, seen) => !seen && (v == 1 || v == 2));
            ShowCompletedMarker = NumValue.Map(v => v == 3);
        }

        public Prop<int> Progress => _progress;

        /// <summary>
        /// Opened and not yet claimed.
        /// </summary>
        public Prop<bool> Available { get; }

        /// <summary>
        /// Opened and not yet seen by the player.
        /// </summary>
        public Prop<bool> ShowNewMarker { get; }

        /// <summary>
        /// Done and waiting for its reward to be claimed.
        /// </summary>
        public Prop<bool> ShowCompletedMarker { get; }

        public Prop<bool> Collapsed => _collapsed;

        public void ToggleCollapsed()
        {
            _collapsed.Set(!_collapsed.Get());
        }

        /// <summary>
        /// The quest's icon, a whole key in the library.
        /// </summary>
        public override string AssetKey(AssetSize size = null)
        {
            return LibItem.AssetKey;
        }

        /// <summary>
        /// Reads {"progress": 2, "seen": true} of userInfo's "quests".
        /// </summary>
        internal void Update(JSONNode node)
        {
            _progress.Set(node["progress"].AsInt);
            _seen.Set(node["seen"].AsBool);
        }
    }
}
