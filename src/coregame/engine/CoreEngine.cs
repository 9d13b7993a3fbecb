using System;
using System.Collections.Generic;
using System.Linq;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.gainer;
using coregame.engine.input;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.mission;
using coregame.engine.skill;
using coregame.engine.support;
using coregame.engine.tile;
using coregame.renderer;
using library.item.libraryItem.missionGoals;
using library.tutorialItem;
using library.tutorialItem.tutorialItemActions.tutorialItemActions;
using state;
using ui.layout.core;
using utils.SimpleJSON;

namespace coregame.engine
{
    /// <summary>
    /// Plays a mission map, one turn per input, through the renderer. The map (the config
    /// StartMission answers):
    /// <code>
    /// {"legend": {".": {"passable": true, "base": "coregame.tile.open.sea01", "fog": "coregame.tile.closed.sea01"}, ...},
    ///  "rows": ["..#", ...],            one character per tile, rows top to bottom
    ///  "hero": {"x": 0, "y": 1, "health": 30, "armor": 1, "damage": 10},
    ///  "enemies": [{"x", "y", "asset", "health", "armor", "damage", "reward": {"typeId", "amount"}}],
    ///  "potions": [{"x", "y", "value"}], "traps": [{"x", "y", "damage"}],
    ///  "items": [{"x", "y", "asset", "goal"}],     taking one counts towards that goal
    ///  "goals": [{"kind": "destroy", "count": 2}]} the goals, as in lib.json
    /// </code>
    /// Model first, then the renderer's call for each change, appended in order to the chain. Every
    /// turn ends with the next WaitPlayerInput or with the end of the mission.
    /// </summary>
    public class CoreEngine : ICoreEngine
    {
        private readonly IRenderer _renderer;
        private readonly Context _ctx;
        private readonly Hero _hero;
        private readonly int _maxHealth;
        private readonly List<MapObject> _objects = new List<MapObject>();
        private readonly List<Skill> _skills;
        private readonly List<string> _moves = new List<string>();
        private readonly TutorialItem _tutorial;
        private readonly List<TutorialItemActionsCoregame> _tutorSteps;
        private int _tutorStep;
        private bool _completeAllowed;
        private IChainable _head;

        public CoreEngine(IRenderer renderer, int missionId, JSONNode config, List<SkillState> skills)
        {
            _renderer = renderer;
            Skills = skills;
            _skills = skills.Select(s => new Skill(s.Type, s.Amount)).ToList();

            var rows = config["rows"].Children.Select(r => r.Value).ToList();
            var map = new List<Tile>();
            for (var y = 0; y < rows.Count; y++)
            {
                for (var x = 0; x < rows[y].Length; x++)
                {
                    var kind = config["legend"][rows[y][x].ToString()];
                    map.Add(new Tile(x, y, kind["passable"].AsBool, kind["base"].Value, kind["fog"].Value));
                }
            }
            _ctx = new Context(rows[0].Length, rows.Count, map);

            var hero = config["hero"];
            _hero = new Hero(0, At(hero), hero["health"].AsInt, hero["armor"].AsInt, hero["damage"].AsInt);
            _maxHealth = _hero.Health;
            foreach (var e in config["enemies"].Children)
            {
                _objects.Add(new Character(_objects.Count + 1, MapObjectType.Monster, At(e), "ui.frame.wood",
                    e["asset"].Value, e["health"].AsInt, e["armor"].AsInt, e["damage"].AsInt,
                    new Gain(e["reward"]["typeId"].AsInt, e["reward"]["amount"].AsInt)));
            }
            foreach (var p in config["potions"].Children)
            {
                _objects.Add(new Potion(_objects.Count + 1, At(p), p["value"].AsInt));
            }
            foreach (var t in config["traps"].Children)
            {
                _objects.Add(new Trap(_objects.Count + 1, At(t), t["damage"].AsInt));
            }
            foreach (var i in config["items"].Children)
            {
                _objects.Add(new MissionItem(_objects.Count + 1, At(i), i["asset"].Value,
                    (MissionGoalKind) Enum.Parse(typeof(MissionGoalKind), i["goal"].Value, true)));
            }

            Entries = config["goals"].Children.Select(g => new MissionEntry(new MissionGoal(g))).ToList();
            _tutorial = GameState.TutorialItems
                .FirstOrDefault(t => t.Trigger == TutorialTrigger.Start && t.MissionId == missionId && !tutor.TutorItemManager.IsCompleted(t));
            _tutorSteps = _tutorial == null
                ? new List<TutorialItemActionsCoregame>()
                : _tutorial.Steps.OfType<TutorialItemActionsCoregame>().ToList();
        }

        /// <summary>
        /// The mission's goals, for the header.
        /// </summary>
        public List<MissionEntry> Entries { get; }

        public List<SkillState> Skills { get; }

        /// <summary>
        /// The intro: the field, the fog lifted around the hero, the objects (traps stay hidden),
        /// then the first wait for input.
        /// </summary>
        public void Start()
        {
            _renderer.InitContext(_ctx);
            _head = _renderer.GetInitialChainable();
            Then(_renderer.SpawnField(_hero.Location, _skills, _ctx.Width, _ctx.Height));
            LiftFog();
            Then(_renderer.ShowMapObject(_hero));
            foreach (var o in _objects.Where(o => !(o is Trap)))
            {
                Then(_renderer.ShowMapObject(o));
            }
            NextTurn();
        }

        /// <summary>
        /// Called by the wait for input, whose chain the turn is appended to.
        /// </summary>
        public void FeedPlayerInput(PlayerInput input)
        {
            var skill = input.Skill == null ? null : _skills.First(s => s.Type == input.Skill);
            // The wait has already spent a use of the skill: below zero there was none left.
            if (skill != null && skill.Amount.Get() < 0)
            {
                skill.Amount.Set(0);
                Then(_renderer.WaitPlayerInput(this));
                return;
            }

            _moves.Add(input.Move);
            if (input == PlayerInput.Complete)
            {
                Complete();
                return;
            }

            if (skill != null)
            {
                UseSkill(skill.Type);
            }
            else
            {
                Step(input.Dx, input.Dy);
            }

            foreach (var enemy in Enemies().Where(e => Distance(e.Location) == 1).ToList())
            {
                if (_hero.Health > 0)
                {
                    Hit(enemy, _hero, false);
                }
            }

            if (_hero.Health == 0)
            {
                Then(_renderer.CompleteMission(false, _moves));
                return;
            }

            if (!_completeAllowed && Entries.All(e => e.Done))
            {
                _completeAllowed = true;
                _renderer.AllowComplete();
            }
            NextTurn();
        }

        private void NextTurn()
        {
            PlayTutorSteps();
            Then(_renderer.WaitPlayerInput(this));
        }

        /// <summary>
        /// The tutorial's steps whose turn (moves made) has come, in order; the arrow at the
        /// complete button waits until there is one.
        /// </summary>
        private void PlayTutorSteps()
        {
            for (; _tutorStep < _tutorSteps.Count && _tutorSteps[_tutorStep].Turn <= _moves.Count; _tutorStep++)
            {
                var step = _tutorSteps[_tutorStep];
                if (step.Action == "completeArrow")
                {
                    if (!_completeAllowed) return;
                    Then(_renderer.ShowEffect(new CompleteArrow(), _hero.Location));
                }
                else if (step.Action == "swipe")
                {
                    Then(_renderer.ShowEffect(new HandSwipe(), _hero.Location));
                }
                else
                {
                    Then(_renderer.ShowStoryDialog(step.TextKey, step.NpcAssetKey, step.Left));
                }
            }
        }

        /// <summary>
        /// The tutorial mission is not reported: it ends in the village, where its scenario goes on.
        /// </summary>
        private void Complete()
        {
            if (_tutorial != null)
            {
                _renderer.MarkScenarioCompleted(_tutorial);
                Then(_renderer.ShowEffect(new EffectEndMission(), _hero.Location));
            }
            else
            {
                Then(_renderer.CompleteMission(true, _moves));
            }
        }

        /// <summary>
        /// Into a wall or off the field the hero only wobbles; into an enemy, the hero hits it;
        /// otherwise the hero moves and takes what lies there.
        /// </summary>
        private void Step(int dx, int dy)
        {
            var x = _hero.Location.X + dx;
            var y = _hero.Location.Y + dy;
            var tile = _ctx.At(x, y);
            if (tile == null || !tile.Passable)
            {
                Then(_renderer.InvalidHeroMove(_hero, x, y));
                return;
            }

            var enemy = Enemies().FirstOrDefault(e => e.Location == tile);
            if (enemy != null)
            {
                Hit(_hero, enemy, false);
                return;
            }

            _hero.Location = tile;
            Then(_renderer.HeroMove(_hero, tile));
            LiftFog();
            foreach (var item in _objects.OfType<StaticItem>().Where(o => o.Location == tile).ToList())
            {
                Take(item);
            }
        }

        private void Take(StaticItem item)
        {
            _objects.Remove(item);
            if (item is Trap trap)
            {
                Then(_renderer.ShowTrap(trap.Location));
                Then(_renderer.HideMapObject(trap));
                Wound(_hero, trap.Damage);
                return;
            }

            Then(_renderer.HideMapObject(item));
            if (item is Potion potion)
            {
                Heal(potion.Value);
            }
            else
            {
                Advance(((MissionItem) item).Goal);
            }
        }

        private void UseSkill(SkillType type)
        {
            Advance(MissionGoalKind.UseAbility);
            switch (type)
            {
                case SkillType.Kidd:
                    var target = Enemies().OrderBy(e => Distance(e.Location)).FirstOrDefault();
                    if (target != null)
                    {
                        Hit(_hero, target, true);
                    }
                    break;
                case SkillType.Heal:
                    Heal(_maxHealth);
                    break;
                case SkillType.DetectMines:
                    foreach (var trap in _objects.OfType<Trap>())
                    {
                        Then(_renderer.ShowTrap(trap.Location));
                        Then(_renderer.ShowMapObject(trap));
                    }
                    break;
                case SkillType.Napalm:
                    var around = Enemies().Where(e => Math.Abs(e.Location.X - _hero.Location.X) <= 1
                                                      && Math.Abs(e.Location.Y - _hero.Location.Y) <= 1).ToList();
                    foreach (var enemy in around)
                    {
                        Then(_renderer.ShowEffect(new SimpleEffect(EffectType.Explosion), enemy.Location));
                        Wound(enemy, Math.Max(1, _hero.Damage - enemy.Armor));
                    }
                    break;
            }
        }

        private void Hit(Character attacker, Character target, bool ranged)
        {
            var damage = new Damage(Math.Max(1, attacker.Damage - target.Armor));
            Then(_renderer.Attack(attacker.Location, target.Location, damage, ranged));
            Wound(target, damage.Value);
        }

        /// <summary>
        /// A fallen enemy is taken off the field and its reward flies off beside the next steps.
        /// </summary>
        private void Wound(Character target, int value)
        {
            target.Health = Math.Max(0, target.Health - value);
            Then(_renderer.UpdateMapObject(target));
            if (target.Health > 0 || target == _hero)
            {
                return;
            }

            _objects.Remove(target);
            Then(_renderer.HideMapObject(target));
            Then(_renderer.Empty().Fork(Enumerable.Range(0, target.Reward.Amount)
                .Select(i => _renderer.ShowReward(target.Reward.TypeId, target.Location)).ToArray()));
            Advance(MissionGoalKind.Destroy);
        }

        /// <summary>
        /// Up to the health the hero started with.
        /// </summary>
        private void Heal(int value)
        {
            var gained = Math.Min(_maxHealth - _hero.Health, value);
            _hero.Health += gained;
            Then(_renderer.ShowEffect(new SimpleEffect(EffectType.Heal), _hero.Location));
            Then(_renderer.HealCharacter(_hero));
            Then(_renderer.ShowEffect(new HealTextEffect(gained), _hero.Location));
            Then(_renderer.UpdateMapObject(_hero));
        }

        private void Advance(MissionGoalKind kind)
        {
            foreach (var entry in Entries.Where(e => e.Kind == kind))
            {
                entry.Advance();
            }
        }

        /// <summary>
        /// The hero sees the tiles around it, diagonals too.
        /// </summary>
        private void LiftFog()
        {
            var fog = new List<IChainable>();
            for (var dy = -1; dy <= 1; dy++)
            {
                for (var dx = -1; dx <= 1; dx++)
                {
                    var tile = _ctx.At(_hero.Location.X + dx, _hero.Location.Y + dy);
                    if (tile != null)
                    {
                        fog.Add(_renderer.RemoveFog(tile));
                    }
                }
            }
            Then(_renderer.Empty().WhenAll(fog.ToArray()));
        }

        private IEnumerable<Character> Enemies()
        {
            return _objects.OfType<Character>();
        }

        /// <summary>
        /// Steps from the hero, not counting diagonals.
        /// </summary>
        private int Distance(Tile tile)
        {
            return Math.Abs(tile.X - _hero.Location.X) + Math.Abs(tile.Y - _hero.Location.Y);
        }

        private Tile At(JSONNode node)
        {
            return _ctx.At(node["x"].AsInt, node["y"].AsInt);
        }

        private void Then(IChainable next)
        {
            _head.Then(next);
        }
    }
}
