/*
 * Shows a notice built on SimplePopupBase, so it is drawn from the splash pack: the caption is the
 * title row, and under it come the message, wrapped and centred, and a single button.
 */
using system.localization;
using ui.managers;
using ui.q.lego.alias;
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows {
  /// <summary>
  /// A notice: title, message and OK, which closes it.
  /// </summary>
  public class NotifyWindow : basic.SimplePopupBase {
    private readonly L _title;
    private readonly L _message;

    /// <summary>
    /// With header true the title row is drawn. With footer true the shade does not close the
    /// notice, so OK is the only way out.
    /// </summary>
    public NotifyWindow(L title, L message) : base(true, true) {
      _title = title;
      _message = message;
    }

    protected override XObj ContentPane() {
      return X.VDiv(U.Parent, U.Content, null, 8, 16, 8, 8, 20, Anchor.MiddleTop)[
        Txt.NormalMultilineCenter(_message, U.Parent, U.Default),
        Btn.AlwaysGreen(L.Btn.Ok, MWindow.Pop, 200)
      ];
    }

    protected override L Title() => _title;
    protected override U Width() => 500;
    /// <summary>
    /// The height follows the content, so a longer message makes the frame taller.
    /// </summary>
    protected override U Height() => U.Content;
  }
}
