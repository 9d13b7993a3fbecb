/*
 * Holds the on-screen view of one map object: a frame placed on its tile under the field root,
 * with content drawn inside it. Of builds a CharacterState for heroes, monsters, NPCs and towers,
 * builds this base class for traps, potions and mission items, and throws for any other type. Show
 * creates Frame, so GetRoot, Hide and Update depend on it having run.
 */
using System;
using coregame.engine.mapobject;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;

namespace coregame.renderer.state {
  public class MapObjectState {
    protected readonly MapObject MapObject;
    protected XObj Content;
    protected XObj Frame;
    
    protected MapObjectState(MapObject mapObject) => MapObject = mapObject;

    public static MapObjectState Of(MapObject mapObject) {
      switch (mapObject.GetMapObjectType()) {
        case MapObjectType.Hero:
        case MapObjectType.Monster:
        case MapObjectType.Npc:
        case MapObjectType.Tower:
          return new CharacterState(mapObject);
        case MapObjectType.Trap:
        case MapObjectType.Potion:
        case MapObjectType.MissionItem:
          return new MapObjectState(mapObject);
        default:
          throw new ArgumentOutOfRangeException();
      }
    }

    public XObj GetRoot() {
      return Frame;
    }

    public IChainable Show(XObj root, coregame.engine.tile.Tile tile) {
      // Characters supply their own frame asset, and every other object uses the metal frame.
      var frameAssetKey = MapObject is coregame.engine.mapobject.impl.Character
        ? ((coregame.engine.mapobject.impl.Character) MapObject).AssetKeyFrame
        : "ui.frame.metal";
      Frame = C.ImgTiled(frameAssetKey, tile.X, tile.Y, 400);

      var chainable = renderer.maneuver.M.Create(root, Frame).Then(ShowContent());
      // When the ShowTypeId setting is on, a label with the type id and the object id is added to
      // the frame.
      if (Conf.ShowTypeId) {
        chainable.Then(renderer.maneuver.M.Create(Frame, C.TypeIdText(MapObject.TypeId + "  " + MapObject.Id, 800)));
      }

      return chainable;
    }

    protected virtual IChainable ShowContent() {
      // The base class casts to StaticItem to get its asset key. Potions also get a health badge
      // at the bottom right that shows their value.
      var staticItem = (coregame.engine.mapobject.impl.StaticItem) MapObject;
      Content = C.ImgTiled(staticItem.AssetKey, 0, 0, 600);

      var chainable = renderer.maneuver.M.Create(Frame, Content);
      if (MapObject is coregame.engine.mapobject.impl.Potion) {
        var value = ((coregame.engine.mapobject.impl.Potion) MapObject).Value;
        chainable.Then(AddAttr("coregame.attribute.health", Anchor.RightBottom, value, new AVar<int>(value)));
      }

      return chainable;
    }

    public virtual IChainable Hide() {
      return renderer.maneuver.M.Lambda(() => Frame.Destroy());
    }

    public virtual IChainable Update() {
      return renderer.maneuver.M.Empty();
    }

    /// <summary>
    /// The icon is placed on the frame and the text on the icon. The AVar is set to curValue first,
    /// so the text starts at that value.
    /// </summary>
    protected IChainable AddAttr(string baseAssetKey, Anchor anchor, int curValue, AVar<int> value) {
      var img = C.ImgAnchored(baseAssetKey, anchor, 800);

      value.Set(curValue);
      var text = C.AttrText(value.CastToT(), 1000);

      return renderer.maneuver.M.Create(Frame, img).Then(renderer.maneuver.M.Create(img, text));
    }
  }
}
