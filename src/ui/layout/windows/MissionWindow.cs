using System.Linq;
using state;
using state.checker;
using state.items;
using system.localization;
using ui.layout.resource;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine.Events;
using utils.lang;

namespace ui.layout.windows {
  /// <summary>
  /// A mission before it starts: its goals, its rewards and Start, with the crew in the footer and
  /// the goals in the header while the window is open. A stage slot shows the mission it offers;
  /// while the slot refills, its countdown and Accelerate take Start's place. team asks a slot for
  /// the crew's footer and header too.
  /// </summary>
  public class MissionWindow : UntabbedWindowBase {
    private readonly SMission _mission;
    private readonly SStageSlot _slot;
    private readonly bool _team;

    public MissionWindow(SMission mission) {
      _mission = mission;
      _team = true;
    }

    public MissionWindow(SStageSlot slot, bool team) {
      _slot = slot;
      _mission = GameState.OfTypeId<SMission>(slot.NumValue.Get());
      _team = team;
    }

    protected override int Width() {
      return 520;
    }

    protected override int Height() {
      return 760;
    }

    protected override L Title() {
      return _slot == null ? L.Wnd.Title.Mission : _slot.Name();
    }

    protected override XObj WindowContent() {
      if (_team) {
        MHeader.MissionPreview(_mission.LibItem.Goals);
        MFooter.MissionPreview();
      }
      return X.VDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, 12, Anchor.MiddleTop)[
        X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12, Anchor.LeftMiddle)[
          X.Img(_slot == null ? _mission.AssetKey() : _slot.AssetKey()),
          Txt.AccentLeft(_mission.Name())
        ],
        Txt.AccentLeft(L.Wnd.Mission.Tasks),
        Area.Light()[
          X.HDiv(U.Parent, null, null, 12, 12, 12, 12, 24, Anchor.LeftMiddle)[
            _mission.LibItem.Goals.Select(g => X.HDiv(null, null, null, 0, 0, 0, 0, 8)[
              Frame.Small(g.AssetKey),
              Txt.Accent((L) g.Count)
            ]).ToArray()
          ]
        ],
        Txt.AccentLeft(L.Wnd.Mission.Rewards),
        Area.Light()[
          X.GridDiv(U.Parent, U.Content, 5, 80, 116, 12, 12, 12, 12, 8, 8)[
            _mission.LibItem.Rewards.Select(r => X.VDiv(null, null, null, 0, 0, 0, 0, 6)[
              Frame.SmallWithTooltip(GameState.OfTypeId(r.TypeId)),
              Txt.Accent(r.Min == r.Max ? (L) r.Max : L.Fixed(r.Min + "-" + r.Max))
            ]).ToArray()
          ]
        ],
        _slot == null ? StartButton(StartMission) : SlotButtons()
      ];
    }

    protected override void OnClose() {
      if (_team) {
        MHeader.Default();
        MFooter.Navigation(MMain.InVillage ? NavigationKind.InVillage : NavigationKind.InMap);
      }
    }

    private void StartMission() {
      MMain.LastStageId = _mission.LibItem.StageId;
      RpcLock.StartMission(_mission.TypeId);
    }

    private void StartSlot() {
      MMain.LastStageId = _slot.LibItem.StageId;
      RpcLock.StartSlot(_slot.TypeId);
    }

    /// <summary>
    /// Start, with the mission's cost (food) beside it when it has one; short of it, the button
    /// offers food instead.
    /// </summary>
    private XObj StartButton(UnityAction start) {
      var cost = _mission.LibItem.Cost;
      return cost.Count == 0
        ? Btn.AlwaysGreen(L.Btn.Start, start, 240)
        : Btn.GreenWithCost(L.Btn.Start, CostChecker.CheckOkAuto(cost), start, () => MWindow.BuyFood(false),
          GameState.OfTypeId(cost[0].TypeId), cost[0].Amount, 240);
    }

    /// <summary>
    /// A ready slot (SecondsToRefill below 0) starts; a refilling one counts down and can be
    /// accelerated for its cost, or tells that rubies are short.
    /// </summary>
    private XObj SlotButtons() {
      var ready = _slot.SecondsToRefill.Map(s => s < 0);
      var cost = _slot.LibItem.AccelerateCost;
      return X.Div()[
        X.Div(null, null, ready)[StartButton(StartSlot)],
        X.VDiv(null, null, ready.Not(), 0, 0, 0, 0, 12)[
          X.HDiv(null, null, null, 0, 0, 0, 0, 8)[
            Txt.Accent(L.Wnd.Slot.Refill),
            X.Img("ui.timer"),
            Txt.SlotTimer(_slot.SecondsToRefill.Map(s => L.Fixed(TimeFormat.Format(s))))
          ],
          Btn.GreenWithCost(L.Btn.Accelerate, CostChecker.CheckOkAuto(cost),
            () => RpcLock.AccelerateSlot(_slot, _slot.SecondsToRefill.Get()), MWindow.NoRubies,
            GameState.OfTypeId(cost[0].TypeId), cost[0].Amount, 240)
        ]
      ];
    }
  }
}
