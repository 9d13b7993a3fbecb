/*
 * Lists every SQuest in a vertical scroll box inside a fixed 704 by 810 window. Each quest becomes
 * a collapsible card showing its markers, description, progress, rewards and an action button.
 * When the quest value is exactly 3, the action button completes the quest through RpcLock.
 * Otherwise BeginQuest reads the quest's first condition, closes windows as needed, and jumps to
 * the screen where that condition can be worked on.
 */
using System;
using library.eventCondition;
using library.eventCondition.eventCondition;
using library.eventCondition.eventCondition.complete;
using library.eventCondition.eventCondition.earn;
using library.eventCondition.eventCondition.spend;
using library.rangedReward;
using state;
using state.items;
using state.wheretoget;
using system.localization;
using ui.layout.resource;
using ui.managers;
using ui.x;
using ui.x.raw;
using ui.x.support;
using static ui.q.lego.@alias.Btn;
using ui.x.prop;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.rpc;

namespace ui.layout.windows {

  public class QuestsWindow : basic.UntabbedWindowBase {

    protected override int Width() {
      return 704;
    }

    protected override int Height() {
      return 810;
    }

    protected override L Title() {
      return L.Wnd.Title.Quests;
    }

    protected override XObj WindowContent() {
      // The card list is built once from GameState.ListAll<SQuest> when the content is made. Later
      // changes show only through the bound props on each card.
      return X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop) [
        X.VDiv(U.Parent, padL: 12, padR: 12, padT: 12, padB: 12, padY: 12, alignment: Anchor.Middle)[
          System.Linq.Enumerable.ToArray(
            System.Linq.Enumerable.Select(GameState.ListAll<SQuest>(), (SQuest item) => DrawQuest(item)
          ))
        ]
      ];
    }

    /// <summary>
    /// The quest's Available value is passed to Area.Light. The Collapsed prop decides both the
    /// arrow sprite and whether the detail block is shown.
    /// </summary>
    private static XObj DrawQuest(SQuest quest) {
      return Area.Light(null, null, quest.Available)[
          X.ImgFixed("ui.marker.new", show: quest.ShowNewMarker, x: 76, y: -2, anchor: Anchor.RightTop),
          X.ImgFixed("ui.marker.exclaim", show: quest.ShowCompletedMarker, x: 76, y: -2, anchor: Anchor.RightTop),
          X.VDiv(U.Parent, U.Content, padY: 12, alignment: Anchor.Middle)[
            X.HDiv(U.Parent, padX: 18, alignment: Anchor.Middle)[
              Frame.Small(quest.LibItem.AssetKey),
              Txt.AccentLeft(quest.Name()),
              X.Btn(quest.Collapsed.Map(v => v ? "ui.btn.down" : "ui.btn.up"), handler: () => quest.ToggleCollapsed()),
              X.BtnFixed("ui.shade.white00", () => quest.ToggleCollapsed(), null, U.Parent, U.Parent)
            ],
            X.VDiv(U.Parent, U.Content, show: quest.Collapsed.Not(), padY: 8, alignment: Anchor.Middle)[
              Txt.NormalMultiline(quest.Description(), U.Parent, U.Default),
              X.HDiv(U.Parent, U.Content, padX: 6, alignment: Anchor.Middle)[
                X.ProgressBar(width: 292, value: quest.Progress.Map(v => (double) v / quest.LibItem.RequiredAmount)),
                WinBlock.FillSpacer(),
                Txt.Accent(quest.Progress.CastToT()),
                Txt.Accent(L.Fixed("/")),
                Txt.Accent((L) quest.LibItem.RequiredAmount),
                AlwaysGreen(quest.NumValue.Map(v => v >= 3 ? L.Btn.Quest.Complete : L.Btn.Quest.Start), () => {
                  // The label reads Complete for values of 3 and above. This handler, though,
                  // calls CompleteQuest only when the value is exactly 3. Any other value starts
                  // the quest through its first condition.
                  if (quest.NumValue.Get() == 3) {
                    RpcLock.CompleteQuest(quest);
                  } else {
                    // OBS: Quests always have one condition
                    BeginQuest(quest.LibItem.Conditions[0]);
                  }
                }, 200)
              ],
              Txt.Accent(L.Wnd.Mission.Rewards),
              X.HDiv(U.Parent, U.Content, padX: 48)[
                System.Linq.Enumerable.ToArray(
                  System.Linq.Enumerable.Select(quest.LibItem.Rewards,
                    (RangedReward item) =>
                      X.VDiv(U.Content, padY: 6)[
                        Frame.SmallWithTooltip(GameState.OfTypeId(item.TypeId)),
                        X.Div(U.Parent)[
                          Txt.Accent((L) item.Max)
                        ]
                      ]
                  )
                )
              ]
             ]]];
    }

    /// <summary>
    /// Dispatches on the condition's event kind and casts the condition to the matching subtype. An
    /// event kind, earn type or complete type not listed here throws ArgumentOutOfRangeException.
    /// In several branches, nothing happens if no target is found.
    /// </summary>
    private static void BeginQuest(EventCondition condition) {
      switch (condition.EventConditionEvents) {
        
        case EventConditionEvents.Spend:
          var spend = (EventConditionSpend)condition;
          var spendResId = spend.TypeId;
          // Refillable spends have no destination, so the method returns without touching any
          // window.
          if (spend.Type == SpendType.Refillable) {
            return;
          }
          // Type ids 2 and 3 clear the window stack and open Lawka. Any other resource only acts
          // when it carries the "consumable" tag.
          if (spendResId == 3 || spendResId == 2) {
            MWindow.PopAll();
            MWindow.Lawka();
          } else {
            var tags = GameState.OfTypeId<SResource>(spendResId).LibItem.Tags;
            if (tags.Contains("consumable")) {
              // Only the first mission that MissionFinder returns is previewed. An empty result
              // leaves every window open.
              var found = MissionFinder.FindRelevantMissions(3, 1);
              if (found.Count > 0) {
                MWindow.SlotOrMissionPreview(found[0]);
              }
            }
          }
          break;
        case EventConditionEvents.Earn:
          var earn = (EventConditionEarn) condition;
          var earnResId = earn.TypeId;  
          switch (earn.Type) {
            case EarnType.Resource:
              // Earn resource id 6 searches as if it were id 3; every other id is passed through
              // unchanged.
              var found = MissionFinder.FindRelevantMissions(earnResId == 6 ? 3 : earnResId, 1);
              if (found.Count > 0) {
                MWindow.SlotOrMissionPreview(found[0]);
              }
              break;
            // OBS: nothing to do in this case
            case EarnType.Refillable:
              break;
            default:
              throw new ArgumentOutOfRangeException();
          }
          break;
        case EventConditionEvents.Complete:
          var complete = (EventConditionComplete) condition;
          var completeTypeId = complete.TypeId;

          switch (complete.Type) {
            case CompleteType.Mission:
              // A mission type id of -1 opens region map 4 instead of a specific mission.
              if (completeTypeId == -1) {
                MWindow.PopAll();
                MMain.RegionMap(4);
                return;
              }
              var mission = GameState.OfTypeId<SMission>(completeTypeId);
              // An unavailable mission leaves the current windows in place and opens nothing.
              if (mission.IsAvailable()) {
                MWindow.PopAll();
                MWindow.MissionPreview(mission);
              }
              break;
            case CompleteType.CollectionLevel:
              // OBS: this collection will be always available because of can_be_... rule
              MWindow.PopAll();
              MWindow.Collection(GameState.OfTypeId<SCollection>(completeTypeId));
              break;
            case CompleteType.SkillUpgrade:
              SSkill skill = GameState.OfTypeId<SSkill>(completeTypeId);

              // Finds the first hero whose skill list holds this skill. If no hero owns it, the
              // method does nothing.
              SHero hero = GameState.ListAll<SHero>().Find(h => h.Skills.Contains(skill));
              if (hero != null) {
                MWindow.PopAll();
                MWindow.HeroInfo(hero);
              }
              break;
            case CompleteType.HeroTierUpgrade:
            case CompleteType.HeroLevel:
              MWindow.PopAll();
              // A type id of -1 opens the team window; any other id opens that hero's info.
              if (completeTypeId == -1) {
                MWindow.Team();
              } else {
                MWindow.HeroInfo(GameState.OfTypeId<SHero>(completeTypeId));
              }
              break;
            case CompleteType.Level:
              MWindow.PopAll();
              MWindow.PlayerInfo();
              break;
            default:
              throw new ArgumentOutOfRangeException();
          }
          break;
        case EventConditionEvents.Coregame:
          MWindow.PopAll();
          MMain.StageMap();
          break;
        default:
          throw new ArgumentOutOfRangeException();
      }
    }
  }
}
