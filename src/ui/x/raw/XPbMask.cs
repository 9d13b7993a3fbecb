/*
 * Mask node built through XMask with its width mode forced to U.Default; it stores the value prop
 * and a plain number width.
 */
using ui.q.types;
using ui.x.prop;
using ui.x.support;

namespace ui.x.raw
{
    public class XPbMask : XMask
    {
        private readonly Prop<double> _value;
        /// <summary>
        /// Kept separately because the base receives U.Default, so base layout takes its width from
        /// DefaultWidth.
        /// </summary>
        private readonly double _width;
        
        public XPbMask(
            Prop<double> value,
            Prop<bool> show,
            double width, U height, double padL, double padR, double padT, double padB,
            Layout layout, Anchor anchor,
            double x, double y, double scaleX, double scaleY, double angle, double opacity,
            int z, Anchor alignment, string id
        ) : base(show, U.Default, height, padL, padR, padT, padB, layout, anchor, x, y,
            scaleX, scaleY, angle, opacity, z, alignment, id, null)
        {
            _value = value;
            _width = width;
        }

    }
}
