using System;
using System.Linq;
using state;
using state.items;
using system.fb;
using system.localization;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.@alias;
using ui.scene;
using ui.x;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows.ahoy {
  /// <summary>
  /// A claimed quest and the rewards it paid. The handler runs on the tick after the popup is
  /// closed, however it is closed: a window it opens then lands on a settled stack, never inside
  /// MWindow.PopAll's loop.
  /// </summary>
  public class AhoyQuestCompleted : Ahoy {
    private readonly SQuest _quest;
    private readonly Action _handler;

    public AhoyQuestCompleted(SQuest quest, Action handler) {
      _quest = quest;
      _handler = handler;
    }

    protected override L Title() => L.Wnd.Title.Ahoy.Quest.Completed;

    protected override XObj TapeValue() => Txt.AhoyYellow(_quest.Name());

    protected override XObj AhoyContent() {
      return X.VDiv(U.Parent, null, null, 12, 12, 0, 12, 12)[
        Txt.AhoyYellow(L.Wnd.Mission.Rewards),
        Area.Dark()[
          X.HDiv(U.Parent, null, null, 12, 12, 12, 12, 24)[
            _quest.LibItem.Rewards.Select(r => X.VDiv(null, null, null, 0, 0, 0, 0, 6)[
              Frame.SmallWithTooltip(GameState.OfTypeId(r.TypeId)),
              Txt.AhoyNormal((L) r.Max)
            ]).ToArray()
          ]
        ],
        X.HDiv(null, null, null, 0, 0, 0, 0, 12)[
          Btn.AlwaysBlue(L.Btn.Share, () => Share.Posting.QuestComplete(GetType().Name), 200),
          Btn.AlwaysGreen(L.Btn.Continue, MWindow.Pop, 200)
        ]
      ];
    }

    protected override void OnClose() {
      Action once = null;
      once = () => {
        Ticker.OnTick -= once;
        _handler();
      };
      Ticker.OnTick += once;
    }
  }
}
