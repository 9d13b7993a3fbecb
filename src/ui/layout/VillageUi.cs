/*
 * Builds the village screen as a parallax scene. Sea, sky, clouds, sun, foam, reflection, a rock
 * with torches and collection buttons, and a dinghy button are layered in one container, with a
 * horizontally scrolling div laid over them. A watcher reads the scroll content's screen X and
 * shifts each layer by its own factor, so layers drift at different speeds as the player scrolls.
 * Collection buttons come from every SCollection in GameState and are placed at their library
 * position.
 */
using System.Linq;
using state;
using state.items;
using ui.managers;
using ui.q.types;
using ui.resolution;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using tutor.tag;

namespace ui.layout {
  public static class VillageUi {
    public static XObj VillagePane() {
      // Centers a 1280-high scene vertically: a 1440 screen gives margin 80, so seaY is -40.
      var margin = (Ui.ScreenHeight - 1280.0) / 2;
      var seaY = -120 + margin;
      var sea = X.HDivFixed(Ui.ScreenWidth * 2, anchor: Anchor.MiddleBottom, y: seaY)[new XObj[] { X.Img("village.sea"), X.Img("village.sea") }];

      var sun = X.ImgFixed("village.sun", x: -250, y: -750, z: 5, id: "sun");

      var clouds = X.ImgTiledFixed("village.clouds", null, U.Parent, y: -642, z: 2, id: "clouds");
      var sky = X.HDivFixed(anchor: Anchor.Middle, y: -642)[new XObj[] { X.Img("village.sky"), X.Img("village.sky") }];

      var foam = X.ImgTiledFixed("village.foam", null, Ui.ScreenWidth * 2, y: 100, z: 4);
      var reflection = X.ImgFixed("village.reflection", x: -16, y: 66, z: 3, id: "reflection");
      var rock = X.ImgFixed("village.rock", x: -10, y: -430, z: 6, id: "rock")[new XObj[] {
        X.Div(U.Parent, U.Parent)[state.GameState.ListAll<state.items.SCollection>().Select(DrawCollection).ToArray()],
        X.AniFixed("ani.torch", AniConfig.Infinite, x: 120, y: 310),
        X.AniFixed("ani.torch", AniConfig.Infinite, x: 55, y: -155),
        X.AniFixed("ani.torch", AniConfig.Infinite, x: 0, y: 100),
      }];

      var dinghy = X.BtnFixed("village.misc.dingy", () => { UnityEngine.Debug.Log("dinghy"); }, x: -81, y: -40, z: 9, id: "dinghy");

      XObj sdiv;

      // The scroll content is twice the screen width inside a screen-wide box. sdiv is kept so the
      // watcher can read how far it has scrolled.
      var scroll = X.Div(U.Parent, U.Parent)[new XObj[] { X.ScrollBox(Ui.ScreenWidth, U.Parent, Anchor.Middle)[new XObj[] { sdiv = X.Div(Ui.ScreenWidth * 2, U.Parent) }] }];
      var result = X.Div(U.Parent, U.Parent, null, 0, 0, 96, 160)[new XObj[] { X.Div(U.Parent, U.Parent)[new XObj[] { sea[new XObj[] { sun, clouds, sky, foam, reflection, rock, dinghy }], scroll }] }];

      // Each layer's X is the scroll offset times a factor, plus its base offset. At ScreenX -100
      // the sun sits at -230, the sky at 15, the clouds at 10 and the sea at -25.
      AWatch<double>.Watch(() => {
        var x = sdiv.ScreenX;
        sun.X = x * -0.2 - 250;
        sky.X = x * -0.15;
        clouds.X = x * -0.1;
        sea.X = x * 0.25;
        rock.X = x * 0.05 - 10;
        dinghy.X = x * 0.05 - 81;
        reflection.X = x * 0.05 - 16;
        foam.X = x * 0.2;
        return 0;
      });

      return result;
    }

    /// <summary>
    /// Each collection button opens its collection window and is tagged "collection_" plus its type
    /// id. It shows the name and level on a bar, and an exclamation marker bound to the negation of
    /// IsNextLevelRejected.
    /// </summary>
    private static XObj DrawCollection(state.items.SCollection item) {
      var btn = TagStorage.Tag(X.BtnFixed(item.AssetKeyLarge, () => MWindow.Collection(item), anchor: Anchor.MiddleBottom, x: 0, y: 0, z: 10), "collection_" + item.TypeId)[new XObj[] {
        X.DivFixed(0, 0, anchor: Anchor.MiddleBottom)[new XObj[] {
          X.ImgSlicedFixed("village.level_bar", null, U.Content, null, 40, 10, 0, 6, Anchor.MiddleTop)[new XObj[] {
            Txt.CollectionLevel(item.Name()),
            X.DivFixed(32, null, null, Anchor.LeftMiddle, 0, 0, 0, 0, 0, 4)[new XObj[] { Txt.CollectionLevel(item.NumValue.CastToT()) }],
            X.ImgFixed("ui.marker.exclaim", item.LevelInfo.IsNextLevelRejected.Not(), anchor: Anchor.LeftTop, alignment: Anchor.Middle, z: 3)
          }]
        }]
      }];
      // The button is created at 0,0; these lines move it to the library item's position when
      // MapAction runs the callback.
      item.LevelInfo.LibItem.MapAction(libItem => {
        btn.X = libItem.Pos.X;
        btn.Y = libItem.Pos.Y;
      });
      return btn;
    }
  }
}
