using System;
using System.Collections.Generic;
using System.Linq;
using ui.x.raw;

namespace ui.x.prop
{
    public static class Ext
    {
        public static Prop<bool> Not(this Prop<bool> prop)
        {
            return prop.Map(v => !v);
        }

        /// <summary>
        /// The number as a fixed, untranslated text.
        /// </summary>
        public static Prop<system.localization.L> CastToT(this Prop<int> p)
        {
            return p.Map(v => (system.localization.L) v);
        }

        /// <summary>
        /// One child per entry of the list, rebuilt when the list changes; a null list has none.
        /// </summary>
        public static IDynamicNode Repeat<T>(this Prop<List<T>> list, Func<T, XObj> build)
        {
            return new DynamicNode<List<T>>(list, v => v == null ? new List<XObj>() : v.Select(build).ToList());
        }
    }
}
