/*
 * Moves an element from its position at activation to a target position over a duration, with an
 * easing.
 */
using ui.x.raw;
using UnityEngine;

namespace coregame.renderer.maneuver.raw
{
    public class MoveElementManeuver : Maneuver
    {
        private readonly double _duration;
        private readonly Easing _easing;
        private readonly XObj _element;
        private readonly Vector2 _to;
        private Vector2 _from;
        

        public MoveElementManeuver(XObj element, double x1, double y1, double duration = -1, Easing easing = null)
        {
            _element = element;
            _duration = duration;
            _to = new Vector2((float) x1, (float) y1);
            _easing = easing ?? Easing.Linear;
        }

        protected override void Init()
        {
            // The positions are stored as float Vector2 values so that Vector2.Lerp can be used,
            // which loses double precision.
            _from = new Vector2((float) _element.X, (float) _element.Y);
        }

        protected override bool Execute()
        {
            double ratio;
            bool end;
            if (_duration <= 0)
            {
                // A zero or negative duration, which is the constructor's default, places the
                // element on the first tick.
                ratio = 1.0;
                end = true;
            }
            else
            {
                ratio = ElapsedTime / _duration;
                end = ratio >= 1.0;
            }

            // The ratio is capped at 1 so the last frame lands exactly on the target.
            if (ratio > 1) ratio = 1;
            
            // With Squared easing, going from (0, 0) to (100, 0) with half the duration elapsed
            // maps 0.5 to 0.25, which gives x = 25.
            MoveTo(Vector2.Lerp(_from, _to, (float)_easing.Map(ratio)));
            return end;
        }

        private void MoveTo(Vector2 target)
        {
            _element.X = target.x;
            _element.Y = target.y;
        }
    }
}
