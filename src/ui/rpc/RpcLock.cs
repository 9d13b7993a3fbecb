/*
 * Wraps calls on R for buying, upgrading, quests, collections, missions, slots, renaming and clan
 * creation behind MOverlay's spinner. The spinner is shown before the call and hidden in both the
 * success and the error callback, and every error callback hands the error to MWindow.RpcError.
 * Most success callbacks then open the matching MWindow screen. Four methods (StartMission,
 * UnlockStage, StartSlot, AccelerateSlot) do not show the spinner themselves and instead pass
 * MOverlay.Spinner to R as the last argument. The class has no fields, so calls share no state
 * here.
 */
using api;
using ui.managers;
using ui.layout;
using ui.layout.anim;
using state.modifier;
using state.items;
using state.utils;
using ui.layout.core;
using utils.SimpleJSON;
using System.Collections.Generic;
using System;
using system;
using PIXEL = ui.layout.anim.PIXEL;


namespace ui.rpc
{
	public static class RpcLock
	{
		public static void BuyHero(SHero hero)
		{
			MOverlay.Spinner();
			R.BuyHero(hero.TypeId, ans => {
				MOverlay.Unspinner();
				// PopAll runs before the Team and NewPirate windows are opened, in that order, so
				// those two are opened after the existing windows are popped.
				MWindow.PopAll();
				MWindow.Team();
				MWindow.NewPirate(hero);
			}, err => {
				MOverlay.Unspinner();
				MWindow.RpcError(err);
			});
		}
		
		public static void UpgradeHeroLevel(SHero hero)
		{
			MOverlay.Spinner();
			R.UpgradeHeroLevel(hero.TypeId, ans => {
				MOverlay.Unspinner();
				// When ans is false, the spinner is hidden and neither a window nor an error is
				// shown, so a refused upgrade is silent here; the tier and skill upgrades below
				// behave the same way.
				if (ans){
					MWindow.LevelUp(hero);
				}
			}, error => {
				MOverlay.Unspinner();
				MWindow.RpcError(error);
			});
		}
		public static void UpgradeHeroTier(SHero hero)
		{
			MOverlay.Spinner();
			R.UpgradeTier(hero.TypeId, ans => {
				MOverlay.Unspinner();
				if (ans){
					MWindow.MasteryUp(hero);
				}
			}, error => {
				MOverlay.Unspinner();
				MWindow.RpcError(error);
			});
		}
		public static void UpgradeHeroSkill(SSkill skill)
		{
			MOverlay.Spinner();
			R.HeroSkillUpgrade(skill.TypeId, ans => {
				MOverlay.Unspinner();
				if (ans){
					MWindow.SkillUp(skill);
				}
			}, error => {
				MOverlay.Unspinner();
				MWindow.RpcError(error);
			});
		}

		public static void CompleteQuest(SQuest quest)
		{
			MOverlay.Spinner();
			// The result of this first call is ignored; the second call, made in the callback
			// passed to MWindow.QuestComplete, opens PlayerLevelUp when it returns true.
			// CompleteMission makes the same first call.
			PlayerLevelsInfo.SetAndCheckPlayerLevel();
			R.QuestComplete(quest.TypeId, ans => {
				MOverlay.Unspinner();
				MWindow.QuestComplete(quest, () => {
					if (PlayerLevelsInfo.SetAndCheckPlayerLevel())
					{
						MWindow.PlayerLevelUp();
					}
				});
				// The stat event is sent right after MWindow.QuestComplete is called, not from
				// inside its callback.
				system.stat.StatEvents.Complete.Quest(quest.TypeId);
			}, error => {
				MOverlay.Unspinner();
				MWindow.RpcError(error);
			});
		}

		public static void CollectionUpgrade(SCollection collection, Action handler)
		{
			MOverlay.Spinner();
			R.CollectionUpgrade(collection.TypeId, result => {
				MOverlay.Unspinner();
				// The caller's handler runs only on success, and before ColLevelUp is opened.
				handler();
				MWindow.ColLevelUp(collection);
			}, error => {
				MOverlay.Unspinner();
				MWindow.RpcError(error);
			});
		}
		
		public static void BuyInLawka(library.item.libraryItem.LibraryItemShop item)
		{
			MOverlay.Spinner();
			R.BuyInLawka(item.TypeId, ans => {
				MOverlay.Unspinner();
				MWindow.ShopItemPurchased(item);
			}, error => {
				MOverlay.Unspinner();
				MWindow.RpcError(error);
			});
		}
		
		public static void BuyFood(int amount)
		{
			MOverlay.Spinner();
			// BuyFood and ChangeName open no window on success; the spinner is only hidden.
			R.BuyFood(amount, ans => {
				MOverlay.Unspinner();
			}, error => {
				MOverlay.Unspinner();
				MWindow.RpcError(error);
			});
		}
		
		public static void ChangeName(string name)
		{
			MOverlay.Spinner();
			R.ChangeName(name, ans => {
				MOverlay.Unspinner();
			}, error => {
				MOverlay.Unspinner();
				MWindow.RpcError(error);
			});
		}
		
		
		public static void StartMission(int missionId)
		{
			R.StartMission(missionId, resp => {
				MOverlay.Unspinner();
				MWindow.PopAll();
				// The new CoreSandbox gets the attempt id and config from the response and is not
				// kept in a variable here.
				new CoreSandbox(resp.AttemptId, missionId, resp.Config);
			}, error => {
				MOverlay.Unspinner();
				MWindow.RpcError(error);
			}, MOverlay.Spinner);
		}

		public static void UnlockStage(int stageId)
		{
			R.UnlockStage(stageId, resp => {
				MOverlay.Unspinner();
				MWindow.PopAll();
				MMain.RegionMap(stageId);
			}, error => {
				MOverlay.Unspinner();
				MWindow.RpcError(error);
			}, MOverlay.Spinner);
		}
		
		public static void StartSlot(int slotId)
		{
			R.StartSlot(slotId, resp => {
				UnityEngine.Debug.Log("Started");
				MOverlay.Unspinner();
				MWindow.PopAll();
				// StartSlot passes slotId where StartMission passes missionId as the second
				// CoreSandbox argument.
				new CoreSandbox(resp.AttemptId, slotId, resp.Config);
			}, error => {
				UnityEngine.Debug.Log("ErrorStart");
				MOverlay.Unspinner();
				MWindow.RpcError(error);
			}, MOverlay.Spinner);
		}
		
		public static void AccelerateSlot(SStageSlot slot, int seconds = 0)
		{
			// seconds defaults to 0 and is passed through unchanged; on success the window stack
			// is popped and SlotPreview is reopened for the same slot with true.
			R.AccelerateSlot(slot.TypeId, seconds, (JSONNode resp) => {
				UnityEngine.Debug.Log("Started");
				MOverlay.Unspinner();
				MWindow.PopAll();
				MWindow.SlotPreview(slot, true);
			}, error => {
				UnityEngine.Debug.Log("ErrorStart");
				MOverlay.Unspinner();
				MWindow.RpcError(error);
			}, MOverlay.Spinner);
		}

		public static void CompleteMission(int missionId, int attemptId, List<string> moves)
		{
			PlayerLevelsInfo.SetAndCheckPlayerLevel();
			MOverlay.Spinner();
			R.EndMission(attemptId, moves, resp => {
				MOverlay.Unspinner();
				// Only a victory passes resp.Reward on; Defeat gets the objectives and mission id
				// alone. The stat event below records resp.Victory either way.
				if (resp.Victory)
				{
					MWindow.Victory(resp.Objectives, resp.Reward, missionId);
				}
				else
				{
					MWindow.Defeat(resp.Objectives, missionId);
				}
				system.stat.StatEvents.Complete.Mission(missionId, resp.Victory);
			}, error => {
				MOverlay.Unspinner();
				MWindow.RpcError(error);
			});
		}

		public static void CreateClan(string title, string description, bool open, int requirementLevel, string flag, Action<int> onComplete)
		{
			MOverlay.Spinner();
			R.CreateAlliance(title, description, open, requirementLevel, flag, res => {
				MOverlay.Unspinner();
				// onComplete receives the int result of CreateAlliance and is not called on error.
				onComplete(res);
			}, error => {
				MOverlay.Unspinner();
				MWindow.RpcError(error);
			});
		}
	}
}
