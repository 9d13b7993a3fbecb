/*
 * Moves a root container so that a chosen point of the tile field shows at the screen's center,
 * and keeps the view from scrolling past the field's edges at the current zoom. SetZoom scales the
 * zoom pane and then runs SetCenter again with the stored center, so the clamping always matches
 * the new scale. X and Y keep the center the caller asked for, while the root's offset uses the
 * clamped center. This means repeated zooming starts again from the requested point, not from the
 * point where the view was last clamped.
 */
using ui.x.raw;
using UnityEngine;
using Screen = UnityEngine.Screen;

namespace coregame.renderer
{
    public class FieldController
    {
        private readonly double _fieldH;
        private readonly XObj _root;
        private readonly double _fieldW;

        private double _zoom = 1.0;
        private readonly XObj _zoomPane;
        /// <summary>
        /// Half the screen size in UI units. The Y half is lowered by 128, so the vertical limits
        /// are tighter than the horizontal ones.
        /// </summary>
        private readonly double _padX = (Screen.width / ui.resolution.Ui.Scale) / 2.0;
        private readonly double _padY = (Screen.height / ui.resolution.Ui.Scale) / 2.0 - 128;
        private readonly double _shift = Conf.TileSize / 2 + 12;
        private readonly double _dy = 32;

        public FieldController(XObj root, XObj zoomPane, int fieldW, int fieldH)
        {
            _root = root;
            _zoomPane = zoomPane;
            // The field size in pixels: the number of tiles times Conf.TileSize, plus 24.
            _fieldW = fieldW * Conf.TileSize + 24;
            _fieldH = fieldH * Conf.TileSize + 24;
        }

        public double X { get; private set; }

        public double Y { get; private set; }

        public void SetZoom(double value)
        {
            _zoom = value;
            _zoomPane.ScaleX = value;
            _zoomPane.ScaleY = value;
            SetCenter(X, Y);
        }

        public void SetCenter(double x, double y)
        {
            X = x;
            Y = y;

            var cx = X;
            double cy;

            var fieldW = _fieldW * _zoom;
            // If the scaled field is narrower than the screen, the requested x is ignored and the
            // field is centered horizontally.
            if (fieldW < _padX * 2)
            {
                cx = _fieldW / 2.0 - _shift;
            }
            else
            {
                // The pad is divided by _zoom to express it in unscaled field units. At zoom 0.5
                // the same screen covers twice as much of the field, so the clamp range gets
                // narrower.
                var minX = _padX / _zoom - _shift;
                var maxX = _fieldW - _shift - _padX / _zoom;
                if (cx < minX) cx = minX;
                if (cx > maxX) cx = maxX;
            }
            
            var fieldH = _fieldH * _zoom;
            if (fieldH < _padY * 2)
            {
                // The vertical offset _dy is added in both branches, after clamping, and is scaled
                // by 1/_zoom so it stays constant on screen.
                cy = _fieldH / 2.0 - _shift + _dy / _zoom;
            }
            else
            {
                var minY = _padY / _zoom - _shift;
                var maxY = _fieldH - _shift - _padY / _zoom;
                cy = Y;
                if (cy < minY) cy = minY;
                if (cy > maxY) cy = maxY;
                cy += _dy / _zoom;
            }

            // The root moves by the negative center, which brings point (cx, cy) to the pane's
            // origin.
            _root.X = -cx;
            _root.Y = -cy;
        }
    }
}
