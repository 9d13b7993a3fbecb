/*
 * Swaps the header pane for one of three contexts: the default screen, a mission preview built
 * from its goals, or the core game built from mission entries. Each call replaces the pane shown
 * before it.
 */
using System.Collections.Generic;
using coregame.engine.mission;
using library.item.libraryItem.missionGoals;
using ui.layout;
using ui.x;
using ui.x.raw;

namespace ui.managers {
    public static class MHeader {
        static XObj _current;
        
        /// <summary>
        /// Destroying the previous pane before adding the new one keeps at most one header made by
        /// these methods on screen. Assigning null still destroys the old pane and then hands null
        /// to UiRoot.Add.
        /// </summary>
        static XObj Current {
            set {
                if (_current != null) {
                    _current.Destroy();
                }
                _current = value;
                UiRoot.Add(value);
            }
        }
        public static void Default() {
            Current = HeaderUi.Default();
        }

        public static void MissionPreview(List<MissionGoal> goals) {
            Current = HeaderUi.MissionPreview(goals);
        }

        public static void Coregame(List<MissionEntry> entries) {
            Current = HeaderUi.CoregameHeader(entries);
        }
    }
}
