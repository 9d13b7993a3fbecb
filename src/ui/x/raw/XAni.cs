using ui.assets;
using ui.q.types;
using ui.x.prop;
using ui.x.support;
using UnityEngine;

namespace ui.x.raw
{
    /// <summary>
    /// Image that plays the frames of an animation, the sprites "key.0", "key.1" and on, at
    /// FramesPerSecond. Infinite loops without a break; LoopAndWait rests on the first frame for
    /// WaitSeconds after each round; Once removes itself after one round. The size comes from the
    /// frames.
    /// </summary>
    public class XAni : XImg
    {
        private const double FramesPerSecond = 12;
        private const double WaitSeconds = 2;

        private readonly AniConfig _config;
        private readonly string _assetKey;
        private readonly AVar<string> _frameKey;
        private float _startTime = -1;
        private int _frames;

        public XAni(
            Prop<bool> show, AniConfig config,
            Layout layout, Anchor anchor,
            double x, double y, double scaleX, double scaleY, double angle, double opacity, int z,
            string id, string assetKey
        ) : this(show, config, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, id, assetKey,
            new AVar<string>(assetKey + ".0"))
        {
        }

        private XAni(
            Prop<bool> show, AniConfig config,
            Layout layout, Anchor anchor,
            double x, double y, double scaleX, double scaleY, double angle, double opacity, int z,
            string id, string assetKey, AVar<string> frameKey
        ) : base(show, U.Default, U.Default, 0, 0, 0, 0, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z,
            Anchor.Middle, id, frameKey, ImageMode.Simple)
        {
            _config = config;
            _assetKey = assetKey;
            _frameKey = frameKey;
        }

        protected override void BeforeRender()
        {
            while (_frames == 0 || AssetManager.GetSprite(_assetKey + "." + _frames) != null)
                _frames++;

            // The clock starts when the element is first drawn, not when it is made.
            if (_startTime < 0) _startTime = Time.time;
            if (_config == AniConfig.Once && Time.time - _startTime >= _frames / FramesPerSecond)
            {
                Destroy();
                return;
            }
            var round = _frames / FramesPerSecond + (_config == AniConfig.LoopAndWait ? WaitSeconds : 0);
            var frame = (int) ((Time.time - _startTime) % round * FramesPerSecond);
            _frameKey.Set(_assetKey + "." + (frame < _frames ? frame : 0));
            base.BeforeRender();
        }
    }
}
