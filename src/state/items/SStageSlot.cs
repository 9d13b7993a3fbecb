using System;
using library.item.libraryItem;
using state.assetkey;
using ui.x.prop;
using UnityEngine;
using utils.SimpleJSON;

namespace state.items
{
    /// <summary>
    /// A stage slot; NumValue is the type id of the mission in it, 0 for none. SecondsToRefill
    /// counts down to the refill, -1 when the slot is ready. Difficulty 2, 3 and 4 are easy, normal
    /// and hard; a slot below 2 is not shown.
    /// </summary>
    public class SStageSlot : Item
    {
        public readonly LibraryItemStageSlot LibItem;
        private readonly AVar<int> _difficulty = new AVar<int>(0);
        private float _refillAt;

        public SStageSlot(LibraryItemStageSlot libItem) : base(libItem)
        {
            LibItem = libItem;
            SecondsToRefill = AWatch<int>.Watch(CountSecondsToRefill);
        }

        /// <summary>
        /// Counted again on every frame's tick.
        /// </summary>
        public Prop<int> SecondsToRefill { get; }

        public Prop<int> Difficulty => _difficulty;

        public bool IsStageAvailable()
        {
            return GameState.OfTypeId<SStage>(LibItem.StageId).IsUnlocked();
        }

        /// <summary>
        /// The slot's marker for its difficulty; markers come in one size.
        /// </summary>
        public override string AssetKey(AssetSize size = null)
        {
            var difficulty = _difficulty.Get();
            return difficulty >= 4 ? "mission.slot.hard" : difficulty == 3 ? "mission.slot.normal" : "mission.slot.easy";
        }

        /// <summary>
        /// Reads {"secondsToRefill": 120, "difficulty": 2} of userInfo's "slots".
        /// </summary>
        internal void Update(JSONNode node)
        {
            var seconds = node["secondsToRefill"].AsInt;
            _refillAt = seconds < 0 ? 0 : Time.realtimeSinceStartup + seconds;
            _difficulty.Set(node["difficulty"].AsInt);
        }

        private int CountSecondsToRefill()
        {
            var left = _refillAt - Time.realtimeSinceStartup;
            return left > 0 ? (int) Math.Ceiling(left) : -1;
        }
    }
}
