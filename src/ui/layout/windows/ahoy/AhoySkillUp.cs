/*
 * Fills the AhoyUpgrade popup for a skill's new level with one row per parameter: the skill's
 * icon, the parameter's name and its value at the current level. ShareAction posts the
 * hero-mastery share.
 */
using System.Collections.Generic;
using System.Linq;
using state.items;
using system.fb;
using system.localization;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using utils.lang;

namespace ui.layout.windows.ahoy {
  /// <summary>
  /// A skill's new level, with the value of each of its parameters at that level.
  /// </summary>
  public class AhoySkillUp : AhoyUpgrade {
    private readonly SSkill _skill;

    public AhoySkillUp(SSkill skill) {
      _skill = skill;
    }

    protected override L Title() => L.Wnd.Title.Ahoy.Skillup;

    protected override XObj TapeValue() {
      return X.HDiv(null, null, null, 0, 0, 0, 0, 8)[
        Txt.AhoyYellow(L.Wnd.Level.Full),
        Txt.AhoyYellow(_skill.NumValue.CastToT())
      ];
    }

    protected override List<Triplet<Item, L, L>> NowAvailable() {
      // stats is the library level whose Level equals the skill's current NumValue. Parameters are
      // numbered from 1, but Params is indexed from 0, so parameter n reads Params[n - 1]; for
      // example, n = 1 reads Params[0].
      var stats = _skill.LibItem.Levels.Find(l => l.Level == _skill.NumValue.Get());
      return Enumerable.Range(1, _skill.LibItem.ParamsCount).Select(n => new Triplet<Item, L, L>(_skill,
        L.Skill.Param.Name(_skill.TypeId, n), L.Skill.Param.Value(_skill.TypeId, n, stats.Params[n - 1]))).ToList();
    }

    protected override void ShareAction() {
      Share.Posting.HeroMastery(GetType().Name);
    }
  }
}
