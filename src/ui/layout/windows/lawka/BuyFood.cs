using System;
using System.Collections.Generic;
using library.root;
using state;
using state.assetkey;
using system.localization;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows.brick;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows.lawka {
  /// <summary>
  /// Buys food for the price per unit of the library's settings: a stepper picks the amount and
  /// the price follows it. A price the player cannot pay opens NoRubies for rubies, or the
  /// missing-resource notice for anything else.
  /// </summary>
  public class BuyFood : UntabbedWindowBase {
    private readonly AVar<int> _amount = new AVar<int>(10);

    protected override int Width() {
      return 432;
    }

    protected override int Height() {
      return 480;
    }

    protected override L Title() {
      return L.Wnd.Title.Buy.Food;
    }

    protected override XObj WindowContent() {
      var settings = GameState.LibSettings;
      var food = GameState.OfTypeId(settings.FoodTypeId);
      var priceItem = GameState.OfTypeId(settings.FoodPrice.TypeId);
      return X.VDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, 24, Anchor.MiddleTop)[
        Txt.NormalMultilineCenter(L.Wnd.Food.Amount, U.Parent, U.Default),
        X.HDiv(null, null, null, 0, 0, 0, 0, 24)[
          X.Btn("ui.btn.minus", () => _amount.Set(Math.Max(1, _amount.Get() - 1))),
          ResInfo.Of(food.AssetKey(AssetSize.Small), _amount),
          X.Btn("ui.btn.plus", () => _amount.Set(_amount.Get() + 1))
        ],
        ResInfo.Of(priceItem, _amount.Map(a => a * settings.FoodPrice.Amount)),
        Btn.AlwaysGreen(L.Btn.Buy, Buy, 200)
      ];
    }

    private void Buy() {
      var price = GameState.LibSettings.FoodPrice;
      if (Refusal.Of(new List<CostItem> {new CostItem(price.TypeId, price.Amount * _amount.Get())})) {
        return;
      }
      RpcLock.BuyFood(_amount.Get());
      MWindow.Pop();
    }
  }
}
