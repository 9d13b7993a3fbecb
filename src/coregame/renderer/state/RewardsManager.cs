/*
 * Animates monster rewards. Each icon appears on its tile, offset randomly by under half a tile on
 * each axis, flies for one second to a fixed screen point and is then destroyed. Icons in flight
 * are kept in a list so that DestroyAll can remove them.
 */
using System.Collections.Generic;
using coregame.engine.tile;
using coregame.renderer.maneuver;
using state;
using state.assetkey;
using ui.q.types;
using ui.resolution;
using ui.x;
using ui.x.raw;
using ui.x.support;
using UnityEngine;

namespace coregame.renderer.state {
  public class RewardsManager {
    private readonly XObj _root;
    private readonly List<XObj> _active = new List<XObj>();

    public RewardsManager(XObj root) => _root = root;

    public IChainable ShowMonsterReward(int typeId, Tile location) {
      var reward = C.ImgTiled(GameState.OfTypeId(typeId).AssetKey(AssetSize.Small), location.X + Random.Range(-0.5f, 0.5f),
        location.Y + Random.Range(-0.5f, 0.5f), 100010);
      _active.Add(reward);

      // The target is converted to root coordinates by subtracting the root's screen position. For
      // example, on a 1280x720 screen with the root at (100, 0), the move goes to (-690, -310).
      var tx = -Ui.ScreenWidth / 2d + 50;
      var ty = -Ui.ScreenHeight / 2d + 50;
      var cx = tx - _root.ScreenX;
      var cy = ty - _root.ScreenY;
      return renderer.maneuver.M.Create(_root, reward)
        .Then(renderer.maneuver.M.Move(reward, cx, cy, 1))
        .Then(renderer.maneuver.M.Lambda(() => {
          reward.Destroy();
          _active.Remove(reward);
        }));
    }

    public void DestroyAll() {
      foreach (var item in _active) {
        item.Destroy();
      }
    }
  }
}
