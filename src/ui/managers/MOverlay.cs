/*
 * Shows and removes a shade overlay and a spinner. Shade and Spinner each create and show a new
 * instance, and the matching Unshade and Unspinner destroy the one stored last. The spinner is
 * stopped before it is destroyed, and its "spinner" tag in TagStorage is created and removed
 * alongside it.
 */
using coregame;
using tutor.tag;
using ui.layout.windows.overlay;
using ui.x;
using ui.x.raw;

namespace ui.managers {
    public static class MOverlay {
        static Overlay _current;
        static Overlay _shade;
        static Spinner _spinner;
        public static void Shade() {
            _shade = new Overlay();
            _shade.Show();
        }
        /// <summary>
        /// Must follow Shade, which is what sets _shade.
        /// </summary>
        public static void Unshade() {
            _shade.Destroy();
        }


        public static void Spinner() {
            _spinner = new Spinner();
            _spinner.Show();
            TagStorage.Create(null, "spinner");
        }

        public static void Unspinner() {
            _spinner.Stop();
            _spinner.Destroy();
            TagStorage.Destroy("spinner");
        }
    }
}
