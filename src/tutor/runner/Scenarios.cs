using library.tutorialItem;
using state;

namespace tutor.runner
{
    /// <summary>
    /// Starts the tutorial scenario that a mission's end triggers, unless it was played already.
    /// </summary>
    public static class Scenarios
    {
        public static void CompleteMission(int missionId)
        {
            Play(TutorialTrigger.Complete, missionId);
        }

        public static void LoseMission(int missionId)
        {
            Play(TutorialTrigger.Lose, missionId);
        }

        private static void Play(TutorialTrigger trigger, int missionId)
        {
            var item = GameState.TutorialItems.Find(i => i.Trigger == trigger && i.MissionId == missionId);
            if (item != null && !TutorItemManager.IsCompleted(item))
            {
                Runner.Start(item);
            }
        }
    }
}
