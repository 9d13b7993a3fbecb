using system.localization;
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows.basic {
  /// <summary>
  /// A full window of a fixed size: title row, close button, and the content filling the rest.
  /// </summary>
  public abstract class UntabbedWindowBase : Popup {
    protected UntabbedWindowBase() : base(true) { }

    protected abstract int Width();
    protected abstract int Height();
    protected abstract L Title();
    protected abstract XObj WindowContent();

    protected override XObj MakeContent() {
      return X.ImgSliced("ui.wnd.untabbed", null, Width(), Height(), 12, 12, 12, 12)[
        X.VDiv(U.Parent, U.Parent, null, 0, 0, 0, 0, 8)[
          Txt.WindowTitle(Title()),
          X.Div(U.Parent, U.Parent)[WindowContent()]
        ],
        X.BtnFixed("ui.btn.close", MWindow.Pop, anchor: Anchor.RightTop)
      ];
    }
  }
}
