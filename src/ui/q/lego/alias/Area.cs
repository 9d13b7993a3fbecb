/*
 * Shortcuts for sliced background areas. Dark spans the parent's width with a height that defaults
 * to fitting its content. Light does the same but also takes an optional width and a visibility
 * prop that defaults to true.
 */
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine;

namespace ui.q.lego.alias {
    public static class Area {
        public static XObj Dark(U height = null) {
            
            return X.ImgSliced(assetKey: "ui.area.dark", width: U.Parent, height: height ?? U.Content);
        }
        
        public static XObj Light(U width = null, U height = null, Prop<bool> show = null) {
            return X.ImgSliced("ui.area.light", show ?? true, width: width ?? U.Parent, height: height ?? U.Content);
        }
    }
}
