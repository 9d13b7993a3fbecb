/*
 * On its first tick, adds the target element under the parent and finishes at once. Any children
 * therefore start in that same frame.
 */
using ui.x.raw;

namespace coregame.renderer.maneuver.raw
{
    public class CreateElementManeuver : Maneuver
    {
        private readonly XObj _parent;
        private readonly XObj _target;

        public CreateElementManeuver(XObj parent, XObj target)
        {
            _parent = parent;
            _target = target;
        }

        protected override bool Execute()
        {
            // The element is added when the maneuver is activated, not when it is built.
            _parent.Add(_target);
            return true;
        }
    }
}
