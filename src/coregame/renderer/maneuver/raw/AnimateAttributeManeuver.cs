/*
 * Declares a class that has no members and no base type.
 */
namespace coregame.renderer.maneuver.raw
{
    public class AnimateAttributeManeuver
    {
    }
}
