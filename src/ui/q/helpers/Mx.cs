using System;
using UnityEngine;

namespace ui.q.helpers
{
    /// <summary>
    /// 2-D affine matrix in Unity's y-up space, in layout units. Of takes layout values, where y
    /// grows downward and angles turn clockwise on screen, so it flips both. Scale and angle are
    /// also kept beside the matrix, because reading them back from the matrix would lose the sign
    /// of a mirrored scale.
    /// </summary>
    public class Mx
    {
        public static readonly Mx Identity = new Mx();

        private double _a = 1, _b, _c, _d = 1, _tx, _ty;
        private double _scaleX = 1, _scaleY = 1, _angle;

        /// <summary>
        /// Sets this to translate(x, -y) * rotate(-angleDeg) * scale(scaleX, scaleY).
        /// </summary>
        public void Of(double x, double y, double scaleX, double scaleY, double angleDeg)
        {
            var rad = -angleDeg * Math.PI / 180;
            var cos = Math.Cos(rad);
            var sin = Math.Sin(rad);
            _a = cos * scaleX;
            _b = sin * scaleX;
            _c = -sin * scaleY;
            _d = cos * scaleY;
            _tx = x;
            _ty = -y;
            _scaleX = scaleX;
            _scaleY = scaleY;
            _angle = -angleDeg;
        }

        /// <summary>
        /// result = parentWorld * this; result must not be one of the inputs.
        /// </summary>
        public void MulTo(Mx parentWorld, Mx result)
        {
            var p = parentWorld;
            result._a = p._a * _a + p._c * _b;
            result._b = p._b * _a + p._d * _b;
            result._c = p._a * _c + p._c * _d;
            result._d = p._b * _c + p._d * _d;
            result._tx = p._a * _tx + p._c * _ty + p._tx;
            result._ty = p._b * _tx + p._d * _ty + p._ty;
            result._scaleX = p._scaleX * _scaleX;
            result._scaleY = p._scaleY * _scaleY;
            result._angle = p._angle + _angle;
        }

        public Vector3 GetPosCached(double uiScale)
        {
            return new Vector3((float) (_tx * uiScale), (float) (_ty * uiScale), 0);
        }

        public Vector3 GetScale()
        {
            return new Vector3((float) _scaleX, (float) _scaleY, 1);
        }

        public double GetAngle()
        {
            return _angle;
        }

        /// <summary>
        /// World position in layout units, y up.
        /// </summary>
        public double[] GetPos()
        {
            return new[] {_tx, _ty};
        }
    }
}
