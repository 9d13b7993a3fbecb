/*
 * Implements IRenderer by turning engine events into chainable maneuvers that create, move and
 * destroy XObj elements. The pane holds a zoom pane, which holds the field root, and the stick
 * root sits beside the zoom pane. GetInitialChainable registers the tick handler that
 * CompleteMission and EffectEndMission later unsubscribe. InitContext creates the field and
 * rewards manager that SpawnField, RemoveFog and ShowReward use, so it must run before them. Views
 * of map objects are tracked by engine id, and player input reaches the wait-input maneuver
 * through two shared wrappers.
 */
using System;
using System.Collections.Generic;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.skill;
using coregame.engine.support;
using coregame.engine.tile;
using coregame.renderer.maneuver;
using coregame.renderer.maneuver.raw;
using coregame.renderer.maneuver.storage;
using coregame.renderer.state;
using library.tutorialItem;
using state;
using tutor;
using tutor.runner;
using ui.layout;
using ui.layout.core;
using ui.managers;
using ui.q.types;
using ui.rpc;
using ui.scene;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine;
using UnityEngine.Events;
using utils.lang;
using XObj = ui.x.raw.XObj;
using static coregame.renderer.maneuver.M;
using static ui.x.X;
using static ui.x.support.U;

namespace coregame.renderer {
  public class UiRenderer : IRenderer {
    private readonly int _attemptId;
    /// <summary>
    /// Views keyed by engine id. ShowMapObject adds entries and HideMapObject removes them. The
    /// move, heal and sword methods use the indexer directly, so an id that was never shown throws
    /// KeyNotFoundException there.
    /// </summary>
    private readonly Dictionary<int, MapObjectState> _mapObjects = new Dictionary<int, MapObjectState>();

    /// <summary>
    /// Set to true by the button that AllowComplete adds, and read by the wait-input maneuver.
    /// </summary>
    private readonly Wrapper<bool> _manualComplete = new Wrapper<bool>();
    private readonly int _missionId;

    private readonly XObj _pane;
    /// <summary>
    /// Holds the skill chosen by UseSkillClick until the wait-input maneuver reads it.
    /// </summary>
    private readonly Wrapper<SkillState> _lastUsedSkill = new Wrapper<SkillState>();
    private readonly ManeuverStorage _maneuverStorage = new ManeuverStorage();
    private UiField _field;
    /// <summary>
    /// Guards AllowComplete so its button is added at most once.
    /// </summary>
    private bool _completeButton;
    private XObj _root;
    private XObj _zoomPane;
    /// <summary>
    /// The current tutorial hand, or null. TutorHandEffect creates one only when this is null.
    /// SkillHandEffect also stores its hand here, so a later TutorHandEffect with Show false
    /// destroys that hand too.
    /// </summary>
    private XObj _hand;

    private RewardsManager _rewardsManager;
    private List<XObj> _targetMarkers = new List<XObj>();

    private FieldController _fieldController;

    public UiRenderer(int attemptId, int missionId, Stick stick) {
      _attemptId = attemptId;
      _missionId = missionId;

      _pane = Div(Parent, Parent)[new[] {
        _zoomPane = Div()[new[] {
          _root = DivFixed(0, 0, null, Anchor.Middle, 0, 0, 0, 0, 0, 0, 1, 1, " root")
        }],
        stick.GetRoot()
      }];
    }

    public XObj Pane => _pane;

    public void UseSkillClick(SkillState skill) {
      _lastUsedSkill.Value = skill;
    }

    private ZoomManeuver _zoomer;
    private Action _tickHandler;

    /// <summary>
    /// The handler drives the maneuver storage with Time.time on every Ticker tick. It is kept in a
    /// field so that the same delegate can be removed later.
    /// </summary>
    public IChainable GetInitialChainable() {
      var initial = new WaitCompletedManeuver();
      _maneuverStorage.AddSpecial(initial);
      _tickHandler = () => _maneuverStorage.Tick(Time.time);
      Ticker.OnTick += _tickHandler;

      return initial;
    }

    /// <summary>
    /// The field reads the tile list and size from the context, and both the field and the rewards
    /// manager draw into the root.
    /// </summary>
    public void InitContext(Context ctx) {
      _field = new UiField(ctx.Width, ctx.Height, ctx.Map, _root);
      _rewardsManager = new RewardsManager(_root);
    }

    /// <summary>
    /// The cleanup unsubscribes the tick handler, stops the joystick, destroys rewards still in
    /// flight and reports the mission through RpcLock. The trailing wait of Double.MaxValue keeps
    /// the chain from ever finishing.
    /// </summary>
    public IChainable CompleteMission(bool success, List<string> moves) {
      return Lambda(() => {
        Ticker.OnTick -= _tickHandler;
        TestJostick.Stop();
        _rewardsManager.DestroyAll();
        RpcLock.CompleteMission(_missionId, _attemptId, moves);
      }).Then(M.Wait(Double.MaxValue));
    }

    public IChainable SpawnField(Tile center, List<Skill> skills, int width, int height) {
      // The border is 24 larger than the field and starts half a tile plus 12 before the origin.
      // For example, with a tile size of 64 and width 5 it is 344 wide and runs from -44 to 300.
      var border = ImgSlicedFixed("coregame.border", true, width * Conf.TileSize + 24, height * Conf.TileSize + 24,
        0, 0, 0, 0, Anchor.LeftTop, -Conf.TileSize/2d - 12, -Conf.TileSize/2d - 12, 1201);
      _root.Add(border);
      
      _fieldController = new FieldController(_root, _zoomPane, width, height);
      _zoomer = M.Zoom(_fieldController);

      var zoomBtn = BtnFixed("coregame.zoom", () => _zoomer.ToggleZoom(), x: 64, y: 140,
        anchor: Anchor.RightBottom, z: 100010);
      // The centre is converted from tile coordinates to pixels by multiplying by TileSize.
      _fieldController.SetCenter(center.X * Conf.TileSize, center.Y * Conf.TileSize);

      var fieldUpd = _field.SpawnField();
      // The fog spawn is forked with a chain that adds the zoom button to the pane and then runs
      // the zoomer.
      return fieldUpd.Fork(Create(_pane, zoomBtn).Then(_zoomer));
    }

    public IChainable RemoveFog(Tile tile) {
      return _field.RemoveFog(tile.X, tile.Y);
    }

    /// <summary>
    /// An id that is already shown returns an empty maneuver, so each object gets a single view.
    /// </summary>
    public IChainable ShowMapObject(MapObject mapObject) {
      var existing = _mapObjects.GetOrNull(mapObject.Id);
      if (existing != null) {
        return Empty();
      }

      var objectState = MapObjectState.Of(mapObject);
      _mapObjects[mapObject.Id] = objectState;
      return objectState.Show(_root, mapObject.Location);
    }

    /// <summary>
    /// The entry is removed at once, while the frame is destroyed only when the returned maneuver
    /// runs. Unknown ids return an empty maneuver.
    /// </summary>
    public IChainable HideMapObject(MapObject mapObject) {
      var obj = _mapObjects.GetOrNull(mapObject.Id);
      if (obj == null) {
        return Empty();
      }

      _mapObjects.Remove(mapObject.Id);
      return obj.Hide();
    }

    public IChainable UpdateMapObject(MapObject mapObject) {
      var obj = _mapObjects.GetOrNull(mapObject.Id);
      if (obj == null) {
        return Empty();
      }

      return obj.Update();
    }

    public IChainable ShowReward(int typeId, Tile location) {
      return _rewardsManager.ShowMonsterReward(typeId, location);
    }

    public IChainable WaitPlayerInput(ICoreEngine engine) {
      return M.WaitInput(engine, _lastUsedSkill, _manualComplete);
    }

    public IChainable Zoom(bool @default) {
      return Lambda(() => {
        if (@default) {
          _zoomer.ZoomToNormal();
        }
        else {
          _zoomer.ZoomOut();
        }
      });
    }

    /// <summary>
    /// Moves the hero frame with the InvalidMove easing over 0.22. Unlike HeroMove, the camera is
    /// not moved.
    /// </summary>
    public IChainable InvalidHeroMove(Character hero, int x, int y) {
      return MoveToTile(_mapObjects[hero.Id].GetRoot(), x, y, 0.22, Easing.InvalidMove);
    }

    /// <summary>
    /// The hero frame and the camera centre move together over 0.22, and the result completes when
    /// both are done.
    /// </summary>
    public IChainable HeroMove(Character hero, Tile destination) {
      var hm = MoveToTile(_mapObjects[hero.Id].GetRoot(), destination.X, destination.Y, 0.22);
      var cm = MoveCenter(_fieldController, destination.X * Conf.TileSize, destination.Y * Conf.TileSize,
        0.22);
      return Empty().WhenAll(hm, cm);
    }
    
    public IChainable CameraMove(int targetX, int targetY) {
      return MoveCenter(_fieldController, targetX * Conf.TileSize, targetY * Conf.TileSize, 1);
    }

    /// <summary>
    /// A missing id is only logged, and the lookup below then throws KeyNotFoundException. When
    /// animated is false the duration is 0.
    /// </summary>
    public IChainable EnemyMove(Character enemy, Tile destination, bool animated) {
      if (!_mapObjects.ContainsKey(enemy.Id)) {
        Debug.Log("Id " + enemy.Id + " not found");
      }

      return MoveToTile(_mapObjects[enemy.Id].GetRoot(), destination.X, destination.Y,
        animated ? 0.2 : 0,
        easing: null);
    }

    public IChainable SkipFrames(int count) {
      return M.SkipFrames(count);
    }

    /// <summary>
    /// The angle is atan2 of the tile delta in degrees. For example, from (0,0) to (1,1) the bullet
    /// gets 45 and the slash gets 0. A ranged attack flies the bullet for 0.25 and then forks the
    /// hit animation and damage text. A melee attack puts the slash at the midpoint and waits 0.2.
    /// </summary>
    public IChainable Attack(Tile from, Tile to, Damage damage, bool ranged) {
      var delLayer = 12;
      if (ranged) {
        var bulletfly = C.Ani("ani.bulletfly", delLayer, from.X, from.Y);
        bulletfly.Angle = Math.Atan2(to.Y - from.Y, to.X - from.X) * 180 / Math.PI;
        var hitbullet = C.Ani("ani.hitbullet", delLayer, to.X, to.Y);
        return Create(_root, bulletfly)
          .Fork(MoveToTile(bulletfly, to.X, to.Y, 0.25)
            .Fork(Create(_root, hitbullet))
            .Fork(DamageText.Damage(_root, damage, to)));
      }

      var slash = C.Ani("ani.slash", delLayer, (from.X + to.X) / 2d, (from.Y + to.Y) / 2d);
      slash.Angle = Math.Atan2(to.Y - from.Y, to.X - from.X) * 180 / Math.PI - 45;
      return Create(_root, slash)
        .Fork(DamageText.Damage(_root, damage, to))
        .Then(Wait(0.2));
    }

    /// <summary>
    /// The mine image is created, then zoomed, then destroyed, in that order.
    /// </summary>
    public IChainable ShowTrap(Tile tile) {
      var trap = C.ImgTiled("coregame.tile.mine", tile.X, tile.Y, 1400);
      return Create(_root, trap).Then(ZoomTrap(trap)).Then(Destroy(trap));
    }

    public IChainable ShowDialog(string text) {
      throw new InvalidOperationException();
    }

    public IChainable ShowStoryDialog(string textKey, string npcAssetKey, bool left) {
      return M.ShowStoryDialog(_pane, textKey, npcAssetKey, left);
    }

    /// <summary>
    /// Dispatches on the runtime type of the effect. SimpleEffect kinds other than Heal and
    /// Explosion, hand effects that change nothing, and unmatched types all return an empty
    /// maneuver.
    /// </summary>
    public IChainable ShowEffect(UiEffect effect, Tile where) {
      if (effect is SimpleEffect) {
        var type = ((SimpleEffect) effect).type;
        if (type == EffectType.Heal) {
          return Create(_root, C.Ani("ani.heal", 12, where.X, where.Y));
        }

        if (type == EffectType.Explosion) {
          return Create(_root, C.Ani("ani.blast", 12, where.X, where.Y))
            .Then(Wait(0.22));
        }
      }
      else if (effect is AniEffect) {
        var assetKey = ((AniEffect) effect).AssetKey;
        return Create(_root, C.Ani(assetKey, 12, where.X, where.Y));
      }
      else if (effect is HealTextEffect) {
        return DamageText.Heal(_root, ((HealTextEffect) effect).Value, where);
      }
      else if (effect is TutorHandEffect) {
        var show = ((TutorHandEffect) effect).Show;
        // The field is updated when the maneuver is built, not when it runs. This means a second
        // hide request built before the first runs already sees null.
        if (show && _hand == null) {
          _hand = C.ImgTiled("ui.hand", where.X, where.Y, 1600);
          return Create(_root, _hand);
        }
        else if (!show && _hand != null) {
          var hand = _hand;
          _hand = null;
          return Destroy(hand);
        }
      }
      else if (effect is HandSwipe) {
        var hand = C.ImgAnchored("ui.tutor.hand", Anchor.Middle, 1600);

        // The hand slides from x -300 to 150 three times, 1.3 each, snapping back with
        // zero-duration moves in between, and is then destroyed.
        var xa = -300;
        var xb = 150;
        hand.X = xa;
        return Create(_pane, hand).Fork(Move(hand, xb, 0, 1.3)
          .Then(Move(hand, xa, 0, 0))
          .Then(Move(hand, xb, 0, 1.3))
          .Then(Move(hand, xa, 0, 0))
          .Then(Move(hand, xb, 0, 1.3))
          .Then(Destroy(hand)));
      }
      else if (effect is CompleteArrow) {
        var arrow = ImgFixed("ui.tutor.arrow", x: 160, y: 150, anchor: Anchor.RightTop, angle: 270, z: 1600);
        return Create(_pane, arrow);
      }
      else if (effect is EffectEndMission) {
        // Leaves the mission without the RpcLock report. It stops ticking and the joystick, closes
        // all windows, switches the main view, header and footer to the village, and tells
        // Scenarios the mission is complete.
        return Lambda(() => {
          Ticker.OnTick -= _tickHandler;
          TestJostick.Stop();
          MWindow.PopAll();
          MMain.Village();
          MHeader.Default();
          MFooter.Navigation(NavigationKind.InVillage);
          Scenarios.CompleteMission(_missionId);
        });
      }
      else if (effect is SkillHandEffect) {
        // Slots are 136 apart and centred on index 2. For example, index 0 gives x -272 and index
        // 4 gives 272.
        var x  = (((SkillHandEffect) effect).Index - 2) * 136;
        _hand = ImgFixed("ui.tutor.hand", true, x: x, y: 80, anchor: Anchor.MiddleBottom, angle: -135, z: 1600);
        return Create(_pane, _hand);
      }

      return Empty();
    }

    public IChainable HealCharacter(Character character) {
      // The cast holds only for heroes, monsters, NPCs and towers, which MapObjectState.Of builds
      // as CharacterState.
      var characterState = (CharacterState) _mapObjects[character.Id];
      return characterState.HealHeartAni();
    }

    public IChainable AnimateSwords(Character hero) {
      return ((CharacterState) _mapObjects[hero.Id]).AnimateSwords();
    }

    public IChainable Wait(double duration) {
      return M.Wait(duration);
    }

    public IChainable Empty() {
      return M.Empty();
    }

    public void MarkScenarioCompleted(TutorialItem item) {
      TutorItemManager.MarkCompleted(item);
    }

    public void Log(string value) {
      Debug.Log(value);
    }
    
    public void Stat(string value) {
    }

    public void Stat() {
    }

    /// <summary>
    /// The button sets the manual-complete flag that the wait-input maneuver reads.
    /// </summary>
    public void AllowComplete() {
      if (_completeButton) return;
      _completeButton = true;
      var completeBtn = BtnFixed("ui.nav.map", () => _manualComplete.Value = true, x: 20, y: 150, anchor: Anchor.RightTop,
        z: 1600);
      _pane.Add(completeBtn);
    }
  }
}
