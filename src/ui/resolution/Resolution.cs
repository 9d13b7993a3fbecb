/*
 * Picks a screen size class from Screen.width once, at construction, and caches it with the width
 * and height, so later screen changes are not seen.
 */
using UnityEngine;

namespace ui.resolution
{
    public class Resolution
    {
        private readonly ResolutionList _actualResolution;

        public Resolution()
        {
            _actualResolution = DetermineResolution();
            ScreenWidth = Screen.width;
            ScreenHeight = Screen.height;
        }

        public int ScreenWidth { get; private set; }
        public int ScreenHeight { get; private set; }

        private ResolutionList DetermineResolution()
        {
            // Widths below 1080 are Hd, 1080 to 1339 are Xhd, and 1340 and up are Xxhd; for
            // example, 1200 gives Xhd.
            return Screen.width < 1080
                ? ResolutionList.Hd
                : Screen.width < 1340 ? ResolutionList.Xhd : ResolutionList.Xxhd;
        }

        public ResolutionList CurrentResolution()
        {
            return _actualResolution;
        }
    }
}
