/*
 * Pans the field view by interpolating the controller's center from where it is at activation to a
 * target point.
 */
using UnityEngine;

namespace coregame.renderer.maneuver.raw
{
    public class MoveCenterManeuver : Maneuver
    {
        private readonly double _duration;
        private readonly Easing _easing;
        private readonly FieldController _controller;
        private readonly Vector2 _to;
        private Vector2 _from;

        public MoveCenterManeuver(FieldController controller, double x1, double y1, double duration = -1, Easing easing = null)
        {
            _controller = controller;
            _duration = duration;
            _to = new Vector2((float) x1, (float) y1);
            _easing = easing ?? Easing.Linear;
        }

        protected override void Init()
        {
            // This reads the requested center, X and Y, not the clamped one. A pan that starts
            // while the view is clamped at an edge can therefore appear to pause at first.
            _from = new Vector2((float)_controller.X, (float)_controller.Y);
        }

        protected override bool Execute()
        {
            double ratio;
            bool end;
            if (_duration <= 0)
            {
                ratio = 1.0;
                end = true;
            }
            else
            {
                // A zero or negative duration moves straight to the target.
                ratio = ElapsedTime / _duration;
                end = ratio >= 1.0;
            }

            if (ratio > 1) ratio = 1;

            // SetCenter clamps each frame's point to the field's edges. Going from (0, 0) to (100,
            // 50) over 1.0, with 0.5 elapsed and linear easing, asks for (50, 25).
            MoveTo(Vector2.Lerp(_from, _to, (float)_easing.Map(ratio)));
            return end;
        }

        private void MoveTo(Vector2 target)
        {
           _controller.SetCenter(target.x, target.y);
        }
    }
}
