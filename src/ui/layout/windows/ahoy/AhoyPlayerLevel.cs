/*
 * Fills the AhoyUpgrade popup for the captain's level. NowAvailable supplies the rows, one for
 * each collection level that this level opens, and ShareAction posts the team-level share.
 */
using System.Collections.Generic;
using System.Linq;
using state;
using state.items;
using system.fb;
using system.localization;
using ui.x;
using ui.x.raw;
using utils.lang;

namespace ui.layout.windows.ahoy {
  /// <summary>
  /// The captain's new level (item 6). It lists the building levels this level opens.
  /// </summary>
  public class AhoyPlayerLevel : AhoyUpgrade {
    private readonly Item _level = GameState.OfTypeId(6);

    protected override L Title() => L.Wnd.Title.Ahoy.Player.Levelup;

    protected override XObj TapeValue() {
      return X.HDiv(null, null, null, 0, 0, 0, 0, 8)[
        Txt.AhoyYellow(L.Wnd.Level.Full),
        Txt.AhoyYellow(_level.ValueFormatted)
      ];
    }

    protected override List<Triplet<Item, L, L>> NowAvailable() {
      // A collection level is listed when one of its requirements is the level item with a Min
      // exactly equal to the current level, so only levels opened by this step appear. Example: at
      // level 5, a requirement with Min 5 is listed and one with Min 4 is not.
      var level = _level.NumValue.Get();
      return GameState.ListAll<SCollection>().SelectMany(col => col.LibItem.Levels
        .Where(l => l.Requirements.Items.Exists(r => r.TypeId == _level.TypeId && r.Min == level))
        .Select(l => new Triplet<Item, L, L>(col, col.Name(), L.Wnd.Level.Short(l.Level)))).ToList();
    }

    protected override void ShareAction() {
      Share.Posting.TeamLevel(GetType().Name);
    }
  }
}
