using System;
using library.tutorialItem.tutorialItemActions.tutorialItemActions;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions
{
    /// <summary>
    /// One step of a tutorial, by "kind": "metagame" (a button to press on the screens) or
    /// "coregame" (something the battle shows). TextKey is the string-table key of what the npc
    /// (NpcAssetKey, a sprite) says; both are "" when the step has no dialogue.
    /// </summary>
    public abstract class TutorialItemActions
    {
        public readonly string TextKey;
        public readonly string NpcAssetKey;

        protected TutorialItemActions(JSONNode node)
        {
            TextKey = node["textKey"].Value;
            NpcAssetKey = node["npcAssetKey"].Value;
        }

        public static TutorialItemActions Of(JSONNode node)
        {
            switch (node["kind"].Value)
            {
                case "metagame":
                    return new TutorialItemActionsMetagame(node);
                case "coregame":
                    return new TutorialItemActionsCoregame(node);
                default:
                    throw new ArgumentException("Unknown tutorial step kind '" + node["kind"].Value + "'");
            }
        }
    }
}
