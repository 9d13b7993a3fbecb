/*
 * Builds the captain's tabbed window on TabbedWindow, which calls MakeTabs when the window is
 * shown. MakeTabs adds the four tabs in a fixed order, so their indices match the tab number the
 * constructor takes, and then pushes a hero page if one was given. A tap on a hero row pushes that
 * hero's page, and the page's back button pops it. The crew is the reactive list
 * LocalStorage.Team: Add and Remove set a new list, and InTeam maps it, so frames and buttons
 * redraw when it changes. Upgrade buttons take their state from Upgradable's max and reject flags
 * through State.
 */
using System.Linq;
using library.item.libraryItem.skillData.skillData;
using state;
using state.assetkey;
using state.checker;
using state.items;
using state.utils;
using system.fb;
using system.localization;
using system.storage;
using ui.layout.resource;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.lego.windows.brick;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine.Events;

namespace ui.layout.windows {
  /// <summary>
  /// The captain's window. Tab 0 is the player (level, name, Facebook), 1 the heroes and the crew
  /// that sails (LocalStorage.Team, at most five), 2 a tab still to come, 3 the shop. A hero given
  /// opens his page over tab 1; the page's back button returns to the list.
  /// </summary>
  public class TeamWnd : TabbedWindow {
    private readonly SHero _hero;

    /// <summary>
    /// tab is the index selected first, and base(true) wraps each tab in a scroll box. hero
    /// defaults to null, which means no page is pushed.
    /// </summary>
    public TeamWnd(int tab, SHero hero = null) : base(true, tab) {
      _hero = hero;
    }

    protected override double TabWidth() {
      return 118;
    }

    protected override int Width() {
      return 520;
    }

    protected override int Height() {
      return 800;
    }

    protected override L Title() {
      return L.Wnd.Title.Team;
    }

    protected override void MakeTabs() {
      AddTab(L.Tab.Team.Player, true, PlayerTab());
      AddTab(L.Tab.Team.Team0, true, TeamTab());
      // The third tab is disabled and has an empty body. It still holds index 2, so the shop keeps
      // index 3.
      AddTab(L.Tab.Team.Soon, false, X.Div());
      AddTab(L.Tab.Team.Lawka, true, ShopTab());
      // Push adds to the column that TabbedWindow.MakeContent builds just before it calls
      // MakeTabs, so the hero page can be pushed here, over the tabs.
      if (_hero != null) {
        Push(HeroPane(_hero));
      }
    }

    private static XObj PlayerTab() {
      // Type id 6 is the captain's level item, the same one AhoyPlayerLevel reads.
      var level = GameState.OfTypeId(6);
      return X.VDiv(U.Parent, null, null, 12, 12, 12, 12, 12, Anchor.MiddleTop)[
        Area.Light()[
          X.HDiv(U.Parent, null, null, 12, 12, 12, 12, 12, Anchor.LeftMiddle)[
            Frame.Small(level.AssetKey(AssetSize.Small)),
            Txt.Accent(L.Wnd.Level.Full),
            Txt.AccentLeft(level.ValueFormatted)
          ]
        ],
        Area.Light()[
          X.HDiv(U.Parent, null, null, 12, 12, 12, 12, 12, Anchor.LeftMiddle)[
            Txt.AccentLeft(GameState.Name.Map(L.Fixed)),
            Btn.AlwaysGreen(L.Btn.Change, MWindow.ChangeName, 160)
          ]
        ],
        X.Btn("ui.settings.facebook", FacebookInternal.Login)[Txt.BtnBlue(L.Btn.Facebook)]
      ];
    }

    /// <summary>
    /// There is one row for each hero ListAll returns, hired or not, in the order it returns them.
    /// </summary>
    private XObj TeamTab() {
      return X.VDiv(U.Parent, null, null, 12, 12, 12, 12, 12, Anchor.MiddleTop)[
        GameState.ListAll<SHero>().Select(HeroRow).ToArray()
      ];
    }

    private XObj HeroRow(SHero hero) {
      // A hero counts as hired while his NumValue is above 0. A hired hero's row shows his level;
      // any other row shows a lock.
      var owned = hero.NumValue.Map(v => v > 0);
      // Each tap builds and pushes a new pane for this hero, so pressing back pops exactly that
      // pane.
      return X.BtnSliced("ui.area.light", () => Push(HeroPane(hero)), null, null, U.Parent, U.Content, 12, 12, 12, 12)[
        X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12, Anchor.LeftMiddle)[
          Frame.SmallOrGreen(hero.AssetKey(AssetSize.Small), InTeam(hero)),
          Txt.AccentLeft(hero.Name()),
          X.Div(null, null, owned)[Txt.Accent(hero.Level.NumValue.Map(L.Wnd.Level.Short))],
          X.Img("ui.lock.small", owned.Not())
        ]
      ];
    }

    /// <summary>
    /// A hired hero's level, mastery, crew place and skills; an unhired one's price and Hire. It
    /// scrolls, as the tabs do.
    /// </summary>
    private XObj HeroPane(SHero hero) {
      var owned = hero.NumValue.Map(v => v > 0);
      var inTeam = InTeam(hero);
      // owned, inTeam and team are props, so the pane switches between its hired and unhired
      // halves, and between Add and Remove, without being rebuilt. Add is enabled only while the
      // crew holds fewer than five ids, and it appends this hero's id. Remove keeps every id but
      // his. Both set a new list, so listeners see the change. Example: with four in the crew, Add
      // makes five and then greys out.
      var team = LocalStorage.Team;
      return X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[
        X.VDiv(U.Parent, null, null, 12, 12, 12, 12, 12, Anchor.MiddleTop)[
          X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12, Anchor.LeftMiddle)[
            X.Btn("ui.btn.back", Pop),
            Txt.AccentLeft(hero.Name())
          ],
          X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12, Anchor.LeftMiddle)[
            X.Img("ui.frame.wood_hero")[X.Img(hero.AssetKey(AssetSize.Normal))],
            X.VDiv(U.Parent, null, owned, 0, 0, 0, 0, 12)[
              X.Div(null, null, inTeam.Not())[
                Btn.Green(L.Btn.Crew.Add, team.Map(t => t.Count < 5), () => team.Set(team.Get().Append(hero.TypeId).ToList()), 200)
              ],
              X.Div(null, null, inTeam)[
                Btn.AlwaysBlue(L.Btn.Crew.Remove, () => team.Set(team.Get().Where(id => id != hero.TypeId).ToList()), 200)
              ]
            ],
            X.VDiv(U.Parent, null, owned.Not(), 0, 0, 0, 0, 12)[
              X.HDiv(null, null, null, 0, 0, 0, 0, 12)[
                hero.LibItem.Cost.Select(c => Frame.SmallWithSlash(GameState.OfTypeId(c.TypeId), c.Amount)).ToArray()
              ],
              Btn.WithInfo(L.Btn.Hire,
                CostChecker.CheckOkAuto(hero.LibItem.Cost).Map(ok => ok ? Btn.ButtonState.Active : Btn.ButtonState.Info),
                () => RpcLock.BuyHero(hero), () => MWindow.MissingForHero(hero), 200)
            ]
          ],
          X.VDiv(U.Parent, null, owned, 0, 0, 0, 0, 12)[
            UpgradeRow(hero.Level, hero.Level.LevelInfo, L.Wnd.Level.Full, hero.Level.ValueFormatted,
              () => RpcLock.UpgradeHeroLevel(hero)),
            UpgradeRow(hero.Tier, hero.Tier.LevelInfo, hero.Tier.NumValue.Map(L.Hero.Tier.Letter),
              hero.Tier.NumValue.Map(L.Hero.Tier.Name), () => RpcLock.UpgradeHeroTier(hero))
          ][
            hero.Skills.Select(SkillRow).ToArray()
          ]
        ]
      ];
    }

    /// <summary>
    /// A hero's level or mastery: its value, the next level's cost and the upgrade; when a cost or
    /// requirement is not met, the button tells what is missing.
    /// </summary>
    private static XObj UpgradeRow<T>(Item item, Upgradable<T> info, Prop<L> label, Prop<L> value, UnityAction upgrade) {
      // The cost icons redraw as NextLevelCost changes. The missing-item handler reads
      // NextLevelMainReject only when tapped, so it reports the reject as it stands at that
      // moment.
      return Area.Light()[
        X.HDiv(U.Parent, null, null, 12, 12, 12, 12, 8, Anchor.LeftMiddle)[
          X.Img(item.AssetKey(AssetSize.Tiny)),
          Txt.Accent(label),
          Txt.AccentLeft(value),
          X.HDiv(null, null, null, 0, 0, 0, 0, 8)[info.NextLevelCost.Repeat(Cost)],
          Btn.WithInfo(L.Btn.Upgrade, State(info), upgrade,
            () => MWindow.MissingMasteryOrLevel(item, info.NextLevelMainReject.Get()), 160)
        ]
      ];
    }

    /// <summary>
    /// The upgrade button merges the skill's level with State. At level 0 it is Disabled, whatever
    /// State says; otherwise it takes State's Max, Info or Active. Example: at level 2 with the
    /// next level rejected, the button shows Info, and a tap shows the resource required. Any
    /// amount handed back to the BuySkill callback is ignored.
    /// </summary>
    private static XObj SkillRow(SSkill skill) {
      // A battle skill sells its charges.
      var charges = X.Btn("coregame.ability.plus", () => MWindow.BuySkill(skill.TypeId, amount => { }),
        skill.LibItem.SkillData is SkillDataActive);
      return Area.Light()[
        X.HDiv(U.Parent, null, null, 12, 12, 12, 12, 8, Anchor.LeftMiddle)[
          SkillFrame.Normal(skill, () => MWindow.SkillInfo(skill)),
          charges,
          X.VDiv(U.Parent, null, null, 0, 0, 0, 0, 4)[
            Txt.AccentLeft(skill.Name()),
            X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12, Anchor.LeftMiddle)[
              Txt.Normal(skill.NumValue.Map(L.Wnd.Level.Short))
            ][skill.LevelInfo.NextLevelCost.Repeat(Cost)]
          ],
          // A skill still locked opens with a mastery level, not here.
          Btn.WithInfo(L.Btn.Upgrade,
            AFunc<Btn.ButtonState>.Of(skill.NumValue, State(skill.LevelInfo), (v, s) => v == 0 ? Btn.ButtonState.Disabled : s),
            () => RpcLock.UpgradeHeroSkill(skill),
            () => MWindow.SkillRequiredResource(skill, skill.LevelInfo.NextLevelMainReject.Get()), 160)
        ]
      ];
    }

    /// <summary>
    /// The item with type id 2 is shown with its resource info beside the get-gems button, followed
    /// by one row for each shop item.
    /// </summary>
    private static XObj ShopTab() {
      return X.VDiv(U.Parent, null, null, 12, 12, 12, 12, 12, Anchor.MiddleTop)[
        X.HDiv(U.Parent, null, null, 0, 0, 0, 0, 12)[
          ResInfo.Of(GameState.OfTypeId(2)),
          Btn.GetGems(240, MWindow.RubyLawka)
        ],
        X.VDiv(U.Parent, null, null, 0, 0, 0, 0, 12)[
          GameState.ListAll<SShopItem>().Select(ShopRow).ToArray()
        ]
      ];
    }

    private static XObj ShopRow(SShopItem item) {
      // Only the first price entry is drawn on the button, but the refusal check receives the
      // whole Price list.
      var price = item.LibItem.Price[0];
      return Area.Light()[
        X.HDiv(U.Parent, null, null, 12, 12, 12, 12, 12, Anchor.LeftMiddle)[
          Frame.Small(item.AssetKey(AssetSize.Small)),
          Txt.AccentLeft(item.Name()),
          Txt.Accent((L) item.LibItem.ResultReward.Amount),
          Btn.LawkaBtn(price.Amount, GameState.OfTypeId(price.TypeId).AssetKey(AssetSize.Tiny), () => {
            // The purchase is sent only when lawka.Refusal.Of returns false for the price.
            if (!lawka.Refusal.Of(item.LibItem.Price)) {
              RpcLock.BuyInLawka(item.LibItem);
            }
          }, 160)
        ]
      ];
    }

    /// <summary>
    /// Each row's green frame and each page's Add and Remove buttons follow this prop, which
    /// changes whenever the stored crew list is set.
    /// </summary>
    private static Prop<bool> InTeam(SHero hero) {
      return LocalStorage.Team.Map(t => t.Contains(hero.TypeId));
    }

    /// <summary>
    /// A reject entry is drawn as its item with the needed amount, read through GetSingleValue.
    /// </summary>
    private static XObj Cost(state.reject.RejectEntry cost) {
      return ResInfo.Of(cost.Item, cost.Needed.GetSingleValue());
    }

    /// <summary>
    /// Max wins over a reject: at the top level the button shows Max even when the next level is
    /// rejected. Below the top, a reject gives Info, and no reject gives Active.
    /// </summary>
    private static Prop<Btn.ButtonState> State<T>(Upgradable<T> info) {
      return AFunc<Btn.ButtonState>.Of(info.IsMaxLevel, info.IsNextLevelRejected,
        (max, rejected) => max ? Btn.ButtonState.Max : rejected ? Btn.ButtonState.Info : Btn.ButtonState.Active);
    }
  }
}
