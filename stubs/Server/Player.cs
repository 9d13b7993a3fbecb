// Stand-in for the game server's player record: the values of every item (amounts, levels,
// flags, quest states, the mission in each slot), quest progress, slot refill times, name, clan.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public class Player
    {
        public string Secret;
        public string Name;
        public int ClanId = -1;
        public readonly Dictionary<int, int> Items = new Dictionary<int, int>();
        public readonly Dictionary<int, int> QuestProgress = new Dictionary<int, int>();
        public readonly Dictionary<int, DateTime> SlotRefill = new Dictionary<int, DateTime>();
        public readonly Dictionary<int, int> SlotDifficulty = new Dictionary<int, int>();

        /// <summary>
        /// A player read back from the record file.
        /// </summary>
        public Player()
        {
        }

        public Player(JsonNode start, string secret)
        {
            Secret = secret;
            Name = (string) start["name"];
            foreach (var item in start["items"].AsObject())
                Items[int.Parse(item.Key)] = (int) item.Value;
            foreach (var slot in start["slots"].AsObject())
            {
                SlotRefill[int.Parse(slot.Key)] = DateTime.UtcNow.AddSeconds((int) slot.Value["secondsToRefill"]);
                SlotDifficulty[int.Parse(slot.Key)] = (int) slot.Value["difficulty"];
            }
        }

        public int this[int typeId]
        {
            get => Items.TryGetValue(typeId, out var value) ? value : 0;
            set => Items[typeId] = value;
        }

        /// <summary>
        /// The whole state as the client's GameState.UpdateState reads it.
        /// </summary>
        public JsonObject UserInfo()
        {
            var items = new JsonObject();
            foreach (var item in Items)
                items[item.Key.ToString()] = item.Value;
            var quests = new JsonObject();
            foreach (var quest in QuestProgress)
                quests[quest.Key.ToString()] = new JsonObject {["progress"] = quest.Value, ["seen"] = this[quest.Key] > 1};
            var slots = new JsonObject();
            foreach (var slot in SlotRefill)
            {
                var left = (slot.Value - DateTime.UtcNow).TotalSeconds;
                slots[slot.Key.ToString()] = new JsonObject
                {
                    ["secondsToRefill"] = left > 0 ? (int) Math.Ceiling(left) : -1,
                    ["difficulty"] = SlotDifficulty[slot.Key]
                };
            }
            return new JsonObject {["name"] = Name, ["items"] = items, ["quests"] = quests, ["slots"] = slots};
        }
    }
}
