using api;
using system.localization;
using ui.managers;
using ui.q.lego.alias;
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows {
  /// <summary>
  /// A server call failed: the generic error text and OK. MWindow.RpcError has already put the
  /// village back underneath, so closing it leaves the player there.
  /// </summary>
  public class ErrorWindow : basic.SimplePopupBase {
    public ErrorWindow(RpcError error) : base(true, true) { }

    protected override XObj ContentPane() {
      return X.VDiv(U.Parent, U.Content, null, 8, 16, 8, 8, 20, Anchor.MiddleTop)[
        Txt.NormalMultilineCenter(L.Error.Msg.Something_went_wrong, U.Parent, U.Default),
        Btn.AlwaysGreen(L.Btn.Ok, MWindow.Pop, 200)
      ];
    }

    protected override L Title() => L.Wnd.Title.Error;
    protected override U Width() => 500;
    protected override U Height() => U.Content;
  }
}
