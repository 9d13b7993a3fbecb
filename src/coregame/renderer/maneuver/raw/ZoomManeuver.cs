/*
 * Zooms the field smoothly toward a target level and never finishes, so it keeps running in
 * storage for the rest of the session. The zoom is stored as an integer in thousandths and moves
 * 20 steps per tick toward _targetZoom, which is either 1000 or 500. Each step is mapped to an
 * exponential scale.
 */
using System;
using UnityEngine;

namespace coregame.renderer.maneuver.raw
{
    public class ZoomManeuver : Maneuver
    {
        private readonly FieldController _controller;

        private int _targetZoom = 1000;
        private int _zoom = 1000;

        public ZoomManeuver(FieldController controller)
        {
            _controller = controller;
        }

        protected override void Init()
        {
        }

        public void ToggleZoom()
        {
            if (_targetZoom == 1000)
            {
                _targetZoom = 500;
            }
            else
            {
                _targetZoom = 1000;
            }
        }
        
        public void ZoomOut()
        {
            _targetZoom = 500;
        }

        public void ZoomToNormal()
        {
            _targetZoom = 1000; 
        }
        
        /// <summary>
        /// Returning false in every case keeps the maneuver alive, so later calls to ToggleZoom,
        /// ZoomOut or ZoomToNormal take effect without it being restarted.
        /// </summary>
        protected override bool Execute()
        {
            if (_zoom == _targetZoom) return false;
            // Both targets are multiples of 20 away from the start, so the steps always land
            // exactly on the target. Going from 1000 to 500 takes 25 ticks.
            _zoom += _targetZoom > _zoom ? 20 : -20;
            // The scale is exp(1.38·(z/1000 − 1)). At 1000 this is exp(0) = 1.0, and at 500 it is
            // exp(−0.69), about 0.50, so 500 roughly halves the scale.
            _controller.SetZoom(Math.Exp(1.38 * (_zoom * 0.001 - 1)));

            return false;
        }
    }
}
