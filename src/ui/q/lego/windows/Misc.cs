/*
 * Declares the Misc window class, with a parameterless constructor and a static ShowJournal entry
 * point that takes no arguments.
 */
using ui.x.prop;
using ui.x.support;
using ui.q.types;
using ui.x.raw;
using state.locations;
using model.display;
using system.coords;
using ui.q.lego;
using state.items;
using ui.x;
using ui.q.lego.alias;
using state;

namespace ui.q.lego.windows {
  public class Misc {
    public Misc() { }

    public static void ShowJournal() {
    }
  }
}
