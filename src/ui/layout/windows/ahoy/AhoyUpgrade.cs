using System.Collections.Generic;
using System.Linq;
using state.items;
using system.localization;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;
using utils.lang;

namespace ui.layout.windows.ahoy {
  /// <summary>
  /// A level-up popup: under the caption, one row per thing the new level brings (its icon, name
  /// and value), then Share and Continue. The caption and its rows hide when there is nothing.
  /// </summary>
  public abstract class AhoyUpgrade : Ahoy {
    protected abstract List<Triplet<Item, L, L>> NowAvailable();
    protected abstract void ShareAction();

    protected override XObj AhoyContent() {
      var rows = NowAvailable();
      return X.VDiv(U.Parent, null, null, 12, 12, 0, 12, 12)[
        X.VDiv(U.Parent, null, rows.Count > 0, 0, 0, 0, 0, 8)[
          Txt.AhoyYellow(L.Wnd.Ahoy.Now.Available),
          Area.Dark()[
            X.VDiv(U.Parent, null, null, 12, 12, 12, 12, 8)[rows.Select(Row).ToArray()]
          ]
        ],
        X.HDiv(null, null, null, 0, 0, 0, 0, 12)[
          Btn.AlwaysBlue(L.Btn.Share, ShareAction, 200),
          Btn.AlwaysGreen(L.Btn.Continue, MWindow.Pop, 200)
        ]
      ];
    }

    private static XObj Row(Triplet<Item, L, L> row) {
      return X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12, Anchor.LeftMiddle)[
        row.First is SSkill skill ? SkillFrame.Small(skill) : Frame.SmallWithTooltip(row.First),
        Txt.AhoyNormal(row.Second),
        Txt.AhoyYellowRight(row.Third)
      ];
    }
  }
}
