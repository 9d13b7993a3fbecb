/*
 * Shows a fixed 500 by 240 popup with a footer and no header, telling the user an update is
 * required. Its content is a top-aligned column holding a centered multiline message and a
 * 200-wide green button that opens the store page through Application.OpenURL. Title supplies the
 * window title, while Width and Height fix the size.
 */
using ui.layout.windows.basic;
using ui.managers;
using ui.x;
using ui.x.raw;
using ui.x.support;
using UnityEngine;

namespace ui.layout.windows {
    public class UpdateWindow : SimplePopupBase {
        public UpdateWindow() : base(header: false, footer: true) { }
        protected override XObj ContentPane() {
            // The bottom padding of 24 exceeds the top padding of 16, and the null height lets the
            // column take its size from its two children.
            return X.VDiv(width:U.Parent, height:null, padL:8, padR:8, padY:8, padT:16, padB:24, alignment:q.types.Anchor.MiddleTop)[
                Txt.NormalMultilineCenter(system.localization.L.Error.Msg.Update.Required, width:U.Parent, height:U.Default),
                q.lego.alias.Btn.AlwaysGreen(system.localization.L.Btn.Error.Update, () => { Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app"); }, width: 200)
            ];
        }

        protected override system.localization.L Title() { return system.localization.L.Wnd.Title.Update.Required; }

        protected override  U Width() { return 500; }

        protected override  U Height() { return 240; }
    }
}
