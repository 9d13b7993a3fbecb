using state;
using system.localization;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.alias;
using ui.q.types;
using ui.rpc;
using ui.support;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows.config {
  /// <summary>
  /// Renames the player. The name is typed on the device keyboard and must meet the clan name's
  /// rules (characters and length); a wrong one is refused with a notice and the field keeps the
  /// old name.
  /// </summary>
  public class ChangeNameWindow : UntabbedWindowBase {
    private readonly AVar<string> _name = new AVar<string>(GameState.Name.Get());

    protected override int Width() {
      return 432;
    }

    protected override int Height() {
      return 400;
    }

    protected override L Title() {
      return L.Wnd.Title.Change.Name;
    }

    protected override XObj WindowContent() {
      return X.VDiv(U.Parent, U.Parent, null, 12, 12, 12, 12, 24, Anchor.MiddleTop)[
        Btn.TextInput(U.Parent, 52, _name, IsValid, L.Wnd.Change.Name.Pick),
        Btn.AlwaysGreen(L.Btn.Save, () => {
          RpcLock.ChangeName(_name.Get());
          MWindow.Pop();
        }, 200)
      ];
    }

    private static bool IsValid(string name) {
      var validation = GameState.LibSettings.AllianceInputValidate;
      if (Keyboard.IsValidString(name, validation.AllowedCharacters, validation.TitleMinLength, validation.TitleMaxLength)) {
        return true;
      }
      MWindow.Notify(L.Wnd.Title.Error, L.Wnd.Change.Name.Wrong);
      return false;
    }
  }
}
