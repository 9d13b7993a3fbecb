/*
 * Keeps per-tile fog state and images for a w by h field read from a row-major list, where tile
 * (x, y) is map[x + w*y]; with w 3, tile (1, 2) is index 7. SpawnField creates a fog image on
 * every tile, each after a random delay under 0.3, and then waits 0.3 more. RemoveFog needs those
 * fog images: it adds the base image at a lower z, waits up to 0.1, and destroys the fog.
 */
using System.Collections.Generic;
using coregame.engine.tile;
using coregame.renderer.maneuver;
using coregame.renderer.maneuver.raw;
using ui.x.raw;
using ui.x.support;
using UnityEngine;

namespace coregame.renderer.state {
  public class UiField {
    private readonly XObj[,] _baseElements;

    private readonly string[,] _baseKeys;

    private readonly XObj[,] _fogElements;

    private readonly bool[,] _fogged;
    private readonly string[,] _fogKeys;

    private readonly int _h;

    private readonly XObj _root;

    private readonly int _w;
    public UiField(int w, int h, IList<Tile> map, XObj root) {
      _w = w;
      _h = h;
      _root = root;
      _fogged = new bool[w, h];
      _baseKeys = new string[w, h];
      _fogKeys = new string[w, h];
      _fogElements = new XObj[w, h];
      _baseElements = new XObj[w, h];

      for (var x = 0; x < w; x++) {
        for (var y = 0; y < h; y++) {
          var tile = map[x + w * y];
          _fogged[x, y] = true;
          _baseKeys[x, y] = tile.AssetKeyBase;
          _fogKeys[x, y] = tile.AssetKeyFog;
        }
      }
    }

    public IChainable SpawnField() {
      var upd = renderer.maneuver.M.Empty();
      for (var x = 0; x < _w; x++) {
        for (var y = 0; y < _h; y++) {
          XObj el;
          _fogElements[x, y] = el = C.ImgTiled(_fogKeys[x, y], x, y, 1200);
          _fogged[x, y] = true;
          upd.Fork(
            new WaitManeuver(Random.value * 0.3)
              .Then(new CreateElementManeuver(_root, el)));
        }
      }

      return upd
        .Then(new WaitManeuver(0.3));
    }

    public IChainable RemoveFog(int x, int y) {
      if (!_fogged[x, y]) {
        return renderer.maneuver.M.Empty();
      }

      // The flag is cleared before the chain is built, so a repeat call for the same tile returns
      // an empty maneuver.
      _fogged[x, y] = false;

      XObj el;
      _baseElements[x, y] = el = C.ImgTiled(_baseKeys[x, y], x, y, 200);

      return renderer.maneuver.M.Create(_root, el)
        .Then(renderer.maneuver.M.Wait(Random.value * 0.1))
        .Then(renderer.maneuver.M.Destroy(_fogElements[x, y]));
    }
  }
}
