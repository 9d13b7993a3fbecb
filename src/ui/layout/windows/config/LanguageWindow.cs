using system.localization;
using system.storage;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.alias;
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows.config {
  /// <summary>
  /// One button per language with a string table, each named in its own language. A choice loads
  /// that table and rebuilds the screens, so every text shows in it.
  /// </summary>
  public class LanguageWindow : UntabbedWindowBase {
    protected override int Width() {
      return 432;
    }

    protected override int Height() {
      return 672;
    }

    protected override L Title() {
      return L.Wnd.Title.Language;
    }

    protected override XObj WindowContent() {
      return X.VDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, 12, Anchor.MiddleTop)[
        Btn.ClickableLightArea(L.Fixed("English"), null, null, () => Choose("en")),
        Btn.ClickableLightArea(L.Fixed("Русский"), null, null, () => Choose("ru"))
      ];
    }

    private static void Choose(string code) {
      LocalStorage.Language.Set(code);
      L.SetLanguage();
      var inVillage = MMain.InVillage;
      MWindow.PopAll();
      MHeader.Default();
      MFooter.Navigation(inVillage ? NavigationKind.InVillage : NavigationKind.InMap);
      if (inVillage) {
        MMain.Village();
      } else {
        MMain.LastRegion();
      }
    }
  }
}
