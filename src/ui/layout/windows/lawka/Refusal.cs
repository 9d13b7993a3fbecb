using System.Collections.Generic;
using library.root;
using state.checker;
using state.reject;
using ui.managers;

namespace ui.layout.windows.lawka {
  /// <summary>
  /// A price the captain cannot pay: short of rubies the ruby offer opens, short of anything else
  /// the window telling where to get it.
  /// </summary>
  public static class Refusal {
    /// <summary>
    /// True, after opening the window, when the price is not met.
    /// </summary>
    public static bool Of(List<CostItem> price) {
      var reject = RejectEntry.GetMainReject(CostChecker.AsValue(price));
      if (reject == null) {
        return false;
      }
      if (reject.Item.TypeId == 2) {
        MWindow.NoRubies();
      } else {
        MWindow.MissingForCollection(reject, false);
      }
      return true;
    }
  }
}
