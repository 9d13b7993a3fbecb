/*
 * Extension methods that lay a full-size button over an element. Tapping it opens a tooltip placed
 * offset units above the element's screen Y, and the element is returned for chaining.
 */
using JetBrains.Annotations;
using state;
using state.items;
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;
using utils.lang;

namespace ui.layout.utils {
  public static class TooltipUtils {
    [MustUseReturnValue]
    public static XObj WithTooltip(this XObj parent, Item item, double offset = 66) {
      parent.Add(X.BtnFixed("ui.shade.white00", () => MWindow.Tooltip(item.Description(), parent.ScreenY - offset), null, U.Parent, U.Parent));
      return parent;
    }

    [MustUseReturnValue]
    public static XObj WithTooltip(this XObj parent, int typeId, double offset) {
      // The item is looked up once, when the tooltip is attached, not on each tap.
      var item = GameState.OfTypeId(typeId);
      parent.Add(X.BtnFixed("ui.shade.white00", () => MWindow.Tooltip(item.Description(), parent.ScreenY - offset), null, U.Parent, U.Parent));
      return parent;
    }

    [MustUseReturnValue]
    public static XObj WithTooltip(this XObj parent, system.localization.L text, double offset) {
      parent.Add(X.BtnFixed("ui.shade.white00", () => MWindow.Tooltip(text, parent.ScreenY - offset), null, U.Parent, U.Parent));
      return parent;
    }
  }
}
