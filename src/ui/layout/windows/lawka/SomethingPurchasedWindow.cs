/*
 * Popup reporting what a purchase added: a centred line of text, the icon and amount of the item
 * with the given type id, and an OK button that closes it. Its width is fixed at 500 and its
 * height fits the content.
 */
using state;
using state.assetkey;
using system.localization;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows.brick;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows.lawka {
  /// <summary>
  /// What a purchase added: the item's icon and amount, and OK.
  /// </summary>
  public class SomethingPurchasedWindow : basic.SimplePopupBase {
    private readonly int _typeId;
    private readonly int _amount;

    public SomethingPurchasedWindow(int typeId, int amount) : base(true, true) {
      _typeId = typeId;
      _amount = amount;
    }

    protected override XObj ContentPane() {
      // The item is looked up by its type id when the content is built. The amount is cast to L,
      // which shows it as a fixed number.
      return X.VDiv(U.Parent, U.Content, null, 8, 16, 8, 8, 20, Anchor.MiddleTop)[
        Txt.NormalMultilineCenter(L.Wnd.Purchased, U.Parent, U.Default),
        ResInfo.Of(GameState.OfTypeId(_typeId).AssetKey(AssetSize.Small), (L)_amount),
        Btn.AlwaysGreen(L.Btn.Ok, MWindow.Pop, 200)
      ];
    }

    protected override L Title() => L.Wnd.Title.Purchased;
    protected override U Width() => 500;
    protected override U Height() => U.Content;
  }
}
