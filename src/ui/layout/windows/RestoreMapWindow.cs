using System;
using System.Linq;
using library.root;
using state;
using state.items;
using state.reject;
using system.localization;
using system.storage;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using utils.lang;

namespace ui.layout.windows {
  /// <summary>
  /// Shows how much of a stage's map has been restored and offers to unlock the stage. It reads
  /// only the first entry of the stage's unlock cost, and draws one map fragment per unit the
  /// player owns.
  /// </summary>
  public class RestoreMapWindow : UntabbedWindowBase {

    private readonly SStage _stage;

    public RestoreMapWindow(SStage stage) {
      this._stage = stage;
    }

    protected override int Width() {
      return 432;
    }

    protected override int Height() {
      return 672;
    }

    protected override L Title() {
      return L.Wnd.Title.Stage.Map;
    }

    protected override XObj WindowContent() {
      var costItem = _stage.LibItem.UnlockCost[0];
      var fragmentRes = GameState.OfTypeId(costItem.TypeId);
      var fragments = fragmentRes.NumValue.Get();
      var needFragments = costItem.Amount;
      // Seeding with the user id gives each user the same fragment order on every open. UserId
      // must parse as an int, or int.Parse throws.
      var rnd = new Random(int.Parse(LocalStorage.UserId));
      // Each index from 0 to needFragments-1 gets a random key, and the indices are sorted by key.
      // The first `fragments` of them are drawn. With 5 needed and 2 owned, two fixed indices
      // appear. Owning more than needed still draws at most needFragments.
      var shuffled = Enumerable.Range(0, needFragments).Select(r => new Pair<int, double>(r, rnd.NextDouble())).OrderBy(r => r.Second).Select(r => r.First).Take(fragments);
      return X.VDiv(height: U.Parent, padL: 12, padR: 12, padT: 12, padB: 12, padY: 12)[
        X.Img(_stage.GetMapBack())[
          shuffled.Select(f => X.Img(_stage.GetFragment(f), true)).ToArray()
        ],
        Txt.AccentMultilineCenter(L.Wnd.Stage.Restore, U.Parent, U.Parent),
        Btn.WithInfo(L.Btn.Stage.Restore, fragments >= needFragments ? Btn.ButtonState.Active : Btn.ButtonState.Info, () => {
          RpcLock.UnlockStage(_stage.TypeId);
        }, () => MWindow.MissingForCollection(new RejectEntry(fragmentRes, needFragments), true), 200)
      ];
    }
  }
}
