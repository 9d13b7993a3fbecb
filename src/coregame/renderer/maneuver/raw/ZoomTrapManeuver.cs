/*
 * Grows an element's scale from 0 at three times the elapsed time, and finishes once the scale
 * passes 1, after about a third of a time unit. The last frame can leave the scale slightly above
 * 1.
 */
using ui.x.raw;

namespace coregame.renderer.maneuver.raw
{
    public class ZoomTrapManeuver : Maneuver
    {
        private readonly XObj _trap;

        public ZoomTrapManeuver(XObj trap)
        {
            _trap = trap;
        }

        protected override bool Execute()
        {
            var t = ElapsedTime * 3;
            var end = t > 1;
            _trap.ScaleX = t;
            _trap.ScaleY = t;

            return end;
        }
    }
}
