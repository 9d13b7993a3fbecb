/*
 * Builds a modal layer that wraps whatever a subclass returns from MakeContent and adds it to the
 * UI root. Show creates the layer and Destroy removes it, so Show must run before Destroy.
 * Depending on the constructor flags, the layer is either a bare full-screen container or a
 * full-screen backdrop button whose click closes the top window.
 */
using ui.managers;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows {

  // Popup layout's widget, with client being rendered in center "Popup" part.
  public abstract class Popup {

    /// <summary>
    /// When true, clicking the backdrop calls MWindow.Pop; when false, the backdrop handler does
    /// nothing.
    /// </summary>
    private readonly bool _canClose;
    /// <summary>
    /// When true, Show skips the backdrop button entirely and uses a plain full-size container.
    /// </summary>
    private readonly bool _noShade;
    private XObj _root;

    // ----   Interface   -------------------------------------------------------------------------

    // Make content of popup (window body)
    protected abstract XObj MakeContent();

    // ----   Own   -------------------------------------------------------------------------
    protected Popup(bool canClose, bool noShade = false) {
      _canClose = canClose;
      _noShade = noShade;
    }

    /// <summary>
    /// Selects the backdrop sprite: true gives "ui.shade.black50", false gives "ui.shade.white00".
    /// </summary>
    protected virtual bool Fade() {
      return true;
    }

    // Show popup.
    public void Show(int layer) {
      if (_noShade) {
        // Each layer step is 2000 apart in z, so layer 1 sits at 2000 and layer 2 at 4000.
        _root = X.Div(U.Parent, U.Parent, z: layer * 2000)[
          MakeContent()
        ];
      } else {
        _root = X.BtnSliced(Fade() ? "ui.shade.black50" : "ui.shade.white00", _canClose ? (UnityEngine.Events.UnityAction)MWindow.Pop : () => { },
                    width: U.Parent, height: U.Parent, z: layer * 2000)[
          X.BtnSliced("ui.shade.white00", width: U.Content, height: U.Content)[
            MakeContent()
          ]
        ];
      }
      UiRoot.Add(_root);
    }

    protected virtual void OnClose() {}

    public void Destroy() {
      // OnClose runs before the tree is destroyed, so overrides can still reach their widgets.
      OnClose();
      _root.Destroy();
    }
  }
}
