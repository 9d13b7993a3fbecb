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
      // Extra screen height beyond 1280 is split equally above and below, so the sea stays aligned
      // on taller screens.
      var margin = (Ui.ScreenHeight - 1280.0) / 2;
      var seaY = -120 + margin;
      // The sea and sky are each two copies side by side so the strip covers the scroll width of
      // twice the screen.
      var sea = X.HDivFixed(Ui.ScreenWidth * 2, Anch: Anchor.MiddleBottom, Y: seaY)[new XObj[] { X.Img("village.sea"), X.Img("village.sea") }];

      var sun = X.ImgFixed("village.sun", X: -250, Y: -750, Layer: 5, Tag: "sun");

      var clouds = X.ImgTiledFixed("village.clouds", null, U.Parent, Y: -642, Layer: 2, Tag: "clouds");
      var sky = X.HDivFixed(Anch: Anchor.Middle, Y: -642)[new XObj[] { X.Img("village.sky"), X.Img("village.sky") }];

      var foam = X.ImgTiledFixed("village.foam", null, Ui.ScreenWidth * 2, Y: 100, Layer: 4);
      var reflection = X.ImgFixed("village.reflection", X: -16, Y: 66, Layer: 3, Tag: "reflection");
      var rock = X.ImgFixed("village.rock", X: -10, Y: -430, Layer: 6, Tag: "rock")[new XObj[] {
        X.Div(U.Parent, U.Parent)[state.GameState.ListAll<state.items.SCollection>().Select(DrawCollection).ToArray()],
        X.AniFixed("ani.torch", AniConfig.Infinite, X: 120, Y: 310),
        X.AniFixed("ani.torch", AniConfig.Infinite, X: 55, Y: -155),
        X.AniFixed("ani.torch", AniConfig.Infinite, X: 0, Y: 100),
      }];

      var dinghy = X.BtnFixed("village.misc.dingy", () => { UnityEngine.Debug.Log("dinghy"); }, X: -81, Y: -40, Layer: 9, Tag: "dinghy");

      XObj sdiv;

      var scroll = X.Div(U.Parent, U.Parent)[new XObj[] { X.ScrollBox(Ui.ScreenWidth)[new XObj[] { sdiv = X.Div(Ui.ScreenWidth * 2, U.Parent) }] }];
      var result = X.Div(U.Parent, U.Parent, null, 0, 0, 96, 160)[new XObj[] { X.Div(U.Parent, U.Parent)[new XObj[] { sea[new XObj[] { sun, clouds, sky, foam, reflection, rock, dinghy }], scroll }] }];

      // Each frame the scroll offset moves every scenery layer at its own rate to create parallax.
      // Negative factors move against the scroll, positive ones with it. The constant terms keep
      // each layer's starting X, so they must match the X values given above.
      AWatch<double>.Watch(() => {
        var x = sdiv.ScreenX;
        sun.X = x * -0.2 - 250;
        sky.X = x * -0.15;
        clouds.X = x * -0.1;
        sea.X = x * 0.25;
        rock.X = x * 0.05 - 10;
        dinghy.X = x * 0.05 - 81;
        // Starts at -1 here although the image is created at X -16, so the reflection shifts on
        // the first update.
        reflection.X = x * 0.05 - 1;
        foam.X = x * 0.2;
        return 0;
      });

      return result;
    }

    private static XObj DrawCollection(state.items.SCollection item) {
      // The tag "collection_" plus the type id lets tutorial code find this building.
      var btn = TagStorage.Tag(X.BtnFixed(item.AssetKeyLarge, () => MWindow.Collection(item), Anch: Anchor.MiddleBottom, X: 0, Y: 0, Layer: 10), "collection_" + item.TypeId)[new XObj[] {
        X.DivFixed(Width: 0, Height: 0, Anch: Anchor.MiddleBottom)[new XObj[] {
          X.ImgSlicedFixed("village.level_bar", null, U.Content, null, 40, 10, 0, 6, Anchor.MiddleTop)[new XObj[] {
            Txt.CollectionLevel(item.Name()),
            X.DivFixed(32, null, null, Anchor.LeftMiddle, 0, 0, 0, 0, 0, 4)[new XObj[] { Txt.CollectionLevel(item.NumValue.CastToT()) }],
            X.ImgFixed("ui.marker.exclaim", item.LevelInfo.IsNextLevelRejected.Not(), Anch: Anchor.LeftTop, AP: Anchor.Middle, Layer: 3)
          }]
        }]
      }];
      // Without a library item the button stays at 0,0 on the rock.
      item.LevelInfo.LibItem.MapAction(libItem => {
        btn.X = libItem.Pos.X;
        btn.Y = libItem.Pos.Y;
      });
      return btn;
    }
  }
}
