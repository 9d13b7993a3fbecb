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

namespace ui.layout.windows {
  /// <summary>
  /// A village building: its level, what the next level costs and gives, and Upgrade. When a cost
  /// or requirement is not met the button opens what is missing; at the top level it shows Max.
  /// After an upgrade the window opens again on the same tab, under the level-up popup.
  /// </summary>
  public class CollectionWindow : TabbedWindow {
    private readonly SCollection _col;
    private readonly int _tab;

    public CollectionWindow(SCollection col, int tab) : base(true, tab) {
      _col = col;
      _tab = tab;
    }

    protected override double TabWidth() {
      return 240;
    }

    protected override int Width() {
      return 520;
    }

    protected override int Height() {
      return 760;
    }

    protected override L Title() {
      return L.Wnd.Title.Collection;
    }

    protected override void MakeTabs() {
      AddTab(_col.Name(), true, LevelTab());
    }

    private XObj LevelTab() {
      var info = _col.LevelInfo;
      var button = AFunc<Btn.ButtonState>.Of(info.IsMaxLevel, info.IsNextLevelRejected,
        (max, rejected) => max ? Btn.ButtonState.Max : rejected ? Btn.ButtonState.Info : Btn.ButtonState.Active);
      return X.VDiv(U.Parent, null, null, 12, 12, 12, 12, 12, Anchor.MiddleTop)[
        X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12)[
          X.Img(_col.AssetKeyLarge),
          X.VDiv(U.Parent, null, null, 0, 0, 0, 0, 12)[
            X.HDiv(null, null, null, 0, 0, 0, 0, 8)[
              Txt.Accent(L.Wnd.Level.Full),
              Txt.Accent(_col.ValueFormatted)
            ],
            Btn.WithInfo(L.Btn.Upgrade, button, () => RpcLock.CollectionUpgrade(_col, () => MWindow.Collection(_col, _tab)),
              () => MWindow.MissingForCollection(info.NextLevelMainReject.Get(), false), 200)
          ]
        ],
        X.VDiv(U.Parent, null, info.IsMaxLevel.Not(), 0, 0, 0, 0, 12)[
          Txt.AccentLeft(L.Wnd.Required),
          Area.Light()[
            X.HDiv(U.Parent, null, null, 12, 12, 12, 12, 24, Anchor.LeftMiddle)[
              info.NextLevelCost.Repeat(e => Frame.SmallWithSlash(e.Item, e.Needed.GetSingleValue()))
            ]
          ],
          Txt.AccentLeft(L.Wnd.Collection.Bonus),
          Area.Light()[
            X.HDiv(U.Parent, null, null, 12, 12, 12, 12, 24, Anchor.LeftMiddle)[
              _col.NextLevelBonuses.Repeat(b => X.HDiv(null, null, null, 0, 0, 0, 0, 8)[
                Frame.SmallWithTooltip(b.First),
                Txt.Accent(L.Item.Bonus.Value(b.First.TypeId, b.Second))
              ])
            ]
          ]
        ]
      ];
    }
  }
}
