/*
 * Finishes on the first tick at which something is chained after it. With nothing chained, it
 * never finishes.
 */
namespace coregame.renderer.maneuver.raw
{
    public class WaitCompletedManeuver : Maneuver
    {
        protected override bool Execute()
        {
            return Children.Count > 0;
        }
    }
}
