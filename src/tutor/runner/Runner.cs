using System;
using library.tutorialItem;
using library.tutorialItem.tutorialItemActions.tutorialItemActions;
using tutor.tag;
using ui.layout.windows.overlay;
using ui.managers;

namespace tutor.runner
{
    /// <summary>
    /// Plays a scenario's steps one after another over a shade: each step waits until the button
    /// it points at is on screen, then TutorAction shows it, and Ready goes on to the next step.
    /// At the end the shade goes and the scenario is marked as played.
    /// </summary>
    public static class Runner
    {
        private static TutorialItem _item;
        private static int _step;

        public static void Start(TutorialItem item)
        {
            if (_item == item)
            {
                return;
            }
            _item = item;
            _step = -1;
            MOverlay.Shade();
            Ready();
        }

        public static void Ready()
        {
            _step++;
            if (_step == _item.Steps.Count)
            {
                MOverlay.Unshade();
                TutorItemManager.MarkCompleted(_item);
                _item = null;
                return;
            }

            var action = (TutorialItemActionsMetagame) _item.Steps[_step];
            Action wait = null;
            wait = () =>
            {
                if (action.Tag.Length > 0 && TagStorage.Find(action.Tag) == null)
                {
                    return;
                }
                ui.scene.Ticker.OnTick -= wait;
                new TutorAction(action).Execute();
            };
            ui.scene.Ticker.OnTick += wait;
        }
    }
}
