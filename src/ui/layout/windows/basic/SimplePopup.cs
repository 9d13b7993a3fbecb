using system.localization;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows.basic {
  /// <summary>
  /// A SimplePopupBase built from its parts, for info windows made on the fly.
  /// </summary>
  public class SimplePopup : SimplePopupBase {
    private readonly U _width;
    private readonly U _height;
    private readonly L _title;
    private readonly XObj _content;

    public SimplePopup(U width, U height, L title, XObj content) : base(true, false) {
      _width = width;
      _height = height;
      _title = title;
      _content = content;
    }

    protected override XObj ContentPane() => _content;
    protected override L Title() => _title;
    protected override U Width() => _width;
    protected override U Height() => _height;
  }
}
