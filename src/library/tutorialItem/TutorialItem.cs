using System;
using System.Collections.Generic;
using System.Linq;
using library.tutorialItem.tutorialItemActions;
using utils.SimpleJSON;

namespace library.tutorialItem
{
    /// <summary>
    /// A tutorial scenario: when the mission MissionId starts, is won or is lost (Trigger), its
    /// Steps run in order. {"id": 2, "trigger": "complete", "missionId": 5, "steps": [...]}
    /// </summary>
    public class TutorialItem
    {
        public readonly int Id;
        public readonly TutorialTrigger Trigger;
        public readonly int MissionId;
        public readonly List<TutorialItemActions> Steps;

        public TutorialItem(JSONNode node)
        {
            Id = node["id"].AsInt;
            Trigger = (TutorialTrigger) Enum.Parse(typeof(TutorialTrigger), node["trigger"].Value, true);
            MissionId = node["missionId"].AsInt;
            Steps = node["steps"].Children.Select(TutorialItemActions.Of).ToList();
        }
    }

    public enum TutorialTrigger
    {
        Start,
        Complete,
        Lose
    }
}
