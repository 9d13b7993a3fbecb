using ui.layout.windows.support;
using ui.managers;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows {
    /// <summary>
    /// Popup that closes on any click and hangs its box from a caller-supplied vertical position.
    /// </summary>
    public class Tooltip : Popup {
        readonly system.localization.L _text;
        readonly double _targetY;
        public Tooltip(system.localization.L text, double targetY) : base(canClose: true) {
            _text = text;
            _targetY = targetY;
        }

        protected override XObj MakeContent() {
            // The top anchor puts the box's top edge at _targetY, so the tooltip grows downward from
            // the target; the width follows the text but is capped by the parent.
            return X.ImgSlicedFixed(
                assetKey: "ui.area.popup",
                width: U.Content ?? U.Parent,
                height: U.Content,
                padL: 12,
                padR: 12,
                padT: 12,
                padB: 12,
                anchor: q.types.Anchor.MiddleTop,
                x: 0,
                y: _targetY) [
                Txt.AccentMultilineCenter(_text, U.Default, 400)
            ];
        }

        /// <summary>
        /// Returning false opens and closes the tooltip without the fade the base class may apply.
        /// </summary>
        protected override bool Fade() {
            return false ;
        }

    }
}
