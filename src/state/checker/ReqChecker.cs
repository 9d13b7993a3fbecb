using System.Collections.Generic;
using System.Linq;
using library.requirements;
using state.reject;
using ui.x.prop;

namespace state.checker
{
    /// <summary>
    /// Requirements checked against the player's state, as CostChecker checks costs.
    /// </summary>
    public static class ReqChecker
    {
        /// <summary>
        /// One entry per requirement, renewed whenever the required item's value changes.
        /// </summary>
        public static List<Prop<RejectEntry>> CreatePropChecker(Requirements req)
        {
            return req.Items.Select(r =>
            {
                var item = GameState.OfTypeId(r.TypeId);
                return item.NumValue.Map(value => new RejectEntry(item, r.Min));
            }).ToList();
        }

        /// <summary>
        /// True when every required item's value is at least its minimum; no requirements give true.
        /// </summary>
        public static bool CheckOk(Requirements req)
        {
            return req.Items.TrueForAll(r => GameState.OfTypeId(r.TypeId).NumValue.Get() >= r.Min);
        }
    }
}
