using System.Globalization;
using System.Linq;
using state;
using state.assetkey;
using system;
using system.localization;
using ui.layout.windows.basic;
using ui.q.lego.alias;
using ui.q.lego.windows.brick;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows.lawka {
  /// <summary>
  /// The ruby packs the store sells, one row each: rubies and the price button. A paid purchase
  /// is closed by Billing's listener (MWindow.Pop), so this window must be the top one while the
  /// store answers; a refused one leaves it open under the failure notice.
  /// </summary>
  public class RubyLawkaWindow : UntabbedWindowBase {
    protected override int Width() {
      return 432;
    }

    protected override int Height() {
      return 672;
    }

    protected override L Title() {
      return L.Wnd.Title.Rubies;
    }

    protected override XObj WindowContent() {
      var ruby = GameState.OfTypeId(2);
      return X.VDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, 12, Anchor.MiddleTop)[
        Billing.Instance.GetAvailableBillings().Select(item =>
          Area.Light()[
            X.HDiv(U.Parent, null, null, 12, 12, 12, 12, 12)[
              ResInfo.Of(ruby.AssetKey(AssetSize.Small), (L)item.ServerBilling.MultipliedAmount),
              X.Div(U.Parent),
              Btn.BillingBtn(item.ServerBilling.Price.ToString(CultureInfo.InvariantCulture),
                () => Billing.Instance.Purchase(item.StoreId), 160)
            ]
          ]
        ).ToArray()
      ];
    }
  }
}
