using System;

namespace utils.lang
{
    public static class TimeFormat
    {
        /// <summary>
        /// A countdown as m:ss, or h:mm:ss from an hour up: 75 gives 1:15, 3725 gives 1:02:05.
        /// </summary>
        public static string Format(double seconds)
        {
            var time = TimeSpan.FromSeconds(Math.Floor(seconds));
            return time.ToString(time.TotalHours >= 1 ? @"h\:mm\:ss" : @"m\:ss");
        }
    }
}
