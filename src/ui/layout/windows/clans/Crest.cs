/*
 * Turns a packed long crest config into a two-layer image: a tinted background shape with a tinted
 * icon added as its child. The bytes are laid out as follows: bits 0..7 are the icon color, 8..15
 * the icon, 16..23 the shape color, 24..31 the back variant and 32..39 the shape type. `Tiny` and
 * `Large` decode a fixed value and differ only in the key suffix. `Editable` follows a
 * `Prop<long>` and updates keys and colors when it changes. Each decoder maps an out-of-range byte
 * to its first choice.
 */
using ui.x.prop;
using UnityEngine;
using ui.x.raw;
using ui.x;

namespace ui.layout.windows.clans
{
    /// <summary>
    /// Static helpers; the color tables are public mutable arrays read on each decode.
    /// </summary>
    public static class Crest
    {
        /// <summary>
        /// Indexed by bits 16..23 of a crest config. An out-of-range index falls back to entry 0.
        /// </summary>
        public static Color32[] ShapeColors = {
            new Color32(125, 125, 125, 255),
            new Color32(222, 135, 29, 255),
            new Color32(44, 164, 141, 255),
            new Color32(95, 164, 207, 255),
            new Color32(172, 133, 204, 255),
            new Color32(184, 72, 72, 255),
        };

        /// <summary>
        /// Indexed by bits 0..7 of a crest config. An out-of-range index falls back to entry 0.
        /// </summary>
        public static Color32[] IconColors = {
            new Color32(228, 228, 228, 255),
            new Color32(255, 224, 120, 255),
            new Color32(252, 223, 0, 255),
            new Color32(123, 255, 0, 255),
            new Color32(0, 242, 255, 255),
            new Color32(255, 43, 89, 255),
        };

        /// <summary>
        /// Shape type 1, 2 or 3 maps to "b", "c" or "d"; 0 and every other value map to "a".
        /// </summary>
        static string ShapeLetter(int shape)
        {
            switch (shape)
            {
                case 1: return "b";
                case 2: return "c";
                case 3: return "d";
                default: return "a";
            }
        }

        /// <summary>
        /// Back byte 0..3 becomes "1".."4"; anything else becomes "1".
        /// </summary>
        static string ShapeBack(int back)
        {
            return (back >= 0 && back < 4) ? (back + 1).ToString() : "1";
        }

        /// <summary>
        /// Icon byte 0..7 becomes "1".."8"; anything else becomes "1".
        /// </summary>
        static string Icon(int icon)
        {
            return (icon >= 0 && icon < 8) ? (icon + 1).ToString() : "1";
        }

        static Color32 ShapeColor(int index)
        {
            return index >= 0 && index < Crest.ShapeColors.Length
                ? Crest.ShapeColors[index]
                : Crest.ShapeColors[0];
        }

        static Color32 IconColor(int index)
        {
            return index >= 0 && index < Crest.IconColors.Length
                ? Crest.IconColors[index]
                : Crest.IconColors[0];
        }

        /// <summary>
        /// For example, config 0x0102030405 gives shape type 1 ("b") and back 2 ("3"), so the back
        /// key is "clan.crest.back.b3.tiny". It also gives `ShapeColors[3]`, icon 4
        /// ("clan.crest.front.f5.tiny") and `IconColors[5]`.
        /// </summary>
        public static XObj Tiny(long config)
        {
            var iconColor = (int)(config & 0xFF);
            var icon = (int)((config >> 8) & 0xFF);
            var shapeColor = (int)((config >> 16) & 0xFF);
            var shapeBack = (int)((config >> 24) & 0xFF);
            // Bits above 39 are ignored.
            var shapeType = (int)((config >> 32) & 0xFF);
            var backKey = "clan.crest.back." + ShapeLetter(shapeType) + ShapeBack(shapeBack) + ".tiny";
            var iconKey = "clan.crest.front.f" + Icon(icon) + ".tiny";
            // The cast throws `InvalidCastException` if `X.Img` returns anything other than an
            // `XImg`.
            var backImg = (XImg) X.Img(backKey);
            backImg.Color = ShapeColor(shapeColor);
            var iconImg = (XImg) X.Img(iconKey);
            iconImg.Color = IconColor(iconColor);
            // The returned object is the back image, with the icon nested inside it.
            backImg.Add(iconImg);
            return backImg;
        }

        /// <summary>
        /// Same decoding as `Tiny`, with ".normal" keys.
        /// </summary>
        public static XObj Large(long config)
        {
            var iconColor = (int)(config & 0xFF);
            var icon = (int)((config >> 8) & 0xFF);
            var shapeColor = (int)((config >> 16) & 0xFF);
            var shapeBack = (int)((config >> 24) & 0xFF);
            var shapeType = (int)((config >> 32) & 0xFF);
            var backKey = "clan.crest.back." + ShapeLetter(shapeType) + ShapeBack(shapeBack) + ".normal";
            var iconKey = "clan.crest.front.f" + Icon(icon) + ".normal";
            var backImg = (XImg) X.Img(backKey);
            backImg.Color = ShapeColor(shapeColor);
            var iconImg = (XImg) X.Img(iconKey);
            iconImg.Color = IconColor(iconColor);
            backImg.Add(iconImg);
            return backImg;
        }

        /// <summary>
        /// Keys are mapped props, so the images follow config changes.
        /// </summary>
        public static XObj Editable(Prop<long> config)
        {
            // The cast binds before `&`, so `(int)(c >> 32)` keeps the low 32 bits and the mask
            // then takes the low byte, the same byte that `Tiny` reads.
            var backKey = config.Map((c) => "clan.crest.back." + ShapeLetter((int)(c >> 32) & 0xFF) + ShapeBack((int)(c >> 24) & 0xFF) + ".normal");
            var iconKey = config.Map((c) => "clan.crest.front.f" + Icon((int)(c >> 8) & 0xFF) + ".normal");
            var backImg = (XImg) X.Img(backKey);
            var iconImg = (XImg) X.Img(iconKey);
            // The handler uses only its second argument, the config value.
            config.OnChange((_, cc) =>
            {
                backImg.Color = ShapeColor((int)(cc >> 16) & 0xFF);
                iconImg.Color = IconColor((int)(cc & 0xFF));
            });
            // Colors for the current value are set here as well as in the handler, which covers
            // later changes.
            backImg.Color = ShapeColor((int)(config.Get() >> 16) & 0xFF);
            iconImg.Color = IconColor((int)(config.Get() & 0xFF));
            backImg.Add(iconImg);
            return backImg;
        }
    }
}
