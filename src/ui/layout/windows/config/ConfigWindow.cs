/*
 * Builds the settings window, a fixed 432 by 672 untabbed window holding a column of three light
 * rows and a version line. The language row shows the picture keyed by the stored language code
 * and opens the language picker. The Facebook row starts the login. The name row shows the
 * player's name with a left ellipsis and opens the name change.
 */
using state;
using system.fb;
using system.localization;
using system.storage;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.alias;
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;
using UnityEngine;

namespace ui.layout.windows.config {
  /// <summary>
  /// Settings: the language, the Facebook login, the player's name, and the game's version.
  /// </summary>
  public class ConfigWindow : UntabbedWindowBase {
    protected override int Width() {
      return 432;
    }

    protected override int Height() {
      return 672;
    }

    protected override L Title() {
      return L.Wnd.Title.Config;
    }

    protected override XObj WindowContent() {
      // Each empty Div sized U.Parent sits between a picture and its button as a spacer. The
      // version comes from Application.version through L.Fixed, so it is shown as it is,
      // untranslated.
      return X.VDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, 12, Anchor.MiddleTop)[
        Area.Light()[
          X.HDiv(U.Parent, null, null, 12, 12, 12, 12, 12)[
            X.Img(LocalStorage.Language.Map(code => "ui.settings.lang." + code)),
            X.Div(U.Parent),
            Btn.AlwaysGreen(L.Btn.Language, MWindow.Language, 200)
          ]
        ],
        Area.Light()[
          X.HDiv(U.Parent, null, null, 12, 12, 12, 12, 12)[
            X.Img("ui.settings.facebook"),
            X.Div(U.Parent),
            Btn.AlwaysBlue(L.Btn.Facebook, FacebookInternal.Login, 200)
          ]
        ],
        Area.Light()[
          X.HDiv(U.Parent, null, null, 12, 12, 12, 12, 12)[
            Txt.AccentLeftEllipsis(GameState.Name.Map(L.Fixed)),
            Btn.AlwaysGreen(L.Btn.Change, MWindow.ChangeName, 200)
          ]
        ],
        Txt.Version(L.Fixed(Application.version))
      ];
    }
  }
}
