using system.localization;
using ui.layout.windows.basic;
using ui.x;
using ui.x.raw;

namespace ui.layout.windows.journal {
  /// <summary>
  /// The ship's log. It has no events yet, so it says they are coming soon.
  /// </summary>
  public class EventsWindow : UntabbedWindowBase {
    protected override int Width() {
      return 704;
    }

    protected override int Height() {
      return 810;
    }

    protected override L Title() {
      return L.Wnd.Title.Journal;
    }

    protected override XObj WindowContent() {
      return Txt.AccentCenter(L.Wnd.Soon0);
    }
  }
}
