/*
 * Builds small framed icons for items and asset keys, with an optional tooltip, a
 * value-over-required readout or a border that switches to green.
 */
using state.assetkey;
using state.items;
using system.localization;
using ui.layout.utils;
using ui.q.lego.windows;
using ui.x;
using ui.x.prop;
using ui.x.raw;

namespace ui.layout.resource
{
    public static class Frame
    {
        /// <summary>
        /// Lays out the item icon with its tooltip, a spacer of 12, then the item's formatted
        /// value, a slash and the required amount, so 3 held of 10 required reads 3/10.
        /// </summary>
        public static XObj SmallWithSlash(Item res, Prop<int> required)
        {
            return X.HDiv().Add(
                SmallWithTooltip(res),
                WinBlock.Spacer(12),
                Txt.Accent(res.ValueFormatted),
                Txt.Accent(L.Fixed("/")),
                Txt.Accent(required.CastToT()));
        }
        
        public static XObj Small(string assetKey)
        {
            return X.Img(new Prop<string>("ui.frame.small2"), null, 2).Add(nodes:
                X.Img(new Prop<string>(assetKey)));
        }

        public static XObj SmallWithTooltip(Item item)
        {
            return X.Img(new Prop<string>("ui.frame.small2"), null, 2)
                .WithTooltip(item)
                .Add(nodes: X.Img(new Prop<string>(item.AssetKey(AssetSize.Small))));
        }
        
        /// <summary>
        /// True picks the green frame; false picks the ordinary small frame that Small also uses.
        /// </summary>
        private static string Border(bool value)
        {
            return value ? "ui.frame.green" : "ui.frame.small2";
        }

        public static XObj SmallOrGreen(string assetKey, Prop<bool> green)
        {
            return X.Img(green.Map(Border), null, 2).Add(nodes:
                X.ImgFixed(new Prop<string>(assetKey)));
        }
    }
}
