/*
 * Announces a newly hired hero in an Ahoy popup. The tape shows his level, and the content shows
 * his framed portrait, his name plate and his first skill. Share posts under this class's name,
 * and Continue closes the popup.
 */
using state.assetkey;
using state.items;
using system.fb;
using system.localization;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows.ahoy {
  /// <summary>
  /// A newly hired pirate: his portrait, his name and the skill he comes with.
  /// </summary>
  public class AhoyNewPirate : Ahoy {
    private readonly SHero _hero;

    public AhoyNewPirate(SHero hero) {
      _hero = hero;
    }

    protected override L Title() => L.Wnd.Title.Ahoy.New.Pirate;

    protected override XObj TapeValue() {
      return X.HDiv(null, null, null, 0, 0, 0, 0, 8)[
        Txt.AhoyYellow(L.Wnd.Level.Full),
        Txt.AhoyYellow(_hero.Level.ValueFormatted)
      ];
    }

    protected override XObj AhoyContent() {
      // Only Skills[0] is read, so the hero must have at least one skill.
      var skill = _hero.Skills[0];
      return X.VDiv(U.Parent, null, null, 12, 12, 0, 12, 12)[
        X.Img("ui.frame.wood_hero")[X.Img(_hero.AssetKey(AssetSize.Normal))],
        X.Img("ui.frame.piratename")[Txt.AhoyYellow(_hero.Name())],
        Area.Dark()[
          X.HDiv(U.Parent, null, null, 12, 12, 12, 12, 12, Anchor.LeftMiddle)[
            SkillFrame.Small(skill),
            Txt.AhoyNormal(skill.Name())
          ]
        ],
        X.HDiv(null, null, null, 0, 0, 0, 0, 12)[
          Btn.AlwaysBlue(L.Btn.Share, () => Share.CommonShare(GetType().Name), 200),
          Btn.AlwaysGreen(L.Btn.Continue, MWindow.Pop, 200)
        ]
      ];
    }
  }
}
