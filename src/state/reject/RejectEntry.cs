using System.Collections.Generic;
using state.items;

namespace state.reject
{
    /// <summary>
    /// One thing asked of the player (a cost or a requirement): Item must hold at least Needed.
    /// Rejected tells, as of construction, whether it falls short; checkers make a new entry on
    /// every change of the item's value.
    /// </summary>
    public class RejectEntry
    {
        public readonly Item Item;
        public readonly NeededValue Needed;
        public readonly bool Rejected;

        public RejectEntry(Item item, int needed)
        {
            Item = item;
            Needed = new NeededValue(needed);
            Rejected = item.NumValue.Get() < needed;
        }

        /// <summary>
        /// The first rejected entry, the one to tell the player about; null when none is rejected or
        /// there is no list (nothing left to upgrade).
        /// </summary>
        public static RejectEntry GetMainReject(List<RejectEntry> entries)
        {
            return entries?.Find(e => e.Rejected);
        }
    }

    /// <summary>
    /// The value an entry asks for.
    /// </summary>
    public class NeededValue
    {
        public readonly int Min;

        public NeededValue(int min)
        {
            Min = min;
        }

        public int GetSingleValue()
        {
            return Min;
        }
    }
}
