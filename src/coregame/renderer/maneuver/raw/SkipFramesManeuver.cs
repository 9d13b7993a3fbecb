/*
 * Finishes after a set number of ticks. The activation tick counts as one, so a count of 0
 * finishes at once and a count of 2 finishes on the third tick.
 */
namespace coregame.renderer.maneuver.raw
{
    public class SkipFramesManeuver: Maneuver
    {
        private int _numFrames;

        public SkipFramesManeuver(int numFrames)
        {
            _numFrames = numFrames;
        }

        protected override bool Execute()
        {
            _numFrames--;
            return _numFrames < 0;
        }
    }
}
