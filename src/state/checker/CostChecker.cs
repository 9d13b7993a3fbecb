/*
 * Checks cost items against the player's amounts held in GameState. CheckOk compares the amounts
 * directly. The other methods build one RejectEntry per item, either as live props or as plain
 * values. CheckOkAuto reduces the props to a single bool that holds when no entry is rejected.
 */
using System.Collections.Generic;
using System.Linq;
using library.root;
using state.reject;
using ui.x.prop;

namespace state.checker {
  public static class CostChecker {
    public static List<Prop<RejectEntry>> AsProp(List<CostItem> items) {
      return items.Select(item => CheckCost<Prop<RejectEntry>>(item, true)).Where(item => item != null).ToList();
    }

    public static List<RejectEntry> AsValue(List<CostItem> items) {
      return items.Select(item => CheckCost<RejectEntry>(item, false)).Where(item => item != null).ToList();
    }

    public static Prop<bool> CheckOkAuto(List<CostItem> items) {
      return AList<RejectEntry>.Of(items.Select(i => CheckCost<Prop<RejectEntry>>(i, true)).ToList())
        .Map(v => v.All(vv => !vv.Rejected));
    }

    public static bool CheckOk(List<CostItem> items) {
      return items.TrueForAll(item => GameState.OfTypeId(item.TypeId).NumValue.Get() >= item.Amount);
    }

    /// <summary>
    /// autoProp picks the shape of the result: Prop&lt;RejectEntry&gt; for true and RejectEntry for
    /// false. T must match that shape, or the cast throws.
    /// </summary>
    private static T CheckCost<T>(CostItem item, bool autoProp) {
      var sItem = GameState.OfTypeId(item.TypeId);
      return autoProp
        ? (T) (object) sItem.NumValue.Map(value => new RejectEntry(sItem, item.Amount))
        : (T) (object) new RejectEntry(sItem, item.Amount);
    }
  }
}
