/*
 * Finishes at once, which makes it useful as a root to fork or chain from.
 */
namespace coregame.renderer.maneuver.raw
{
    public class EmptyManeuver : Maneuver
    {
        protected override bool Execute()
        {
            return true;
        }
    }
}
