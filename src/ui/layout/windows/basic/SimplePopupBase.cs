using system.localization;
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows.basic {
  /// <summary>
  /// A framed notice: a title row over the content. It is drawn from the splash pack only, so the
  /// start-up windows work before anything is downloaded. header shows the title row;
  /// footer means the content ends in its own buttons, which are then the only way on, while
  /// without it a tap on the shade closes the notice.
  /// </summary>
  public abstract class SimplePopupBase : Popup {
    private readonly bool _header;

    protected SimplePopupBase(bool header, bool footer) : base(!footer) {
      _header = header;
    }

    protected abstract XObj ContentPane();
    protected abstract L Title();
    protected abstract U Width();
    protected abstract U Height();

    protected override XObj MakeContent() {
      var body = X.VDiv(U.Parent, U.Content, null, 0, 0, 0, 0, 12, Anchor.MiddleTop);
      if (_header) {
        body.Add(Txt.WindowTitle(Title()));
      }
      body.Add(ContentPane());
      return X.ImgSliced("splash.wnd.simple", null, Width(), Height(), 24, 24, 24, 24)[body];
    }
  }
}
