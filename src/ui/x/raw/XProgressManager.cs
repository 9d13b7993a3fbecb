/*
 * Lays out a three-part bar from a 0..1 value: exactly three block children, left cap, middle and
 * right cap. It fills the caps by percentage and sizes the middle to the filled length between
 * them. Width always comes from the parent, and the parts are placed edge to edge from the left.
 */
using ui.q.types;
using ui.x.prop;
using ui.x.support;
using utils.lang;

namespace ui.x.raw
{
    public class XProgressManager : XObj
    {
        private readonly Prop<double> _value;

        public XProgressManager(
            Prop<bool> show, Prop<double> value, U width, U height, double padL, double padR, double padT, double padB,
            Layout layout, Anchor anchor, double x, double y, double scaleX, double scaleY, double angle, 
            double opacity, int z, string id
        ) : base(show, width, height, padL, padR, padT, padB, layout, anchor, x, y,
            scaleX, scaleY, angle, opacity, z, Anchor.LeftMiddle, id, false)
        {
            _value = value;
        }


        /// <summary>
        /// Ignores the node's own width mode and takes parentValue. Example: width 100, caps 10
        /// each. Value 0.5 gives fill 50, left cap full, middle 40 and right cap 0. Value 0.95
        /// gives fill 95, middle capped at 80, right cap filled 5/10 = 0.5.
        /// </summary>
        protected override double ProcessWidth(double parentValue)
        {
            system.Assert.True(_blockChildren.Count == 3, "_blockChildren.Count == 3");
            // Caps are measured with 0, so they keep their own sizes.
            var leftWidth = ProcessWidthFor(_blockChildren[0], 0);
            var rightWidth = ProcessWidthFor(_blockChildren[2], 0);
            _realW = parentValue;
            
            var progressWidth = _value.Get()*_realW;
            if (progressWidth < 0) progressWidth = 0;
            if (progressWidth > _realW) progressWidth = _realW;

            ((XImg) _blockChildren[0]).SetFillPercent(progressWidth > leftWidth ? 1 : progressWidth/leftWidth);
            
            var displayWidth = progressWidth - leftWidth;
            if (displayWidth > (_realW - leftWidth - rightWidth))
                displayWidth = _realW - leftWidth - rightWidth;
            if (displayWidth < 0) displayWidth = 0;

            ProcessWidthFor(_blockChildren[1], displayWidth);

            var rightFilledWidth = progressWidth - (_realW - rightWidth);
            if (rightFilledWidth < 0) rightFilledWidth = 0;
            if (rightFilledWidth > rightWidth) rightFilledWidth = rightWidth;
            ((XImg) _blockChildren[2]).SetFillPercent(rightFilledWidth/rightWidth);

            return _realW;
        }

        protected override void ProcessX()
        {
            // Starts at the left edge and advances by each child's width, so the three parts
            // touch.
            double x = -_realW/2;
            for (int i = 0; i < _blockChildren.Count; ++i)
            {
                var child = _blockChildren[i];
                var w = RealW(child);
                RealX(child, x + w/2);
                x += w;
            }
        }
    }
}
