using System;
using System.Collections.Generic;
using System.Linq;
using library.item;
using library.item.libraryItem;
using library.root;
using library.settings;
using library.tutorialItem;
using state.items;
using ui.x.prop;
using utils.SimpleJSON;

namespace state
{
    /// <summary>
    /// The player's state: one item per library item, indexed by type id and listed in library
    /// order, with the values the server's userInfo gives them.
    /// </summary>
    public static class GameState
    {
        private static readonly List<Item> _items = new List<Item>();
        private static readonly Dictionary<int, Item> _itemsByTypeId = new Dictionary<int, Item>();
        private static readonly AVar<string> _name = new AVar<string>("");

        /// <summary>
        /// True once InitFromLib has run; start-up waits for it before it signs in.
        /// </summary>
        public static bool LibInit { get; set; }

        public static Settings LibSettings { get; private set; }

        public static List<TutorialItem> TutorialItems { get; private set; }

        public static MarkerManager MarkerManager { get; private set; }

        public static UserProfile UserProfile { get; } = new UserProfile();

        public static Prop<string> Name => _name;

        /// <summary>
        /// Makes the state items of a newly read library, every value 0 until UpdateState.
        /// </summary>
        public static void InitFromLib(LibRoot lib)
        {
            _items.Clear();
            _itemsByTypeId.Clear();
            foreach (var libItem in lib.Items)
            {
                var item = Create(libItem);
                _items.Add(item);
                _itemsByTypeId.Add(item.TypeId, item);
            }
            _items.ForEach(item => item.Link());
            LibSettings = lib.Settings;
            TutorialItems = lib.TutorialItems;
            MarkerManager = new MarkerManager();
            LibInit = true;
        }

        /// <summary>
        /// Applies the server's userInfo: {"name": "Captain", "items": {"3": 250, ...}, "quests":
        /// {"90": {"progress": 1, "seen": false}}, "slots": {"15": {"secondsToRefill": -1,
        /// "difficulty": 2}}}. An absent field, item, quest or slot keeps its value.
        /// </summary>
        public static void UpdateState(JSONNode userInfo)
        {
            if (userInfo["name"] != null)
            {
                _name.Set(userInfo["name"].Value);
            }
            var items = userInfo["items"];
            foreach (var key in items.Keys)
            {
                OfTypeId(int.Parse(key)).SetNumValue(items[key].AsInt);
            }
            var quests = userInfo["quests"];
            foreach (var key in quests.Keys)
            {
                OfTypeId<SQuest>(int.Parse(key)).Update(quests[key]);
            }
            var slots = userInfo["slots"];
            foreach (var key in slots.Keys)
            {
                OfTypeId<SStageSlot>(int.Parse(key)).Update(slots[key]);
            }
        }

        public static Item OfTypeId(int typeId)
        {
            Item item;
            if (!_itemsByTypeId.TryGetValue(typeId, out item))
            {
                throw new KeyNotFoundException("No library item has the type id " + typeId);
            }
            return item;
        }

        public static T OfTypeId<T>(int typeId) where T : Item
        {
            return (T) OfTypeId(typeId);
        }

        /// <summary>
        /// A new list of every item of the type, in library order.
        /// </summary>
        public static List<T> ListAll<T>() where T : Item
        {
            return _items.OfType<T>().ToList();
        }

        private static Item Create(LibraryItem libItem)
        {
            switch (libItem)
            {
                case LibraryItemResource resource:
                    return new SResource(resource);
                case LibraryItemHero hero:
                    return new SHero(hero);
                case LibraryItemHeroLevel heroLevel:
                    return new SHeroLevel(heroLevel);
                case LibraryItemTier tier:
                    return new STier(tier);
                case LibraryItemHeroSkill skill:
                    return new SSkill(skill);
                case LibraryItemMission mission:
                    return new SMission(mission);
                case LibraryItemStage stage:
                    return new SStage(stage);
                case LibraryItemStageSlot slot:
                    return new SStageSlot(slot);
                case LibraryItemCollection collection:
                    return new SCollection(collection);
                case LibraryItemQuest quest:
                    return new SQuest(quest);
                case LibraryItemShop shop:
                    return new SShopItem(shop);
                default:
                    throw new ArgumentException("No state item for " + libItem.GetType().Name);
            }
        }
    }
}
