using System;
using library.tutorialItem.tutorialItemActions.tutorialItemActions.metagame;
using utils.SimpleJSON;

namespace library.tutorialItem.tutorialItemActions.tutorialItemActions
{
    /// <summary>
    /// Press the button tagged Tag ("map", "stage_4", "mission_icon_7", "collection_29", "team",
    /// "quests"...); an empty Tag is a dialogue alone, done by a tap. TutorDialogueVPos puts the
    /// dialogue above or below the button; None lets the button's place decide.
    /// {"kind": "metagame", "tag": "map", "textKey": "tutor.2.2", "npcAssetKey": "...", "vPos": "top"}
    /// </summary>
    public class TutorialItemActionsMetagame : TutorialItemActions
    {
        public readonly string Tag;
        public readonly TutorDialogueVPos TutorDialogueVPos;

        public TutorialItemActionsMetagame(JSONNode node) : base(node)
        {
            Tag = node["tag"].Value;
            TutorDialogueVPos = node["vPos"] == null
                ? TutorDialogueVPos.None
                : (TutorDialogueVPos) Enum.Parse(typeof(TutorDialogueVPos), node["vPos"].Value, true);
        }
    }
}
