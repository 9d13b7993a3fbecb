using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    /// <summary>
    /// A battle step, shown when the player's move number Turn is reached (0 before the first
    /// move). Action names it: "dialogue" (the npc says TextKey, on the left when Left), "swipe"
    /// (the move hint), "completeArrow" (the arrow at the complete button).
    /// {"kind": "coregame", "action": "dialogue", "turn": 0, "textKey": "tutor.1.1", "npcAssetKey": "...", "left": true}
    /// </summary>
    public class TutorialItemActionsCoregame : TutorialItemActions
    {
        public readonly string Action;
        public readonly int Turn;
        public readonly bool Left;

        public TutorialItemActionsCoregame(JSONNode node) : base(node)
        {
            Action = node["action"].Value;
            Turn = node["turn"].AsInt;
            Left = node["left"].AsBool;
        }
    }
}
