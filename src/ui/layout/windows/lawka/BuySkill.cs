/*
 * Window that sells more charges of an active skill's consumable. The constructor resolves the
 * skill, its consumable and the first shop item whose reward is that consumable. The content shows
 * the skill, the consumable's description, the reward amount and a price button. Buy checks the
 * whole price through Refusal, which opens its own notice and stops the purchase. Otherwise it
 * sends the purchase, closes this window and gives the reward amount to the handler.
 */
using System;
using System.Linq;
using library.item.libraryItem;
using library.item.libraryItem.skillData.skillData;
using state;
using state.assetkey;
using state.items;
using system.localization;
using ui.layout.resource;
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
  /// Sells charges of an active skill's consumable through the shop item that gives it, then
  /// tells the handler how many were bought. A price the player cannot pay opens NoRubies for
  /// rubies, or the missing-resource notice for anything else.
  /// </summary>
  public class BuySkill : UntabbedWindowBase {
    private readonly SSkill _skill;
    private readonly Item _consumable;
    private readonly LibraryItemShop _shopItem;
    private readonly Action<int> _handler;

    public BuySkill(int skillTypeId, Action<int> handler) {
      _skill = GameState.OfTypeId<SSkill>(skillTypeId);
      // The cast requires the skill's data to be SkillDataActive; any other kind throws
      // InvalidCastException here.
      var consumableId = ((SkillDataActive)_skill.LibItem.SkillData).ConsumableId;
      _consumable = GameState.OfTypeId(consumableId);
      // First throws InvalidOperationException when no shop item rewards this consumable; when
      // several do, the first listed one is used.
      _shopItem = GameState.ListAll<SShopItem>().First(s => s.LibItem.ResultReward.TypeId == consumableId).LibItem;
      _handler = handler;
    }

    protected override int Width() {
      return 432;
    }

    protected override int Height() {
      return 480;
    }

    protected override L Title() {
      return L.Wnd.Title.Buy.Skill;
    }

    protected override XObj WindowContent() {
      // Only the first price entry is drawn on the button, while Buy checks every entry of the
      // price.
      var price = _shopItem.Price[0];
      return X.VDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, 24, Anchor.MiddleTop)[
        X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12, Anchor.LeftMiddle)[
          SkillFrame.Small(_skill),
          Txt.AccentLeft(_skill.Name())
        ],
        Txt.NormalMultiline(_consumable.Description(), U.Parent, U.Default),
        ResInfo.Of(_consumable.AssetKey(AssetSize.Small), (L)_shopItem.ResultReward.Amount),
        Btn.LawkaBtn(price.Amount, GameState.OfTypeId(price.TypeId).AssetKey(AssetSize.Tiny), Buy, 200)
      ];
    }

    private void Buy() {
      if (Refusal.Of(_shopItem.Price)) {
        return;
      }
      RpcLock.BuyInLawka(_shopItem);
      MWindow.Pop();
      // The handler gets the shop item's reward amount, called right after the purchase request is
      // sent.
      _handler(_shopItem.ResultReward.Amount);
    }
  }
}
