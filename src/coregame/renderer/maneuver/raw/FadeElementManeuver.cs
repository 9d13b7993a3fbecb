/*
 * Animates an element's opacity from its value at activation toward a target, over a duration and
 * with an easing.
 */
using ui.x.raw;

namespace coregame.renderer.maneuver.raw
{
    public class FadeElementManeuver : Maneuver
    {
        private readonly double _duration;
        private readonly Easing _easing;
        private readonly XObj _element;
        private readonly double _to;
        private double _from;

        public FadeElementManeuver(XObj element, double toOpacity, double duration = -1, Easing easing = null)
        {
            _element = element;
            _duration = duration;
            _to = toOpacity;
            _easing = easing ?? Easing.Linear;
        }

        protected override void Init()
        {
            // The start is read at activation, so a fade that runs after another fade continues
            // from wherever the first one ended.
            _from = _element.Opacity;
        }

        protected override bool Execute()
        {
            double ratio;
            bool end;
            // A zero or negative duration, which is the constructor's default, jumps straight to
            // the target on the first tick.
            if (_duration <= 0)
            {
                ratio = 1.0;
                end = true;
            }
            else
            {
                ratio = ElapsedTime / _duration;
                end = ratio >= 1.0;
            }

            // On the last frame the elapsed time can run past the duration, so the ratio is capped
            // to stop easing values beyond 1.
            if (ratio > 1) ratio = 1;

            // With linear easing, fading 0 → 1 over 0.5 with 0.25 elapsed gives ratio 0.5 and
            // opacity 0.5.
            _element.Opacity = _from + (_to - _from) * _easing.Map(ratio);
            return end;
        }
    }
}
