// Stand-in for the game server's RPC calls: each does the obvious thing from lib.json (pay the
// cost, raise the level, add the reward, mark the quest or mission done) on the player's record,
// and answers {"result": ..., "userInfo": {...}}, or {"error": {"code", "message"}} when refused.
// Given a record file, it reads its players and clans from it and writes them back after each call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

namespace GameServer
{
    public class Rpc
    {
        private class Refused : Exception
        {
            public readonly int Code;

            public Refused(int code, string message) : base(message)
            {
                Code = code;
            }
        }

        private static readonly string Data = Path.Combine(AppContext.BaseDirectory, "data");
        private static readonly JsonSerializerOptions RecordOptions = new JsonSerializerOptions
            {IncludeFields = true, PreferredObjectCreationHandling = JsonObjectCreationHandling.Populate};

        private readonly Version _minVersion;
        private readonly JsonNode _settings;
        private readonly Dictionary<int, JsonNode> _lib = new Dictionary<int, JsonNode>();
        private readonly string _record;
        private Dictionary<string, Player> _players = new Dictionary<string, Player>();
        private readonly Dictionary<int, int> _attempts = new Dictionary<int, int>();
        private Dictionary<string, int> _clans = new Dictionary<string, int>();
        private readonly Random _random = new Random();
        private int _nextId;

        public Rpc(string libPath, string minVersion, string record = null)
        {
            _record = record;
            if (record != null && File.Exists(record))
            {
                var saved = JsonNode.Parse(File.ReadAllText(record));
                _players = saved["players"].Deserialize<Dictionary<string, Player>>(RecordOptions);
                _clans = saved["clans"].Deserialize<Dictionary<string, int>>(RecordOptions);
                _nextId = (int) saved["nextId"];
            }
            _minVersion = Version.Parse(minVersion.Contains('.') ? minVersion : minVersion + ".0");
            var lib = JsonNode.Parse(File.ReadAllText(libPath));
            _settings = lib["settings"];
            foreach (var item in lib["items"].AsArray())
                _lib[(int) item["typeId"]] = item;
        }

        /// <summary>
        /// The record of a registered player, for a test to read or set.
        /// </summary>
        public Player Player(string userId)
        {
            return _players[userId];
        }

        /// <summary>
        /// The update-required refusal for a client older than the minimum version, else null.
        /// </summary>
        public JsonObject TooOld(string version)
        {
            return Version.TryParse(version, out var v) && v < _minVersion ? Error(426, "update required") : null;
        }

        public JsonObject Call(string name, JsonObject args)
        {
            lock (this)
            {
                var tooOld = TooOld((string) args["version"]);
                if (tooOld != null)
                    return tooOld;
                try
                {
                    if (name == "Registration")
                        return Saved(Register());
                    if (!_players.TryGetValue((string) args["userId"] ?? "", out var player) || player.Secret != (string) args["secret"])
                        throw new Refused(401, "unknown player");
                    var result = Do(name, args, player);
                    QuestProgress(player);
                    var answer = new JsonObject {["result"] = result, ["userInfo"] = player.UserInfo()};
                    if (name == "Auth" && player.ClanId >= 0)
                        answer["alliance"] = player.ClanId;
                    return Saved(answer);
                }
                catch (Refused e)
                {
                    return Error(e.Code, e.Message);
                }
            }
        }

        private JsonNode Do(string name, JsonObject args, Player player)
        {
            var typeId = (int?) args["typeId"] ?? 0;
            switch (name)
            {
                case "Auth":
                    return true;
                case "GetBillings":
                    return JsonNode.Parse(File.ReadAllText(Path.Combine(Data, "billings.json")));
                case "ProcessPayment":
                    var billing = JsonNode.Parse(File.ReadAllText(Path.Combine(Data, "billings.json"))).AsArray()
                        .First(b => (string) b["storeId"] == (string) args["storeId"]);
                    Earn(player, 2, (int) billing["multipliedAmount"]);
                    return new JsonObject {["result"] = true, ["rewards"] = new JsonArray(Reward(2, (int) billing["multipliedAmount"]))};
                case "BuyHero":
                    var hero = _lib[typeId];
                    Pay(player, hero["cost"]);
                    player[typeId] = 1;
                    player[(int) hero["level"]] = 1;
                    player[(int) hero["tier"]] = 1;
                    player[(int) hero["skills"][0]] = 1;
                    return true;
                case "UpgradeHeroLevel":
                    return LevelUp(player, (int) _lib[typeId]["level"]);
                case "UpgradeTier":
                    var tier = (int) _lib[typeId]["tier"];
                    if (!LevelUp(player, tier))
                        return false;
                    var skill = (int) _lib[typeId]["skills"][player[tier] - 1];
                    player[skill] = Math.Max(player[skill], 1);
                    return true;
                case "HeroSkillUpgrade":
                    return player[typeId] > 0 && LevelUp(player, typeId);
                case "CollectionUpgrade":
                    if (!LevelUp(player, typeId))
                        throw new Refused(400, "cannot upgrade");
                    return true;
                case "QuestComplete":
                    if (player[typeId] != 3)
                        throw new Refused(400, "quest not ready");
                    player[typeId] = 4;
                    foreach (var reward in _lib[typeId]["rewards"].AsArray())
                        Earn(player, (int) reward["typeId"], (int) reward["max"]);
                    return true;
                case "BuyInLawka":
                    var offer = _lib[typeId];
                    Pay(player, offer["price"]);
                    Earn(player, (int) offer["resultReward"]["typeId"], (int) offer["resultReward"]["amount"]);
                    return true;
                case "BuyFood":
                    var amount = (int) args["amount"];
                    Pay(player, new JsonArray(Reward((int) _settings["foodPrice"]["typeId"], (int) _settings["foodPrice"]["amount"] * amount)));
                    Earn(player, (int) _settings["foodTypeId"], amount);
                    return true;
                case "UnlockStage":
                    Pay(player, _lib[typeId]["unlockCost"]);
                    player[typeId] = 1;
                    return true;
                case "StartMission":
                    return Start(player, typeId, typeId);
                case "StartSlot":
                    if (player.SlotRefill[typeId] > DateTime.UtcNow)
                        throw new Refused(400, "slot not ready");
                    return Start(player, player[typeId], typeId);
                case "AccelerateSlot":
                    Pay(player, _lib[typeId]["accelerateCost"]);
                    player.SlotRefill[typeId] = DateTime.UtcNow;
                    return true;
                case "EndMission":
                    return End(player, (int) args["attemptId"], args["moves"].AsArray().Select(m => (string) m).ToList());
                case "CreateAlliance":
                    var title = (string) args["title"];
                    if (_clans.ContainsKey(title))
                        return -1;
                    Pay(player, _settings["allianceCreateCost"]);
                    player.ClanId = _clans[title] = _clans.Count + 1;
                    return player.ClanId;
                case "ChangeName":
                    player.Name = (string) args["name"];
                    return true;
                case "AttachFacebookAccount":
                    return true;
                default:
                    throw new Refused(404, "no such call: " + name);
            }
        }

        private JsonObject Saved(JsonObject answer)
        {
            if (_record != null)
                File.WriteAllText(_record, JsonSerializer.Serialize(new {players = _players, clans = _clans, nextId = _nextId}, RecordOptions));
            return answer;
        }

        private JsonObject Register()
        {
            var id = (++_nextId).ToString();
            var secret = Guid.NewGuid().ToString("N");
            _players[id] = new Player(JsonNode.Parse(File.ReadAllText(Path.Combine(Data, "newplayer.json"))), secret);
            return new JsonObject {["result"] = new JsonObject {["userId"] = id, ["token"] = secret}};
        }

        /// <summary>
        /// Raises the item's level by one, paying the next level's cost; false when it is at the
        /// top, or a requirement or the cost is not met.
        /// </summary>
        private bool LevelUp(Player player, int typeId)
        {
            var next = _lib[typeId]["levels"].AsArray().FirstOrDefault(l => (int) l["level"] == player[typeId] + 1);
            if (next == null || !Meets(player, next["requirements"]) || !CanPay(player, next["cost"]))
                return false;
            if (next["heroLevel"] != null && !_lib.Values.Any(h => (string) h["kind"] == "hero"
                    && h["skills"].AsArray().Any(s => (int) s == typeId) && player[(int) h["level"]] >= (int) next["heroLevel"]))
                return false;
            Pay(player, next["cost"]);
            player[typeId]++;
            return true;
        }

        private JsonObject Start(Player player, int missionId, int attemptOf)
        {
            Pay(player, _lib[missionId]["cost"]);
            _attempts[++_nextId] = attemptOf;
            var config = JsonNode.Parse(File.ReadAllText(Path.Combine(Data, "missions", missionId + ".json")));
            return new JsonObject {["attemptId"] = _nextId, ["config"] = config};
        }

        /// <summary>
        /// A victory when the last move is "complete": the mission's rewards are paid and it is
        /// marked done; a slot's mission starts the slot's refill either way.
        /// </summary>
        private JsonObject End(Player player, int attemptId, List<string> moves)
        {
            var attemptOf = _attempts[attemptId];
            _attempts.Remove(attemptId);
            var missionId = (string) _lib[attemptOf]["kind"] == "stageSlot" ? player[attemptOf] : attemptOf;
            var mission = _lib[missionId];
            var victory = moves.Count > 0 && moves[moves.Count - 1] == "complete";
            var rewards = new JsonArray();
            if (victory)
            {
                foreach (var reward in mission["rewards"].AsArray())
                {
                    var amount = _random.Next((int) reward["min"], (int) reward["max"] + 1);
                    Earn(player, (int) reward["typeId"], amount);
                    rewards.Add(Reward((int) reward["typeId"], amount));
                }
                if ((int) mission["repeatable"] == 0)
                    player[missionId] = 1;
                foreach (var quest in Quests(player, "complete", "mission").Where(q => (int) q["conditions"][0]["typeId"] is var id && (id == -1 || id == missionId)))
                    AddProgress(player, quest, 1);
            }
            if (attemptOf != missionId)
                player.SlotRefill[attemptOf] = DateTime.UtcNow.AddSeconds((int) _lib[attemptOf]["refillSeconds"]);
            var objectives = new JsonArray(mission["goals"].AsArray().Select(g => new JsonObject
            {
                ["assetKey"] = "mission.goal." + ((string) g["kind"]).ToLowerInvariant(),
                ["progress"] = victory ? (int) g["count"] : 0,
                ["count"] = (int) g["count"]
            }).ToArray());
            return new JsonObject {["victory"] = victory, ["objectives"] = objectives, ["reward"] = rewards};
        }

        private static bool Meets(Player player, JsonNode requirements)
        {
            return requirements == null || requirements.AsArray().All(r => player[(int) r["typeId"]] >= (int) r["min"]);
        }

        private static bool CanPay(Player player, JsonNode cost)
        {
            return cost == null || cost.AsArray().All(c => player[(int) c["typeId"]] >= (int) c["amount"]);
        }

        private void Pay(Player player, JsonNode cost)
        {
            if (!CanPay(player, cost))
                throw new Refused(402, "not enough resources");
            foreach (var c in cost?.AsArray() ?? new JsonArray())
            {
                player[(int) c["typeId"]] -= (int) c["amount"];
                foreach (var quest in Quests(player, "spend").Where(q => (int) q["conditions"][0]["typeId"] == (int) c["typeId"]))
                    AddProgress(player, quest, (int) c["amount"]);
            }
        }

        private void Earn(Player player, int typeId, int amount)
        {
            player[typeId] += amount;
            foreach (var quest in Quests(player, "earn").Where(q => (int) q["conditions"][0]["typeId"] == typeId))
                AddProgress(player, quest, amount);
        }

        /// <summary>
        /// The player's open quests (new or in progress) of a condition kind and type.
        /// </summary>
        private IEnumerable<JsonNode> Quests(Player player, string kind, string type = null)
        {
            return _lib.Values.Where(q => (string) q["kind"] == "quest" && (player[(int) q["typeId"]] == 1 || player[(int) q["typeId"]] == 2)
                && (string) q["conditions"][0]["kind"] == kind && (type == null || (string) q["conditions"][0]["type"] == type)).ToList();
        }

        private static void AddProgress(Player player, JsonNode quest, int amount)
        {
            var id = (int) quest["typeId"];
            player.QuestProgress[id] = player.QuestProgress.GetValueOrDefault(id) + amount;
        }

        /// <summary>
        /// Quests on a level take the level as their progress; a quest whose progress reaches its
        /// required amount is ready to claim, one with some progress is in progress.
        /// </summary>
        private void QuestProgress(Player player)
        {
            foreach (var quest in Quests(player, "complete"))
            {
                var condition = quest["conditions"][0];
                var target = (int) condition["typeId"];
                var progress = (string) condition["type"] switch
                {
                    "collectionLevel" => player[target],
                    "level" => player[6],
                    "skillUpgrade" => player[target],
                    "heroTierUpgrade" => player[(int) _lib[target]["tier"]],
                    "heroLevel" => _lib.Values.Where(h => (string) h["kind"] == "hero" && (target == -1 || (int) h["typeId"] == target))
                        .Max(h => player[(int) h["level"]]),
                    _ => player.QuestProgress.GetValueOrDefault((int) quest["typeId"])
                };
                player.QuestProgress[(int) quest["typeId"]] = progress;
            }
            foreach (var quest in Quests(player, "spend").Concat(Quests(player, "earn")).Concat(Quests(player, "complete")))
            {
                var id = (int) quest["typeId"];
                var progress = player.QuestProgress.GetValueOrDefault(id);
                player[id] = progress >= (int) quest["requiredAmount"] ? 3 : progress > 0 ? 2 : 1;
            }
        }

        private static JsonObject Reward(int typeId, int amount)
        {
            return new JsonObject {["typeId"] = typeId, ["amount"] = amount};
        }

        private static JsonObject Error(int code, string message)
        {
            return new JsonObject {["error"] = new JsonObject {["code"] = code, ["message"] = message}};
        }
    }
}
