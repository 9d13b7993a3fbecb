using System;
using library.tutorialItem;
using library.tutorialItem.tutorialItemActions.tutorialItemActions;
using tutor.tag;
using ui.layout.windows.overlay;
using ui.managers;

namespace tutor.runner
{
    /// <summary>
    /// Plays a scenario's steps one after another: each step waits until the button it points at
    /// is on screen, then TutorAction shows it over a shade, and Ready lifts the shade and goes on
    /// to the next step. At the end the scenario is marked as played.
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
            Ready();
        }

        public static void Ready()
        {
            if (_step >= 0)
            {
                MOverlay.Unshade();
            }
            _step++;
            if (_step == _item.Steps.Count)
            {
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
                MOverlay.Shade();
                new TutorAction(action).Execute();
            };
            ui.scene.Ticker.OnTick += wait;
        }
    }
}
