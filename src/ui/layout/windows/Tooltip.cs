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
        public Tooltip(system.localization.L text, double targetY) : base(closeOnClick: true) {
            _text = text;
            _targetY = targetY;
        }

        protected override XObj MakeContent() {
            // Pivot Y of 1 puts the box's top edge at _targetY, so the tooltip grows downward from
            // the target; the width follows the text but is capped by the parent.
            return X.ImgSlicedFixed(
                path: "ui.area.popup",
                sliced: true,
                width: U.Content ?? U.Parent,
                height: U.Content,
                left: 12,
                right: 12,
                top: 12,
                bottom: 12,
                anchor: q.types.Anchor.Middle,
                x: 0,
                y: _targetY,
                pivotY: 1) [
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
