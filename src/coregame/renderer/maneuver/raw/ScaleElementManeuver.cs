/*
 * Scales an element evenly between two given scales over a duration, with an easing. Unlike the
 * fade and the moves, both end values are fixed when the maneuver is built.
 */
using ui.x.raw;

namespace coregame.renderer.maneuver.raw
{
    public class ScaleElementManeuver : Maneuver
    {
        private readonly double _duration;
        private readonly Easing _easing;
        private readonly XObj _element;
        private readonly double _to;
        private double _from;
        

        public ScaleElementManeuver(XObj element, double fromScale, double toScale, double duration = -1, Easing easing = null)
        {
            _element = element;
            _duration = duration;
            _from = fromScale;
            _to = toScale;
            _easing = easing ?? Easing.Linear;
        }

        protected override void Init()
        {
            // On activation the scale is set to the eased start, Map(0), so the element jumps to
            // its start scale before the first Execute.
            _element.ScaleX = _from + (_to - _from) * _easing.Map(0);
            _element.ScaleY = _from + (_to - _from) * _easing.Map(0);
        }

        protected override bool Execute()
        {
            double ratio;
            bool end;
            if (_duration <= 0)
            {
                // A zero or negative duration sets the final scale on the first tick.
                ratio = 1.0;
                end = true;
            }
            else
            {
                ratio = ElapsedTime / _duration;
                end = ratio >= 1.0;
            }

            if (ratio > 1) ratio = 1;
            
            // With Sine easing, 1.0 → 2.0 gives a scale of about 1.5 at half time and about 1.0 at
            // the end, because 0.5·sin(3.14) is about 0.
            _element.ScaleX = _from + (_to - _from) * _easing.Map(ratio);
            _element.ScaleY = _from + (_to - _from) * _easing.Map(ratio);

            return end;
        }
    }
}
