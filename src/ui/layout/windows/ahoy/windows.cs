/*
 * Defines the victory and defeat popups. Ahoy lays out a reward pane around subclass content, an
 * animated banner with the title, an anchor animation and a tape holding a value; subclasses
 * supply Title, TapeValue and AhoyContent. The three AhoyUpgrade subclasses give a list of (item,
 * name, label) triplets and a share action for hero level-up, hero mastery-up and collection
 * level-up. AhoyDefeat cannot be closed and offers routes to the team window, the Lawka window and
 * the map.
 */
using System.Linq;
using System.Collections.Generic;
using api.R;
using ui.managers;
using ui.resolution;
using ui.x;
using ui.x.raw;
using ui.x.support;
using ui.x.prop;
using system.fb;
using state.items;
using ui.q.lego.@alias;
using state;
using tutor.runner;
using utils.lang;
using tutor.tag;
using system.localization;
using ui.layout.resource;
using ui.q.lego;
using ui.q.lego.windows;
using ui.q.types;

namespace ui.layout.windows.ahoy {
  public abstract class Ahoy : Popup {
    protected override XObj MakeContent() => X.Div(518, U.Content)[new XObj[] {
      X.ImgSliced("ui.wnd.reward.pane", null, U.Parent, U.Content, 12, 12, 176, 14)[new XObj[] { AhoyContent() }],
      X.DivFixed(0, 0, anchor: Anchor.MiddleTop, y: 30, z: 4)[new XObj[] {
        X.AniFixed("ani.ahoy", AniConfig.LoopAndWait, Anchor.Middle, 0, 0, -1),
        X.DivFixed(anchor: Anchor.Middle, y: 42)[new XObj[] { Txt.AhoyVictory(Title()) }]
      }],
      X.DivFixed(0, 0, anchor: Anchor.MiddleBottom, y: 0, z: 4)[new XObj[] { X.AniFixed("ani.anchor", AniConfig.LoopAndWait, y: 64) }],
      X.ImgFixed("ui.wnd.reward.tape", anchor: Anchor.MiddleTop, alignment: Anchor.Middle, y: 122, z: 10)[new XObj[] { TapeValue() }],
    }];

    /// <summary>
    /// Every Ahoy popup can be closed, unlike AhoyDefeat.
    /// </summary>
    protected Ahoy() : base(canClose: true) { }

    protected abstract L Title();
    protected abstract XObj TapeValue();

    /// <summary>
    /// AhoyContent fills the reward pane, and TapeValue sits on the tape drawn over it.
    /// </summary>
    protected abstract XObj AhoyContent();
  }
  
  public class AhoyLevelUp : AhoyUpgrade {
    private readonly SHero _hero;

    public AhoyLevelUp(SHero hero) {
      this._hero = hero;
    }

    protected override L Title() => L.Wnd.Title.Ahoy.Hero.Levelup;

    protected override XObj TapeValue() {
      return X.HDiv(U.Content, padX: 8)[new XObj[] {
        Txt.AhoyYellow(L.Wnd.Level.Full),
        Txt.AhoyYellow(_hero.Level.NumValue.CastToT())
      }];
    }

    /// <summary>
    /// Lists skills that are non-null with a value above zero. Each is labelled with the maximum
    /// level allowed at the hero's current level, so hero level 10 gives MaxLevelForHeroLevel(10).
    /// </summary>
    protected override List<Triplet<Item, L, L>> NowAvailable() =>
      _hero.Skills.Where(el => el != null && el.NumValue.Get() > 0).Select(skill => new Triplet<Item, L, L>() {
        First = skill,
        Second = skill.Name(),
        Third = L.Wnd.Level.Short(skill.MaxLevelForHeroLevel(_hero.Level.NumValue.Get()))
      }).ToList();

    protected override void ShareAction() {
      // The name of the concrete popup type is passed to the share posting.
      system.fb.Share.Posting.HeroLevel(GetType().Name);
    }
  }
  
  public class AhoyMasteryUp : AhoyUpgrade {
    private readonly SHero _hero;

    public AhoyMasteryUp(SHero hero) {
      this._hero = hero;
    }

    protected override L Title() => L.Wnd.Title.Ahoy.Masteryup;

    protected override XObj TapeValue() {
      return X.HDiv(U.Content, padX: 8)[new XObj[] {
        X.Img("res.mastery.tiny"),
        Txt.AhoyYellow(_hero.Tier.NumValue.Map(L.Hero.Tier.Letter)),
        Txt.AhoyYellow(_hero.Tier.NumValue.Map(L.Hero.Tier.Name))
      }];
    }

    protected override List<Triplet<Item, L, L>> NowAvailable() {
      // Tier n unlocks the skill at index n-1, so tier 1 maps to Skills[0], which is shown at
      // level 1.
      var skill = _hero.Skills[_hero.Tier.NumValue.Get() - 1];
      return new List<Triplet<Item, L, L>>() { new Triplet<Item, L, L>(skill, skill.Name(), L.Wnd.Level.Short(1)) };
    }

    protected override void ShareAction() {
      system.fb.Share.Posting.HeroMastery(GetType().Name);
    }
  }
  
  public class AhoyColLevelUp : AhoyUpgrade {
    private readonly SCollection _col;

    public AhoyColLevelUp(SCollection col) {
      this._col = col;
    }

    protected override L Title() => L.Wnd.Title.Ahoy.Levelup(_col.TypeId);

    protected override XObj TapeValue() {
      return X.HDiv(U.Content, padX: 8)[new XObj[] {
        Txt.AhoyYellow(L.Wnd.Level.Full),
        Txt.AhoyYellow(_col.NumValue.CastToT())
      }];
    }

    protected override List<Triplet<Item, L, L>> NowAvailable() {
      // Each next-level bonus pair becomes a triplet of its item, the item's name and a value
      // label built from the item's type id and the pair's second element.
      return _col.NextLevelBonuses.Get().Select(bonus => new Triplet<Item, L, L>() {
        First = bonus.First,
        Second = bonus.First.Name(),
        Third = L.Item.Bonus.Value(bonus.First.TypeId, bonus.Second),
      }).ToList();
    }

    protected override void ShareAction() {
      system.fb.Share.Posting.CollectionUpgraded(GetType().Name);
    }
  }
  
  public class AhoyDefeat : Popup {
    /// <summary>
    /// The defeat popup cannot be dismissed; the player leaves through its buttons.
    /// </summary>
    public AhoyDefeat(List<Objective> goals, int missionId) : base(canClose: false) {
      _goals = goals;
      _missionId = missionId;
    }

    protected override XObj MakeContent() {
      // Reports the lost mission each time the content is built, before any layout is made.
      Scenarios.LoseMission(_missionId);
      XObj goalsList;
      {
        // One row per objective: its small frame, then progress over count, such as 3 / 5.
        goalsList = X.ImgSliced("ui.area.dark", null, U.Parent, U.Content, 12, 12, 12, 12)[new XObj[] { X.HDiv(U.Parent, padX: 12)[_goals.Select(el => X.HDiv(142, alignment: Anchor.LeftMiddle)[new XObj[] {
        Frame.Small(el.AssetKey), WinBlock.Spacer(8),
        Txt.AhoyNormal((L) el.Progress),
        Txt.AhoyNormal(L.Fixed("/")),
        Txt.AhoyNormal((L) el.Count)
      }]).ToArray()] }];
      }

      // The Team and Lawka buttons return to the village, set village navigation, pop all windows
      // and reset the header before opening their own window. Opening it last keeps PopAll from
      // removing it. The tagged Map button returns to the last map region instead.
      return X.Div(520)[new XObj[] {
        X.ImgSliced("ui.wnd.reward.pane", null, U.Parent, U.Content, 12, 12, 118, 14)[new XObj[] {
          X.VDiv(U.Parent, null, null, 12, 12, 0, 12, 12)[new XObj[] {
            X.Img("ui.wnd.reward.tape")[new XObj[] { Txt.AhoyYellow(L.Wnd.Mission.Tasks) }],
            goalsList,
            Area.Dark()[new XObj[] { X.HDiv(U.Parent, padX: 12)[new XObj[] {
              X.Img("ui.frame.small2")[new XObj[] { X.Img("res.mastery.small") }],
              Txt.AhoyNormalMultiline(L.Wnd.Ahoy.Do.Upgrade, U.Parent, U.Default),
              Btn.AlwaysGreen(L.Btn.Team, () => { MMain.Village(); MFooter.Navigation(NavigationKind.InVillage); MWindow.PopAll(); MHeader.Default(); MWindow.Team(); }, 140)
            }] }],
            Area.Dark()[new XObj[] { X.HDiv(U.Parent, padX: 12)[new XObj[] {
              X.Img("ui.frame.small2")[new XObj[] { X.Img("res.gold.small") }],
              Txt.AhoyNormalMultiline(L.Wnd.Ahoy.Do.Buy, U.Parent, U.Default),
              Btn.AlwaysGreen(L.Btn.Lawka, () => { MMain.Village(); MFooter.Navigation(NavigationKind.InVillage); MWindow.PopAll(); MHeader.Default(); MWindow.Lawka(); }, 140)
            }] }],
            X.HDiv(null, padX: 12)[new XObj[] { TagStorage.Tag(Btn.AlwaysGreen(L.Btn.Map, () => {
              // The map route clears windows first, then resets the header, switches the footer
              // and shows the last region.
              MWindow.PopAll(); MHeader.Default(); MFooter.Navigation(NavigationKind.InMap); MMain.LastRegion();
            }, 168), "map"), }]
          }]
        }],
        X.DivFixed(0, 0, anchor: Anchor.MiddleTop, y: 60, z: 4)[new XObj[] {
          X.AniFixed("ani.defeat", AniConfig.LoopAndWait, Anchor.Middle, 0, -124, -1),
          X.DivFixed(anchor: Anchor.Middle, y: 10)[new XObj[] { Txt.AhoyDefeat(L.Wnd.Title.Ahoy.Defeat) }]
        }],
        X.DivFixed(0, 0, anchor: Anchor.MiddleBottom, y: 0, z: 4)[new XObj[] { X.AniFixed("ani.anchor", AniConfig.LoopAndWait, y: 64) }]
      }];
    }

    /// <summary>
    /// Kept for MakeContent, which builds the objective rows and reports the loss.
    /// </summary>
    private readonly List<Objective> _goals;
    private readonly int _missionId;
  }
}
