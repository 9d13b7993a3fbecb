/*
 * Picks missions that reward a given resource type, scoring each by the sum of the maximum amounts
 * of its rewards of that type. One method keeps only available missions, best score first. The
 * other also includes stage slots that hold such missions, and missions that are not yet
 * available, placed after the available ones.
 */
using System.Collections.Generic;
using System.Linq;
using library.item;
using library.item.libraryItem;
using library.rangedReward;
using library.root.type;
using state.items;
using ui.x.table;
using utils.lang;

namespace state.wheretoget {
	public static class MissionFinder {

		/// <summary>
		/// Missions scoring zero are dropped, and at most count results are returned, highest total
		/// first.
		/// </summary>
		public static List<state.items.Item> FindRelevantMissions(int resTypeId, int count) {
			return GameState.ListAll<SMission>()
				.Where(m => m.IsAvailable() && m.IsStageAvailable())
				.Select(m => new Pair<SMission, int>(m, m.LibItem.Rewards.Where(r => r.TypeId == resTypeId).Select(r => r.Max).Sum()))
				.Where(m => m.Second > 0)
				.OrderByDescending(e => e.Second)
				.Take(count)
				.Select(m => (state.items.Item) m.First)
				.ToList();
		}

		private static int GetResAmount(LibraryItemMission mission, int typeId) {
			return mission.Rewards.Where(r => r.TypeId == typeId).Select(r => r.Max).Sum();
		}

		public static List<state.items.Item> FindRelevantMissionsWithClosed(int resTypeId, int count) {
			// Only repeatable missions whose value is not 1 are considered here.
			List<Pair<SMission, int>> repeatableMissions = GameState.ListAll<SMission>()
				.Where(m => m.LibItem.Repeatable == 1 && !(m.NumValue.Get() == 1))
				.Select(m => new Pair<SMission, int>(m, GetResAmount(m.LibItem, resTypeId)))
				.Where(m => m.Second > 0)
				.ToList();

			List<Pair<SStageSlot, int>> occupiedSlots = GameState.ListAll<SStageSlot>()
				.Where(s => s.NumValue.Get() != 0)
				.Select(s => {
					SMission mission = GameState.OfTypeId<SMission>(s.NumValue.Get());
					return new Pair<SStageSlot, int>(s, GetResAmount(mission.LibItem, resTypeId));
				})
				.Where(s => s.Second > 0)
				.OrderBy(s => s.First.SecondsToRefill.Get())
				.ToList();

			List<Pair<SMission, int>> availableMissions = repeatableMissions.Where(m => m.First.IsAvailable() && m.First.IsStageAvailable())
				.OrderByDescending(m => m.Second).ToList();

			List<Pair<SMission, int>> unavailableMissions = repeatableMissions.Where(m => !m.First.IsAvailable() || !m.First.IsStageAvailable())
				.OrderByDescending(m => m.Second).ToList();

			// The order is available missions by score, then occupied slots, then unavailable
			// missions, so the count limit trims from the end. Example: with 2 available missions,
			// 3 slots and count 4, both missions and the first two slots remain.
			List<state.items.Item> resultAsItems = new List<state.items.Item>();
			resultAsItems.AddRange(availableMissions.Select(m => m.First));
			resultAsItems.AddRange(occupiedSlots.Select(s => s.First));
			resultAsItems.AddRange(unavailableMissions.Select(m => m.First));

			return resultAsItems.Take(count).ToList();
		}
	}
}
