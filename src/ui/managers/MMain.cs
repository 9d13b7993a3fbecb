/*
 * Keeps one main-screen pane in place. Each method builds or receives a pane and assigns Current,
 * whose setter destroys the previous pane and adds the new one to UiRoot. Village, StageMap and
 * RegionMap also record whether the village is showing, which InVillage reports, and LastRegion
 * picks between the two maps using LastStageId.
 */
using ui.layout;
using ui.layout.windows;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using utils.Disposable;

namespace ui.managers {
    public static class MMain {
        /// <summary>
        /// Zero means no stage is remembered, and LastRegion then falls back to the stage map.
        /// </summary>
        public static int LastStageId;
        static XObj _current;
        
        static XObj Current {
            set {
                if (_current != null) {
                    _current.Destroy();
                }
                _current = value;
                UiRoot.Add(value);
            }
        }

        /// <summary>
        /// Starts true, so InVillage reports true before any pane is set. Coregame and Preloader
        /// leave it unchanged.
        /// </summary>
        static bool _inVillage = true;
        public static void Village() {
            Current = VillageUi.VillagePane();
            _inVillage = true;
        }

        public static void StageMap() {
            Current = MapUi.Stage();
            _inVillage = false;
        }

        public static void RegionMap(int stageId) {
            Current = MapUi.Region(stageId);
            _inVillage = false;
        }

        /// <summary>
        /// For example, LastStageId 5 opens RegionMap(5), while 0 opens StageMap.
        /// </summary>
        public static void LastRegion() {
            if (LastStageId != 0) {
                RegionMap(LastStageId);
                return;
            }
            StageMap();
        }

        public static void Coregame(XObj pane) {
            Current = pane;
        }

        public static void Preloader(Prop<double> progress, Prop<system.localization.L> message) {
            Current = ui.layout.windows.Preloader.Pane(progress, message);
        }

        public static bool InVillage => _inVillage;
    }
}
