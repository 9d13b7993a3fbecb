using system.localization;
using ui.managers;
using ui.q.lego.alias;
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows.lawka {
  /// <summary>
  /// The price is in rubies and the player has too few: OK closes it, Get rubies opens the ruby
  /// packs in its place.
  /// </summary>
  public class NoRubiesWindow : basic.SimplePopupBase {
    public NoRubiesWindow() : base(true, true) { }

    protected override XObj ContentPane() {
      return X.VDiv(U.Parent, U.Content, null, 8, 16, 8, 8, 20, Anchor.MiddleTop)[
        Txt.NormalMultilineCenter(L.Wnd.No.Rubies, U.Parent, U.Default),
        X.HDiv(null, null, null, 0, 0, 0, 0, 20)[
          Btn.AlwaysBlue(L.Btn.Ok, MWindow.Pop, 160),
          Btn.GetGems(240, () => {
            MWindow.Pop();
            MWindow.RubyLawka();
          })
        ]
      ];
    }

    protected override L Title() => L.Wnd.Title.No.Rubies;
    protected override U Width() => 500;
    protected override U Height() => U.Content;
  }
}
