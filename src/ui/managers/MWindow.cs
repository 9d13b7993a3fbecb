/*
 * Opens and tracks modal popups. Each public method builds one window, shows it through the Push
 * extension on WinStack, and most also report the window name and related ids to
 * StatEvents.Show.Window. Methods that start with PopAll replace whatever is open, while the rest
 * stack on top, and Pop and PopAll destroy windows from the stack. RubiesPurchased alone goes
 * through Queued, which holds its action in _queuedPopups until ReadyLoad sets Ready and replays
 * it. RpcError also resets the main, header and footer panes.
 */
using System;
using System.Collections.Generic;
using api;
using api.api;
using api.R;
using coregame;
using coregame.engine.gainer;
using core.console;
using library.item.libraryItem;
using library.item.libraryItem.missionGoals;
using network;
using state;
using state.items;
using state.reject;
using state.stage;
using system;
using system.localization;
using system.stat;
using tutor.step;
using tutor.step.step;
using ui.layout;
using ui.layout.windows;
using ui.layout.windows.ahoy;
using ui.layout.windows.clans;
using ui.layout.windows.config;
using ui.layout.windows.journal;
using ui.layout.windows.lawka;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using unit;
using utils.lang;

namespace ui.managers {
    public static class MWindow {
        /// <summary>
        /// Stays false until ReadyLoad runs. While it is false, only actions routed through Queued
        /// are held back; every other method opens its window at once.
        /// </summary>
        public static bool Ready;
        /// <summary>
        /// Holds the actions deferred by Queued, which ReadyLoad replays first-in, first-out.
        /// </summary>
        static readonly Queue<Action> _queuedPopups = new Queue<Action>();

        public static void ReadyLoad() {
            Ready = true;
            if (_queuedPopups.Count > 0) {
                Action process;
                // The loop also stops at a null action and leaves anything queued after it in
                // place. Ready is already true here, so an action that queues again runs at once
                // rather than re-entering the queue.
                while (_queuedPopups.Count > 0 && (process = _queuedPopups.Dequeue()) != null) {
                    process();
                }
            }
        }

        /// <summary>
        /// Open popups in show order, with the last entry topmost. The count at push time sets the
        /// value passed to Show.
        /// </summary>
        static readonly List<Popup> WinStack = new List<Popup>();

        public static void PlayerInfo() {
            PopAll();
            // TeamWnd takes a tab index: PlayerInfo opens it at 0, Team and HeroInfo at 1, and
            // Lawka at 3.
            WinStack.Push(new TeamWnd(0));
            StatEvents.Show.Window("PlayerInfo");
        }

        public static void Team() {
            PopAll();
            WinStack.Push(new TeamWnd(1));
            StatEvents.Show.Window("Team");
        }

        public static void HeroInfo(SHero hero) {
            PopAll();
            WinStack.Push(new TeamWnd(1, hero));
            StatEvents.Show.Window("HeroInfo", new Dictionary<string, object> { { "heroId", hero.TypeId } });
        }

        /// <summary>
        /// Level, reward and notice windows skip PopAll, so they appear over whatever is open. For
        /// example, over a single Team window the new popup is shown with 2, and both stay on the
        /// stack.
        /// </summary>
        public static void PlayerLevelUp() {
            WinStack.Push(new AhoyPlayerLevel());
            StatEvents.Show.Window("PlayerLevelUp", new Dictionary<string, object>());
        }

        public static void LevelUp(SHero hero) {
            WinStack.Push(new AhoyLevelUp(hero));
            StatEvents.Show.Window("HeroLevelUp", new Dictionary<string, object> { { "heroId", hero.TypeId } });
        }

        public static void MasteryUp(SHero hero) {
            WinStack.Push(new AhoyMasteryUp(hero));
            StatEvents.Show.Window("MasteryUp", new Dictionary<string, object> { { "heroId", hero.TypeId } });
        }

        public static void ColLevelUp(SCollection col) {
            WinStack.Push(new AhoyColLevelUp(col));
            StatEvents.Show.Window("ColLevelUp", new Dictionary<string, object> { { "collectionId", col.TypeId } });
        }

        public static void SkillUp(SSkill skill) {
            WinStack.Push(new AhoySkillUp(skill));
            StatEvents.Show.Window("SkillUp", new Dictionary<string, object> { { "skillId", skill.TypeId } });
        }

        public static void QuestComplete(SQuest quest, Action handler) {
            WinStack.Push(new AhoyQuestCompleted(quest, handler));
            StatEvents.Show.Window("QuestCompleted", new Dictionary<string, object> { { "questId", quest.TypeId } });
        }

        public static void NewPirate(SHero hero) {
            WinStack.Push(new AhoyNewPirate(hero));
            StatEvents.Show.Window("NewPirate", new Dictionary<string, object> { { "heroId", hero.TypeId } });
        }
        
        /// <summary>
        /// The missing resource's Item provides the required item's id for the stat event.
        /// </summary>
        public static void MissingMasteryOrLevel(Item masteryOrLevel, RejectEntry missingResource) {
            WinStack.Push(InfoWindowUtils.MasteryOrLevelMissingResource(masteryOrLevel, missingResource));
            StatEvents.Show.Window("MissingMasteryOrLevel", new Dictionary<string, object> {
                { "itemId", masteryOrLevel.TypeId },
                { "reqId", missingResource.Item.TypeId }
            });
        }

        public static void SkillInfo(SSkill skill) {
            WinStack.Push(InfoWindowUtils.SkillInfo(skill));
            StatEvents.Show.Window("SkillInfo", new Dictionary<string, object> { { "skillId", skill.TypeId } });
        }

        /// <summary>
        /// Stacks over the current window; the tooltip itself places its box's top at targetY.
        /// </summary>
        public static void Tooltip(L text, double targetY) {
            WinStack.Push(new Tooltip(text, targetY));
            StatEvents.Show.Window("Tooltip", new Dictionary<string, object> { { "text", text.Key } });
        }


        public static void SkillRequiredResource(SSkill skill, RejectEntry missingResource) {
            WinStack.Push(InfoWindowUtils.SkillRequiredResource(skill, missingResource));
            StatEvents.Show.Window("SkillRequiredResource", new Dictionary<string, object> {
                { "skillId", skill.TypeId },
                { "reqId", missingResource.Item.TypeId }
            });
        }

        public static void MissingForCollection(RejectEntry missingResource, bool left) {
            WinStack.Push(InfoWindowUtils.ShowCollectionMissingResource(missingResource, left));
            StatEvents.Show.Window("MissingForCollection", new Dictionary<string, object> {
                { "missingId", missingResource.Item.TypeId },
                { "left", left }
            });
        }

        /// <summary>
        /// Builds the missing-resource entry from the hero's tier resource and the amount of the
        /// first cost entry, so LibItem.Cost needs at least one element. It then reuses the
        /// collection dialog with left set to false.
        /// </summary>
        public static void MissingForHero(SHero hero) {
            var resource = new RejectEntry(hero.Tier.TierResource, hero.LibItem.Cost[0].Amount);
            WinStack.Push(InfoWindowUtils.ShowCollectionMissingResource(resource, false));
            StatEvents.Show.Window("MissingForHero", new Dictionary<string, object> { { "heroId", hero.TypeId } });
        }

        /// <summary>
        /// RestoreMap, UpdateWindow and InitError send no stat event.
        /// </summary>
        public static void RestoreMap(SStage stage) {
            PopAll();
            WinStack.Push(new RestoreMapWindow(stage));
        }

        public static void MissionPreview(SMission mission) {
            PopAll();
            WinStack.Push(new MissionWindow(mission));
            StatEvents.Show.Window("MissionPreview", new Dictionary<string, object> { { "missionId", mission.TypeId } });
        }

        /// <summary>
        /// Any item that is not an SStageSlot is cast to SMission, so another item type throws
        /// InvalidCastException. Slots open here without the team flag.
        /// </summary>
        public static void SlotOrMissionPreview(Item item) {
            if (item is SStageSlot) {
                SlotPreview((SStageSlot) item, false);
                return;
            }
            MissionPreview((SMission) item);
        }
        /// <summary>
        /// MissionWindow serves both missions and slots; here it gets the slot and the team flag.
        /// </summary>
        public static void SlotPreview(SStageSlot slot, bool team = false) {
            PopAll();
            WinStack.Push(new MissionWindow(slot, team));
            StatEvents.Show.Window("SlotPreview", new Dictionary<string, object> { { "slotId", slot.TypeId } });
        }

        public static void Victory(List<Objective> goals, List<Pair<int, int>> rewards, int missionId) {
            WinStack.Push(new AhoyVictory(goals, rewards, missionId));
            StatEvents.Show.Window("MissionVictory", new Dictionary<string, object>());
        }

        public static void Defeat(List<Objective> goals, int missionId) {
            WinStack.Push(new AhoyDefeat(goals, missionId));
            StatEvents.Show.Window("MissionDefeat", new Dictionary<string, object>());
        }

        public static void BuySkill(int skillTypeId, Action<int> handler) {
            WinStack.Push(new BuySkill(skillTypeId, handler));
            StatEvents.Show.Window("BuySkill");
        }

        /// <summary>
        /// Passing false lets the food shop open over the current window instead of replacing it.
        /// </summary>
        public static void BuyFood(bool hideAll = true) {
            if (hideAll) {
                PopAll();
            }
            WinStack.Push(new BuyFood());
            StatEvents.Show.Window("BuyFood");
        }


        public static void Collection(SCollection item, int tab = 0) {
            PopAll();
            WinStack.Push(new CollectionWindow(item, tab));
            StatEvents.Show.Window("Collection", new Dictionary<string, object> { { "collectionId", item.TypeId } });
        }

        public static void UpdateWindow() {
            PopAll();
            WinStack.Push(new UpdateWindow());
        }

        /// <summary>
        /// Null title or msg go to InitErrorWindow unchanged. No PopAll runs, so the error stacks
        /// over any open window.
        /// </summary>
        public static void InitError(Action action, L title = null, L msg = null) {
            WinStack.Push(new InitErrorWindow(action, title, msg));
        }

        /// <summary>
        /// Clears all popups and rebuilds the village, its default header and its village
        /// navigation footer before pushing the error. The error window therefore ends up as the
        /// only popup.
        /// </summary>
        public static void RpcError(RpcError error) {
            PopAll();
            MMain.Village();
            MHeader.Default();
            MFooter.Navigation(NavigationKind.InVillage);
            WinStack.Push(new ErrorWindow(error));
            StatEvents.Show.Window("RpcError", new Dictionary<string, object>());
        }

        public static void Config() {
            PopAll();
            WinStack.Push(new ConfigWindow());
            StatEvents.Show.Window("Config", new Dictionary<string, object>());
        }

        public static void Language() {
            WinStack.Push(new LanguageWindow());
            StatEvents.Show.Window("Language", new Dictionary<string, object>());
        }

        public static void ChangeName() {
            WinStack.Push(new ChangeNameWindow());
            StatEvents.Show.Window("ChangeName", new Dictionary<string, object>());
        }

        public static void Quests() {
            PopAll();
            WinStack.Push(new QuestsWindow());
            StatEvents.Show.Window("Quests", new Dictionary<string, object>());
        }
        /// <summary>
        /// Runs the action now once Ready is true; before that it only enqueues it. Callers cannot
        /// count on the window existing when the call returns.
        /// </summary>
        static void Queued(Action action) {
            if (Ready == false) {
                _queuedPopups.Enqueue(action);
                return;
            }
            action();
        }

        /// <summary>
        /// Passes a fixed 2 as the first argument, where ShopItemPurchased passes the reward's
        /// TypeId. The amount comes from the server billing's multiplied amount.
        /// </summary>
        public static void RubiesPurchased(StoreBillingItem item) {
            Queued(() => { 
                WinStack.Push(new SomethingPurchasedWindow(2, item.ServerBilling.MultipliedAmount));
                StatEvents.Show.Window("RubiesPurchased", new Dictionary<string, object> { { "billingId", item.StoreId } });
            });
        }

        /// <summary>
        /// Not routed through Queued, so it opens at once even before ReadyLoad.
        /// </summary>
        public static void ShopItemPurchased(LibraryItemShop shopItem) {
            WinStack.Push(new SomethingPurchasedWindow(shopItem.ResultReward.TypeId, shopItem.ResultReward.Amount));
            StatEvents.Show.Window("ShopItemPurchased", new Dictionary<string, object> { { "shopItemId", shopItem.TypeId } });
        }

        public static void Notify(L title, L message) {
            WinStack.Push(new NotifyWindow(title, message));
            StatEvents.Show.Window("Notify", new Dictionary<string, object> { { "Message", message.Key } });
        }

        public static void NoRubies() {
            WinStack.Push(new NoRubiesWindow());
            StatEvents.Show.Window("NoRubies", new Dictionary<string, object>());
        }

        public static void Lawka() {
            PopAll();
            WinStack.Push(new TeamWnd(3));
            StatEvents.Show.Window("Lawka", new Dictionary<string, object>());
        }

        public static void RubyLawka() {
            WinStack.Push(new RubyLawkaWindow());
            StatEvents.Show.Window("RubyLawka", new Dictionary<string, object>());
        }

        /// <summary>
        /// Clears the journal marker first, so opening the journal resets its indicator.
        /// </summary>
        public static void Journal() {
            GameState.MarkerManager.JournalMarker.Set(false);
            PopAll();
            WinStack.Push(new EventsWindow());
            StatEvents.Show.Window("Journal", new Dictionary<string, object>());
        }

        /// <summary>
        /// A negative ClanId selects the clan creation window; zero or any positive id opens the
        /// clan window.
        /// </summary>
        public static void Clan() {
            PopAll();
            if (GameState.UserProfile.ClanId < 0) {
                WinStack.Push(new NewClanWindow());
                StatEvents.Show.Window("NewClan", new Dictionary<string, object>());
            }
            else {
                WinStack.Push(new ClanWindow());
                StatEvents.Show.Window("Clan", new Dictionary<string, object>());
            }
        }

        /// <summary>
        /// Extension used as WinStack.Push. The popup is shown with one more than the current count
        /// before it is added, so the first popup gets 1 and one pushed over two others gets 3.
        /// </summary>
        static void Push(this List<Popup> stack, Popup popup) {
            popup.Show(stack.Count + 1);
            stack.Add(popup);
        }

        /// <summary>
        /// Removes the top entry from the list before destroying it; an empty stack makes this a
        /// no-op.
        /// </summary>
        public static void Pop() {
            var count = WinStack.Count;
            if (count == 0) {
                return;
            }
            var last = WinStack[count - 1];
            WinStack.RemoveAt(count - 1);
            last.Destroy();
        }

        /// <summary>
        /// Destroys popups bottom first in list order, then clears the list in one step.
        /// </summary>
        public static void PopAll() {
            WinStack.ForEach(delegate(Popup w) {
                w.Destroy();
            });
            WinStack.Clear();
        }
    }
}
