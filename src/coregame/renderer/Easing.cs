using System;

namespace coregame.renderer
{
    /// <summary>
    ///  Represents transition function
    /// </summary>
    public class Easing
    {
        private readonly Func<double, double> _mapper;

        private Easing(Func<double, double> mapper)
        {
            _mapper = mapper;
        }

        /// <summary>
        /// Given normalized time as x coordinate, map it to y coordinate (normalized value)
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public double Map(double input)
        {
            return _mapper(input);
        }

        public static readonly Easing Linear = new Easing(val => val);

        /// <summary>
        /// Folds time into a triangle wave: 0 at 0, 0.25 at 0.25, back to 0 at 0.5, 0.25 at 0.75, 0
        /// at 1, so a rejected move wobbles and ends where it started.
        /// </summary>
        public static readonly Easing InvalidMove = new Easing(val =>
        {
            val = val > 0.5 ? 1.0 - val : val;
            return val > 0.25 ? 0.5 - val : val;
        });

        public static readonly Easing Squared = new Easing(val => val * val);

        /// <summary>
        /// Reaches 0.5 near the middle and about 0 at both ends, so the value returns to its start
        /// instead of settling on the target.
        /// </summary>
        public static readonly Easing Sine = new Easing(val => 0.5 * Math.Sin(val * 3.14));
    }
}
