/*
 * Sends each game action to the server and turns the JSON reply into typed results. Most public
 * methods build a JSONObject of arguments plus a lambda that maps the reply. Call keeps only the
 * reply's result field, and Send adds the stored credentials and the version. Both end in the
 * Request coroutine, which joins the configured URL with the path, waits, and sorts the reply into
 * an RpcError or a parsed answer. Indexer alone skips Send, and Auth alone skips Call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using api;
using api.R;
using library.root;
using state;
using system.init;
using system.storage;
using ui.scene;
using UnityEngine;
using UnityEngine.Purchasing;
using utils.lang;
using utils.SimpleJSON;

namespace system
{
    /// <summary>
    /// The game server's calls. Indexer is a GET of serverUrl/indexer; each RPC is a POST of the
    /// call's arguments, with the player's id and secret, to serverUrl/rpc/&lt;Name&gt; (serverUrl
    /// from Resources/settings.json). Both carry the client's version. The answer
    /// carries the call's result and, when the player changed, the new userInfo, which is applied
    /// before the success callback runs; a refusal ("error") or a failed request goes to the error
    /// callback. A spinner passed to a call is shown when the request is sent.
    /// </summary>
    public static class R
    {
        /// <summary>
        /// One purchasable entry of the GetBillings result; each field is read from the camel-case
        /// key of the same name, e.g. MultipliedAmount from multipliedAmount.
        /// </summary>
        public class ServerBilling
        {
            public int Id;
            public string StoreId;
            public double Price;
            public bool Show;
            public int MultipliedAmount;
        }

        public class IndexerResponse
        {
            public string IndexerUrl;
            public string RelativeUrl;
        }

        public class RegistrationResponse
        {
            public string UserId;
            public string Token;
        }

        public class BillingsResponse
        {
            public List<ServerBilling> ServerBillings;
        }

        /// <summary>
        /// Rewards holds the result's rewards list, each typeId and amount pair wrapped in a
        /// CostItem.
        /// </summary>
        public class PaymentResponse
        {
            public bool Result;
            public List<CostItem> Rewards;
        }

        /// <summary>
        /// Config stays the raw JSON node of the result's config key, for the caller to read.
        /// </summary>
        public class MissionResponse
        {
            public int AttemptId;
            public JSONNode Config;
        }

        /// <summary>
        /// Reward keeps plain typeId and amount pairs, unlike PaymentResponse, which wraps them in
        /// CostItem.
        /// </summary>
        public class EndMissionResponse
        {
            public bool Victory;
            public List<Objective> Objectives;
            public List<Pair<int, int>> Reward;
        }

        public static void Indexer(Action<IndexerResponse> ok, Action<RpcError> err)
        {
            // A GET has no body, so the version goes in the query string; with null args Request
            // sends a GET, and no userId or secret goes with it.
            Global.Instance.StartCoroutine(Request("/indexer?version=" + Application.version, null, r => ok(new IndexerResponse
            {
                IndexerUrl = r["indexerUrl"].Value,
                RelativeUrl = r["relativeUrl"].Value
            }), err));
        }

        public static void Registration(Action<RegistrationResponse> ok, Action<RpcError> err)
        {
            // Goes through Call like any other RPC, so whatever userId and secret LocalStorage
            // holds at that moment are sent with it.
            Call("Registration", new JSONObject(), r => ok(new RegistrationResponse
            {
                UserId = r["userId"].Value,
                Token = r["token"].Value
            }), err);
        }

        /// <summary>
        /// Answers the whole reply: userInfo and, for a clan member, alliance.
        /// </summary>
        public static void Auth(Action<JSONNode> ok, Action<RpcError> err)
        {
            // Uses Send rather than Call, so ok gets the whole answer and not just its result
            // field.
            Send("Auth", new JSONObject(), ok, err, null);
        }

        public static void GetBillings(Action<BillingsResponse> ok, Action<RpcError> err)
        {
            // The result is a JSON array; each element becomes one ServerBilling in array order,
            // and an empty array gives an empty list.
            Call("GetBillings", new JSONObject(), r => ok(new BillingsResponse
            {
                ServerBillings = r.Children.Select(b => new ServerBilling
                {
                    Id = b["id"].AsInt,
                    StoreId = b["storeId"].Value,
                    Price = b["price"].AsDouble,
                    Show = b["show"].AsBool,
                    MultipliedAmount = b["multipliedAmount"].AsInt
                }).ToList()
            }), err);
        }

        public static void ProcessPayment(Product product, Action<PaymentResponse> ok, Action<RpcError> err)
        {
            var args = new JSONObject();
            // The product id, transaction id and receipt come from the Unity IAP Product handed
            // over by the purchase.
            args["storeId"] = product.definition.id;
            args["transactionId"] = product.transactionID;
            args["receipt"] = product.receipt;
            Call("ProcessPayment", args, r => ok(new PaymentResponse
            {
                Result = r["result"].AsBool,
                Rewards = Rewards(r["rewards"]).Select(p => new CostItem(p.First, p.Second)).ToList()
            }), err);
        }

        public static void BuyHero(int heroTypeId, Action<JSONNode> ok, Action<RpcError> err)
        {
            // TypeId builds a fresh object holding only typeId, and Send then adds the credentials
            // to it.
            Call("BuyHero", TypeId(heroTypeId), ok, err);
        }

        public static void UpgradeHeroLevel(int heroTypeId, Action<bool> ok, Action<RpcError> err)
        {
            // Only the result read as a bool is passed on; any updated player data has already
            // reached GameState by then.
            Call("UpgradeHeroLevel", TypeId(heroTypeId), r => ok(r.AsBool), err);
        }

        public static void UpgradeTier(int heroTypeId, Action<bool> ok, Action<RpcError> err)
        {
            Call("UpgradeTier", TypeId(heroTypeId), r => ok(r.AsBool), err);
        }

        public static void HeroSkillUpgrade(int skillTypeId, Action<bool> ok, Action<RpcError> err)
        {
            Call("HeroSkillUpgrade", TypeId(skillTypeId), r => ok(r.AsBool), err);
        }

        public static void QuestComplete(int questTypeId, Action<JSONNode> ok, Action<RpcError> err)
        {
            Call("QuestComplete", TypeId(questTypeId), ok, err);
        }

        public static void CollectionUpgrade(int collectionTypeId, Action<JSONNode> ok, Action<RpcError> err)
        {
            Call("CollectionUpgrade", TypeId(collectionTypeId), ok, err);
        }

        public static void BuyInLawka(int shopItemTypeId, Action<JSONNode> ok, Action<RpcError> err)
        {
            Call("BuyInLawka", TypeId(shopItemTypeId), ok, err);
        }

        public static void BuyFood(int amount, Action<JSONNode> ok, Action<RpcError> err)
        {
            var args = new JSONObject();
            args["amount"] = amount;
            Call("BuyFood", args, ok, err);
        }

        public static void StartMission(int missionId, Action<MissionResponse> ok, Action<RpcError> err, Action spinner)
        {
            // Mission turns the result's attemptId and config into a MissionResponse, the same
            // shape StartSlot gets.
            Call("StartMission", TypeId(missionId), r => ok(Mission(r)), err, spinner);
        }

        public static void UnlockStage(int stageId, Action<JSONNode> ok, Action<RpcError> err, Action spinner)
        {
            Call("UnlockStage", TypeId(stageId), ok, err, spinner);
        }

        public static void StartSlot(int slotId, Action<MissionResponse> ok, Action<RpcError> err, Action spinner)
        {
            Call("StartSlot", TypeId(slotId), r => ok(Mission(r)), err, spinner);
        }

        public static void AccelerateSlot(int slotTypeId, int seconds, Action<JSONNode> ok, Action<RpcError> err, Action spinner)
        {
            // TypeId makes a new object on each call, so adding seconds here touches no other
            // request.
            var args = TypeId(slotTypeId);
            args["seconds"] = seconds;
            Call("AccelerateSlot", args, ok, err, spinner);
        }

        public static void EndMission(int attemptId, List<string> moves, Action<EndMissionResponse> ok, Action<RpcError> err)
        {
            var args = new JSONObject();
            args["attemptId"] = attemptId;
            var list = new JSONArray();
            // moves must not be null; each move is appended in list order.
            moves.ForEach(m => list.Add(m));
            args["moves"] = list;
            // Objectives are built from assetKey, progress and count; reward goes through Rewards
            // as typeId and amount pairs.
            Call("EndMission", args, r => ok(new EndMissionResponse
            {
                Victory = r["victory"].AsBool,
                Objectives = r["objectives"].Children.Select(o => new Objective
                {
                    AssetKey = o["assetKey"].Value,
                    Progress = o["progress"].AsInt,
                    Count = o["count"].AsInt
                }).ToList(),
                Reward = Rewards(r["reward"])
            }), err);
        }

        /// <summary>
        /// Answers the new clan's id, or -1 when the name is taken.
        /// </summary>
        public static void CreateAlliance(string title, string description, bool open, int requirementLevel, string flag,
            Action<int> ok, Action<RpcError> err)
        {
            var args = new JSONObject();
            args["title"] = title;
            args["description"] = description;
            args["open"] = open;
            args["requirementLevel"] = requirementLevel;
            args["flag"] = flag;
            Call("CreateAlliance", args, r => ok(r.AsInt), err);
        }

        public static void ChangeName(string name, Action<JSONNode> ok, Action<RpcError> err)
        {
            var args = new JSONObject();
            args["name"] = name;
            Call("ChangeName", args, ok, err);
        }

        public static void AttachFacebookAccount(string fbAccessToken, Action<JSONNode> ok, Action<RpcError> err)
        {
            var args = new JSONObject();
            args["token"] = fbAccessToken;
            Call("AttachFacebookAccount", args, ok, err);
        }

        /// <summary>
        /// Returns a new instance each time because Send writes the credentials into the object it
        /// gets.
        /// </summary>
        private static JSONObject TypeId(int typeId)
        {
            var args = new JSONObject();
            args["typeId"] = typeId;
            return args;
        }

        private static MissionResponse Mission(JSONNode result)
        {
            return new MissionResponse {AttemptId = result["attemptId"].AsInt, Config = result["config"]};
        }

        /// <summary>
        /// Reads a JSON array of typeId and amount objects into pairs, in order; e.g. one element
        /// with typeId 3 and amount 50 gives the single pair (3, 50).
        /// </summary>
        private static List<Pair<int, int>> Rewards(JSONNode rewards)
        {
            return rewards.Children.Select(r => new Pair<int, int>(r["typeId"].AsInt, r["amount"].AsInt)).ToList();
        }

        /// <summary>
        /// Hands on the answer's result.
        /// </summary>
        private static void Call(string name, JSONObject args, Action<JSONNode> ok, Action<RpcError> err, Action spinner = null)
        {
            Send(name, args, answer => ok(answer["result"]), err, spinner);
        }

        private static void Send(string name, JSONObject args, Action<JSONNode> ok, Action<RpcError> err, Action spinner)
        {
            // The spinner runs synchronously before the coroutine starts, so it is up before any
            // reply can arrive.
            spinner?.Invoke();
            // These keys are written into the caller's args object and overwrite any argument of
            // the same name.
            args["userId"] = LocalStorage.UserId;
            args["secret"] = LocalStorage.Secret;
            args["version"] = Application.version;
            // Send returns at once; the callbacks fire later from the coroutine on
            // Global.Instance.
            Global.Instance.StartCoroutine(Request("/rpc/" + name, args, ok, err));
        }

        /// <summary>
        /// A GET of the path, or a POST of args when there are some.
        /// </summary>
        private static IEnumerator Request(string path, JSONObject args, Action<JSONNode> ok, Action<RpcError> err)
        {
            // path already starts with a slash, e.g. /rpc/BuyFood is appended to serverUrl as it
            // is.
            var url = ServerUrl() + path;
            var www = args == null ? new WWW(url) : new WWW(url, Encoding.UTF8.GetBytes(args.ToString()));
            // Yielding the WWW suspends the coroutine until the transfer finishes or fails.
            yield return www;

            JSONNode answer = null;
            // A transport failure and an unparsable body both get the Network code, so the code
            // alone does not tell them apart.
            var error = www.error == null ? null : new RpcError(RpcError.Network, www.error);
            if (error == null)
            {
                try
                {
                    answer = JSON.Parse(www.text);
                }
                catch (Exception e)
                {
                    error = new RpcError(RpcError.Network, e.Message);
                }
            }
            // Checked only when nothing has failed yet, so a server refusal carries the server's
            // own code and message.
            if (error == null && answer["error"] != null)
                error = new RpcError(answer["error"]["code"].AsInt, answer["error"]["message"].Value);

            if (error != null)
            {
                Debug.Log("R " + path + " failed: " + error.Code + " " + error.Message);
                // The server's word that this client is too old stops start-up with the update window.
                if (error.Code == RpcError.UpdateRequired)
                    GameInit.Instance?.Error(GameInit.ErrorStateType.UpdateRequired);
                // err runs after the update check, and yield break makes sure ok never runs for a
                // failed call.
                err(error);
                yield break;
            }

            // Only a reply that carries userInfo touches GameState; any other reply leaves it as
            // it was.
            if (answer["userInfo"] != null)
                GameState.UpdateState(answer["userInfo"]);
            ok(answer);
        }

        private static string ServerUrl()
        {
            // Loads and parses Resources/settings on every request, so no URL is cached between
            // calls.
            return JSON.Parse(Resources.Load<TextAsset>("settings").text)["serverUrl"].Value;
        }
    }
}
