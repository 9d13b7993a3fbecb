/*
 * Shows the popup for a won mission. MakeContent first reports the completion to Scenarios, then
 * builds a sliced pane. The pane shows each goal as progress over count and a five-column grid of
 * rewards, with Share and Map at the bottom. A looping victory animation with its caption sits
 * above the pane, and an anchor animation sits below it, both at z 4.
 */
using System.Collections.Generic;
using System.Linq;
using api.R;
using state;
using system.fb;
using system.localization;
using tutor.runner;
using tutor.tag;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;
using utils.lang;

namespace ui.layout.windows.ahoy {
  /// <summary>
  /// A won mission: its objectives as AhoyDefeat shows them, the rewards paid (each a type id and
  /// an amount), Share, and Map back to the last region. It cannot be closed by a tap beside it.
  /// </summary>
  public class AhoyVictory : Popup {
    private readonly List<Objective> _goals;
    private readonly List<Pair<int, int>> _rewards;
    private readonly int _missionId;

    /// <summary>
    /// Each reward pair holds the type id first and the amount second. missionId is used only for
    /// the Scenarios report.
    /// </summary>
    public AhoyVictory(List<Objective> goals, List<Pair<int, int>> rewards, int missionId) : base(false) {
      _goals = goals;
      _rewards = rewards;
      _missionId = missionId;
    }

    protected override XObj MakeContent() {
      // As AhoyDefeat reports the loss, the win is reported each time the content is built.
      Scenarios.CompleteMission(_missionId);
      return X.Div(520)[
        X.ImgSliced("ui.wnd.reward.pane", null, U.Parent, U.Content, 12, 12, 118, 14)[
          X.VDiv(U.Parent, null, null, 12, 12, 0, 12, 12)[
            X.Img("ui.wnd.reward.tape")[Txt.AhoyYellow(L.Wnd.Mission.Tasks)],
            Area.Dark()[
              X.HDiv(U.Parent, null, null, 12, 12, 12, 12, 12)[
                _goals.Select(el => X.HDiv(142, null, null, 0, 0, 0, 0, 0, Anchor.LeftMiddle)[
                  Frame.Small(el.AssetKey), WinBlock.Spacer(8),
                  Txt.AhoyNormal((L) el.Progress),
                  Txt.AhoyNormal(L.Fixed("/")),
                  Txt.AhoyNormal((L) el.Count)
                ]).ToArray()
              ]
            ],
            X.Img("ui.wnd.reward.tape")[Txt.AhoyYellow(L.Wnd.Mission.Rewards)],
            Area.Dark()[
              X.GridDiv(U.Parent, U.Content, 5, 80, 116, 12, 12, 12, 12, 8, 8)[
                _rewards.Select(r => X.VDiv(null, null, null, 0, 0, 0, 0, 6)[
                  Frame.SmallWithTooltip(GameState.OfTypeId(r.First)),
                  Txt.AhoyNormal((L) r.Second)
                ]).ToArray()
              ]
            ],
            X.HDiv(null, null, null, 0, 0, 0, 0, 12)[
              Btn.AlwaysBlue(L.Btn.Share, () => Share.Posting.MissionWin(GetType().Name), 168),
              TagStorage.Tag(Btn.AlwaysGreen(L.Btn.Map, () => {
                // Map pops every window and then puts back the default header and the map
                // navigation footer before returning to the last region. The button is registered
                // under the tag "map" in TagStorage.
                MWindow.PopAll(); MHeader.Default(); MFooter.Navigation(NavigationKind.InMap); MMain.LastRegion();
              }, 168), "map")
            ]
          ]
        ],
        X.DivFixed(0, 0, null, Anchor.MiddleTop, 0, 60, z: 4)[
          X.AniFixed("ani.victory", AniConfig.LoopAndWait, Anchor.Middle, 0, -124, -1),
          X.DivFixed(anchor: Anchor.Middle, y: 10)[Txt.AhoyVictory(L.Wnd.Title.Ahoy.Victory)]
        ],
        X.DivFixed(0, 0, null, Anchor.MiddleBottom, z: 4)[X.AniFixed("ani.anchor", AniConfig.LoopAndWait, y: 64)]
      ];
    }
  }
}
