/*
 * Keeps one footer pane on screen. Each public method builds the pane for one context (navigation,
 * core game or mission preview) and assigns it to Current, whose setter destroys the previous pane
 * and adds the new one to UiRoot.
 */
using coregame;
using ui.layout;
using ui.layout.core;
using ui.x;
using ui.x.raw;

namespace ui.managers {
    public static class MFooter {
        static XObj _current;
        
        /// <summary>
        /// Write-only setter, so callers can only replace the footer. The old pane is destroyed
        /// before the new one is stored and added.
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

        public static void Navigation(NavigationKind kind) {
            Current = NavigationUi.NavPanel(kind);
        }

        public static void CoregameFooter(CoreFooter footer, ICoreEngine engine) {
            Current = footer.GetPane(engine);
        }

        public static void MissionPreview() {
            Current = MissionPreviewFooter.GetPane();
        }
    }
}
