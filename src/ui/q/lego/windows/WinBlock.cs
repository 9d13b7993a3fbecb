/*
 * Small layout helpers for window content. They make a horizontal row sized to the parent, a
 * square spacer of a fixed size, and a spacer sized to the parent in both directions.
 */
using ui.x;
using ui.x.raw;
using ui.q.types;
using ui.x.support;
using ui.q.lego.alias;
using ui.x.prop;
using system.localization;
using ui.x.act;
using ui.x.sprid;
namespace ui.q.lego.windows {
  public static class WinBlock {
    public static XObj Horizontal(double padX = 0, Anchor alignment = Anchor.Middle) {
      return
        X.HDiv(U.Parent, padX: padX, alignment: alignment);
    }

    /// <summary>
    /// The same value is used for width and height, so Spacer(10) yields a 10 by 10 gap.
    /// </summary>
    public static XObj Spacer(double value) {
      return
        X.Div(value, value);
    }

    public static XObj FillSpacer() {
      return
        X.Div(U.Parent, U.Parent);
    }
  }
}
