/*
 * Builds reusable button widgets as declarative trees. Each factory calls X.BtnSliced or
 * X.ImgSliced with a sliced sprite key, a click handler and a width, then fills the result through
 * the indexer with styled text and icons. The stateful variants stack alternative faces in one Div
 * and bind each face's visibility to a Prop, so a green clickable button and a dark look-alike
 * swap in place as the bound value changes. The class has no fields: the Props passed in carry all
 * the state.
 */
using ui.x.prop;
using system.localization;
using ui.x.support;
using ui.q.types;
using ui.x.raw;
using ui.q.lego.alias;
using ui.q.raw.txt;
using UnityEngine.Events;
using ui.x;
using ui.support;
using state;
using state.assetkey;
using ui.layout.utils;
using state.items;
using tutor.tag;

namespace ui.q.lego.alias {
    
    public static class Btn {
      /// <summary>
      /// Drives WithInfo. Active shows the green clickable face, Info shows the dark face that
      /// calls the info handler, and Disabled and Max show the inert dark image, with Max also
      /// showing the max marker.
      /// </summary>
      public enum ButtonState { Active, Info, Disabled, Max }

      /// <summary>
      /// The indexer result is cast back to XBtn so callers keep the button type. No visibility
      /// Prop is passed, so the button stays green and clickable.
      /// </summary>
      public static XBtn AlwaysGreen (Prop<L> title, UnityAction handler, U width) {
        return (XBtn) X.BtnSliced(
          "splash.btn.green",
          handler,
          width: width,
          alignment:
            Anchor.Middle
        )[Txt.BtnGreen(title)];
      }

      /// <summary>
      /// Same shape as AlwaysGreen, using the blue sprite and the blue text style.
      /// </summary>
      public static XBtn AlwaysBlue (Prop<L> title, UnityAction handler, U width) {
        return (XBtn) X.BtnSliced(
          "ui.btn.blue",
          handler,
          width: width,
          alignment:
            Anchor.Middle
        )[Txt.BtnBlue(title)];
      }

      /// <summary>
      /// Both faces share width and alignment, and their visibility is bound to enabled and to
      /// enabled.Not(), so exactly one shows at a time. The dark face is an image with no handler,
      /// so clicks do nothing while the button is disabled. The optional tag is applied only to the
      /// green face, through TagStorage.
      /// </summary>
      public static XObj Green(Prop<L> title, Prop<bool> enabled, UnityAction handler, U width, string tag = null) {
        return
          X.Div(alignment: Anchor.Middle)[

            TagStorage.Tag(
              X.BtnSliced(
                "splash.btn.green",
                handler,
                enabled,
                width: width,
                alignment:
                  Anchor.Middle
              ),
              tag
            )[Txt.BtnGreen(title)],

            X.ImgSliced(
              "ui.btn.dark",
              enabled.Not(),
              width: width
              ,
              alignment:
                Anchor.Middle
            )[Txt.BtnDisabled(title)]

          ];
      }
      /// <summary>
      /// Same as Green, except that the disabled image is wrapped by TooltipUtils.WithTooltip with
      /// the L.Wnd.Howtoget.Mission.Locked text.
      /// </summary>
      public static XObj WhereToGet(Prop<L> title, Prop<bool> enabled, UnityAction handler, U width, string tag = null) {
        return
          X.Div(alignment: Anchor.Middle)[

            TagStorage.Tag(
              X.BtnSliced(
                "splash.btn.green",
                handler,
                enabled,
                width: width,
                alignment:
                  Anchor.Middle
              ),
              tag
            )[Txt.BtnGreen(title)],

            TooltipUtils.WithTooltip(
              X.ImgSliced(
                "ui.btn.dark",
                enabled.Not(),
                width: width
                ,
                alignment:
                  Anchor.Middle
              ),
              L.Wnd.Howtoget.Mission.Locked,
              66
            )[Txt.BtnDisabled(title)]

          ];
      }

      /// <summary>
      /// Unlike Green, the disabled face is a real button that calls disabledHandler. Both faces
      /// show the title, the cost item's tiny icon and the required amount, so a required value of
      /// 5 renders as title, icon, 5 in either style. The outer Div is built without the middle
      /// alignment that Green uses.
      /// </summary>
      public static XObj GreenWithCost(Prop<L> title, Prop<bool> enabled, UnityAction handler, UnityAction disabledHandler, Item cost, Prop<int> required, U width, string tag = null) {
        return
          X.Div()[

            TagStorage.Tag(
              X.BtnSliced(
                "splash.btn.green",
                handler,
                show: enabled,
                width: width,
                alignment:
                  Anchor.Middle
              ),
              tag
            )[
              X.HDiv(U.Parent, padX: 8)[
                Txt.BtnGreen(title), X.Img(cost.AssetKey(AssetSize.Tiny)), Txt.BtnGreen(required.CastToT())
              ]
            ],

            X.BtnSliced(
              "ui.btn.dark",
              disabledHandler,
              show: enabled.Not(),
              width: width,
              alignment:
                Anchor.Middle
            )[
              X.HDiv(U.Parent, padX: 8)[
                Txt.BtnDisabled(title), X.Img(cost.AssetKey(AssetSize.Tiny)), Txt.BtnDisabled(required.CastToT())
              ]
            ]

          ];
      }

      /// <summary>
      /// A click opens Keyboard.GetUserInput, seeded with the current value. The label is rebuilt
      /// from value: a null or empty string shows the placeholder in normal style, and anything
      /// else is shown in accent style through L.Fixed.
      /// </summary>
      public static XObj TextInput(U width, U height, AVar<string> value, System.Func<string, bool> validator, L placeholder) {
        return
          X.BtnSliced(
            "ui.area.light",
            () => Keyboard.GetUserInput(value.Get(), s => {
              // A null validator accepts any string. A string the validator rejects is dropped, so
              // value keeps its old content.
              if (validator == null || validator(s)) {
                value.Set(s);
              }
            }),
            null,
            null,
            width,
            height,
            0, 0, 0, 0,
            Anchor.Middle,
            1, 1, 1, 1,
            null,
            false
          )[
            value.MapNode(v => string.IsNullOrEmpty(v) ? Txt.Normal(placeholder) : Txt.Accent(L.Fixed(v)))
          ];
      }

      /// <summary>
      /// Label first, then the video icon. No visibility binding is passed, so the handler runs on
      /// every click.
      /// </summary>
      public static XObj WatchVideo(U width, UnityAction handler) {
        return
          X.BtnSliced(
            "splash.btn.green",
            handler,
            width: width,
            alignment:
              Anchor.Middle
          )[
            X.HDiv(
              U.Parent,
              padX: 4
            )[
              Txt.BtnGreen(L.Btn.Free),
              X.Img("ui.video")
            ]
          ];
      }

      /// <summary>
      /// The icon is the tiny asset of whatever GameState.OfTypeId(2) returns, looked up each time
      /// the button is built.
      /// </summary>
      public static XObj GetGems(U width, UnityAction handler) {
        return
          X.BtnSliced(
            "splash.btn.green",
            handler,
            width: width,
            alignment:
              Anchor.Middle
          )[
            X.HDiv(
              U.Parent,
              padX: 4
            )[
              Txt.BtnGreen(L.Btn.Getrubies),
              X.Img(GameState.OfTypeId(2).AssetKey(AssetSize.Tiny))
            ]
          ];
      }
      
      /// <summary>
      /// Puts the icon first and the cost, cast to L, second. This is the reverse of the
      /// label-then-icon order used by the other composite buttons.
      /// </summary>
      public static XObj LawkaBtn(int cost, string assetKey, UnityAction handler, U width) {
        return
          X.BtnSliced(
            "splash.btn.green",
            handler,
            width: width,
            alignment:
              Anchor.Middle
          )[
            X.HDiv(
              U.Parent,
              padX: 4
            )[
              X.Img(assetKey),
              Txt.BtnGreen((L)cost)
            ]
          ];
      }

      /// <summary>
      /// The raw string is wrapped with L.Fixed, the same wrapper TextInput uses for typed input.
      /// </summary>
      public static XObj BillingBtn(string text, UnityAction handler, U width) {
        return
          X.BtnSliced(
            "splash.btn.green",
            handler,
            width: width,
            alignment:
              Anchor.Middle
          )[
            X.HDiv(
              U.Parent,
              padX: 4
            )[
              Txt.BtnGreen(L.Fixed(text))
            ]
          ];
      }

      /// <summary>
      /// An inert dark image with no handler and no visibility binding, so the disabled title is
      /// always shown.
      /// </summary>
      public static XObj Disabled(Prop<L> title, U width) {
        return
          X.ImgSliced(
            "ui.btn.dark",
            width: width
            ,
            alignment:
              Anchor.Middle
          )[Txt.BtnDisabled(title)];
      }

      /// <summary>
      /// A null width falls back to U.Parent and a null height falls back to U.Content before the
      /// values reach BtnSliced.
      /// </summary>
      public static XObj ClickableLightArea(Prop<L> text, U width, U height, UnityAction handler) {
        return
          X.BtnSliced(
            "ui.area.light",
            handler,
            null,
            null,
            width ?? U.Parent,
            height ?? U.Content,
            12, 12, 12, 12
          )[Txt.Accent(text)];
      }
      
      /// <summary>
      /// Three stacked faces share one width. Each ButtonState value matches exactly one visibility
      /// predicate, so only one face shows at a time. Example: with state Max, the green and info
      /// faces are hidden, and the dark image shows with its max marker drawn at scale 2. The tag
      /// goes only on the green face.
      /// </summary>
      public static XObj WithInfo(Prop<L> title, Prop<ButtonState> state, UnityAction handler, UnityAction infoHandler, U width, string tag = null) {
        return
          X.Div()[

            TagStorage.Tag(
              X.BtnSliced(
                "splash.btn.green",
                handler,
                state.Map(v => v == ButtonState.Active),
                width: width,
                alignment:
                  Anchor.Middle
              ),
              tag
            )[Txt.BtnGreen(title)],

            X.BtnSliced(
              "ui.btn.dark",
              infoHandler,
              state.Map(v => v == ButtonState.Info),
              width: width
              ,
              alignment:
                Anchor.Middle
            )[
              X.ImgFixed("ui.marker.info", x: -10, y: -10, anchor: Anchor.RightTop, alignment: Anchor.Middle, scaleX: 1, scaleY: 1),
              Txt.BtnDisabled(title)
            ],

            X.ImgSliced(
              "ui.btn.dark",
              state.Map(v => v == ButtonState.Disabled || v == ButtonState.Max),
              width: width
              ,
              alignment:
                Anchor.Middle
            )[
              X.ImgFixed("ui.marker.max", state.Map(s => s == ButtonState.Max), x: 20, anchor: Anchor.RightTop, alignment: Anchor.Middle, scaleX: 2, scaleY: 2),
              Txt.BtnDisabled(title)
            ]

          ];
      }
    }
}
