/*
 * Stays pending until some outside code calls Complete. The next tick after that returns true and
 * starts its children.
 */
using System;

namespace coregame.renderer.maneuver.raw
{
    public class CompleteableManeuver : Maneuver, ICompletable
    {
        private  Boolean _done = false;

        public void Complete()
        {
            _done = true;
        }

        protected override bool Execute()
        {
            return _done;
        }
    }
}
