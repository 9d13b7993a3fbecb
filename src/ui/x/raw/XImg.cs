/*
 * Shows a sprite chosen by an asset key through a Unity Image, and its default size is the
 * sprite's size. Changes to the key only mark the asset as changed; BeforeRender then loads the
 * sprite, its size and its pivot. The colour sent to the Image is the public Color's RGB with an
 * alpha taken from the computed opacity, written only when it changes. If a mask is present, the
 * Image is registered with it as clippable when built and removed on destroy.
 */
using System;
using ui.assets;
using ui.q.types;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using UnityEngine.UI;
using static ui.resolution.Ui;
using Color = UnityEngine.Color;

namespace ui.x.raw
{
    public class XImg : XObj
    {
        private readonly Prop<string> _assetKey;
        private readonly ImageMode _mode;

        private Image _image;
        private double _spriteW, _spriteH;
        private string _lastAssetKey;
        /// <summary>
        /// Starts true so that the first BeforeRender loads the initial sprite.
        /// </summary>
        private bool _assetChanged = true;
        /// <summary>
        /// Starts as opaque white, the default colour of a new Image, so a first render at that
        /// colour skips the write.
        /// </summary>
        private Color32 _colorCache = new Color32(255, 255, 255, 255);
        public Color32 Color = new Color32(255, 255, 255, 255);

        public XImg(
            Prop<bool> show,
            U width, U height, double padL, double padR, double padT, double padB,
            Layout layout, Anchor anchor,
            double x, double y, double scaleX, double scaleY, double angle, double opacity, int z, Anchor alignment,
            string id, Prop<string> assetKey, ImageMode mode
        ) : base(show, width, height, padL, padR, padT, padB, layout, anchor, x, y, scaleX, scaleY, angle, opacity, z, alignment, id, true)
        {
            _assetKey = assetKey;
            _mode = mode;

            _lastAssetKey = _assetKey.Get();
            _assetKey.MapAction(v =>
            {
                _assetChanged = true;
                _lastAssetKey = v;
            });
        }

        protected override double DefaultWidth()
        {
            // Width in layout units, which stays 0 until BeforeRender has loaded a sprite.
            return _spriteW;
        }

        protected override double DefaultHeight()
        {
            return _spriteH;
        }

        protected override void BeforeRender()
        {
            if (_assetChanged)
            {
                var sprite = AssetManager.GetSprite(_lastAssetKey);
                // Pixel size divided by the resolution Scale gives layout units: a 200-pixel
                // sprite at Scale 2 is 100 wide.
                _spriteW = sprite.rect.width / Scale;
                _spriteH = sprite.rect.height / Scale;
                _image.sprite = sprite;
                // Converts the sprite pivot from pixels to the normalised fraction a RectTransform
                // uses. A pivot at 50 px in a 200 px wide sprite becomes 0.25.
                Transform.pivot = new Vector2(sprite.pivot.x / sprite.rect.width, sprite.pivot.y / sprite.rect.height);
                _assetChanged = false;
            }

            // Opacity becomes an alpha byte. The cast truncates, so an opacity of 0.5 gives 127.
            var color = new Color32(Color.r, Color.g, Color.b, (byte)(_realOpacity * 255));
            if (!_colorCache.Equals(color))
            {
                _image.color = color;
                _colorCache = color;
            }
        }

        protected override void OnDestroy()
        {
            // Resetting the flag and the cache makes the next BeforeRender reload the sprite and
            // resend the colour if components are built again.
            _assetChanged = true;
            _colorCache = new Color32(255, 255, 255, 255);
            _mask?.RemoveClippable(_image);
        }

        protected override void MakeComponents(GameObject gameObject)
        {
            _image = gameObject.AddComponent<Image>();
            _image.type = ToImageType(_mode);
            _mask?.AddClippable(_image);
            if (_mode == ImageMode.Filled)
            {
                // Filled images fill horizontally, and SetFillPercent sets how much of the image
                // shows.
                _image.fillMethod = Image.FillMethod.Horizontal;
            }

            // Virtual so that XBtn can turn raycasting on; plain images take false.
            _image.raycastTarget = RaycastTarget();
        }

        protected virtual bool RaycastTarget()
        {
            return false;
        }
        
        public void SetFillPercent(double value)
        {
            _image.fillAmount = (float) value;
        }

        private static Image.Type ToImageType(ImageMode mode)
        {
            switch (mode)
            {
                case ImageMode.Simple:
                    return Image.Type.Simple;
                case ImageMode.Sliced:
                    return Image.Type.Sliced;
                case ImageMode.Tiled:
                    return Image.Type.Tiled;
                case ImageMode.Filled:
                    return Image.Type.Filled;
                default:
                    throw new ArgumentOutOfRangeException(nameof(mode), mode, null);
            }
        }
    }
}
