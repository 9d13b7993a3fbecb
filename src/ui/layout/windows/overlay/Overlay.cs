using ui.x;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows.overlay {
  /// <summary>
  /// A full-screen layer over the windows; the plain one is a shade that swallows every tap.
  /// </summary>
  public class Overlay {
    protected XObj Root;

    public virtual void Show() {
      Root = X.BtnSliced("ui.shade.black50", () => { }, null, null, U.Parent, U.Parent, z: 100000);
      UiRoot.Add(Root);
    }

    public void Destroy() {
      Root.Destroy();
    }
  }
}
