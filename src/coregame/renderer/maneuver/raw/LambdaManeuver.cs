/*
 * Runs the given action once, on its first tick, and finishes at once.
 */
using System;

namespace coregame.renderer.maneuver.raw
{
    public class LambdaManeuver :Maneuver
    {
        private readonly Action _action;

        public LambdaManeuver(Action action)
        {
            _action = action;
        }

        protected override bool Execute()
        {
            _action();
            return true;
        }
    }
}
