/*
 * Finishes after a duration, or earlier if StopWaiting is called.
 */
namespace coregame.renderer.maneuver.raw
{
    public class WaitManeuver : Maneuver
    {
        private readonly double _duration;
        private bool _stopped;

        public WaitManeuver(double duration)
        {
            _duration = duration;
        }

        public void StopWaiting()
        {
            _stopped = true;
        }

        protected override bool Execute()
        {
            // The comparison is strict, so even a zero duration does not finish at activation,
            // when 0 has elapsed. It finishes on the first later tick where time has moved on.
            return _stopped || ElapsedTime > _duration;
        }
    }
}
