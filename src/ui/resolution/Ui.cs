using UnityEngine;

namespace ui.resolution
{
    public class Ui
    {
        private static Resolution _resolution;

        /// <summary>
        /// The Resolution is created lazily on first access and then kept for the rest of the run.
        /// </summary>
        public static Resolution Resolution => _resolution ?? (_resolution = new Resolution());

        public static double ScreenWidth => Screen.width / Scale;

        public static double ScreenHeight => Screen.height / Scale;

        /// <summary>
        /// Hd maps to 1, Xhd to 1.5 and Xxhd to 2, so the usual screens are 720 units wide. Example: a
        /// width of 1200 is Xhd, so ScreenWidth is 800.
        /// </summary>
        public static double Scale =>Resolution.CurrentResolution() == ResolutionList.Hd ? 1d : (Resolution.CurrentResolution() == ResolutionList.Xhd ? 1.5d : 2d);

        /// <summary>
        /// This is evaluated once, when the type initialises, which also forces Resolution to be
        /// created at that point.
        /// </summary>
        public static double _scale = Scale;
    }
}
