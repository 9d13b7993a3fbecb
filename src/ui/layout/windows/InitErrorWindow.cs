/*
 * Error popup with a message and a restart button. Pressing the button closes every open window,
 * then runs the action passed to the constructor. A null title or message falls back to generic
 * error strings.
 */
using System;
using system.localization;
using ui.q.types;
using ui.x;
using ui.x.raw;
using ui.x.support;

namespace ui.layout.windows {

   public class InitErrorWindow : basic.SimplePopupBase {
      readonly Action _action;
      readonly L _title;
      readonly L _description;
      
      public InitErrorWindow(Action action, L title = null, L msg = null) : base(true, true) {
         _action = action;
         _title = title ?? L.Wnd.Title.Error;
         _description = msg ?? L.Error.Msg.Something_went_wrong;
      }
      
      protected override XObj ContentPane() {
         return X.VDiv(U.Parent, U.Content, padT:8, padB:8, padL:8, padR: 16, padY:20, alignment:Anchor.MiddleTop)[
            Txt.NormalMultilineCenter(_description, U.Parent, U.Default),
            ui.q.lego.alias.Btn.AlwaysGreen(L.Btn.Error.Restart, () => {
               // All windows, including this popup, are popped before the action runs, so the
               // action starts from an empty window stack.
               ui.managers.MWindow.PopAll();
               _action();
            }, 200)
         ];
      }
      
      protected override L Title() => _title;
      protected override U Width() => 500;
      protected override U Height() => U.Content;
   }
}
