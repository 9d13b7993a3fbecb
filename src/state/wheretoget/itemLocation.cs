/*
 * Models where an item can be obtained: nowhere, from a list of missions, or from a collection
 * that needs a given level.
 */
using System.Collections.Generic;
using library.item;
using library.item.libraryItem;
using library.rangedReward;
using library.root.type;
using state.items;
using state.utils;
using ui.x.table;
using utils.lang;

namespace state.wheretoget {
	public class ItemLocation {
		/// <summary>
		/// One shared instance, so callers can compare against it rather than create new ones.
		/// </summary>
		public static ItemLocation Nowhere = new Nowhere();
	}

	public class Nowhere : ItemLocation {
	}

	public class InMission : ItemLocation {
		public readonly List<state.items.Item> Missions;

		public InMission(List<state.items.Item> missions) {
			Missions = missions;
		}
	}

	public class InCollection : ItemLocation {
		public readonly SCollection Collection;
		public readonly int RequiredLevel;

		public InCollection(SCollection collection, int requiredLevel) {
			Collection = collection;
			RequiredLevel = requiredLevel;
		}
	}
}
